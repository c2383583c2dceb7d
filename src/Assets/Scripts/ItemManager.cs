/*
 * Keeps the player's item state for a GameManager on the same object. strArrItemHave holds the
 * held item names by slot, iArrItemChoice marks selected slots with 1, and strArrItemGet records
 * every item obtained. The chk methods query these arrays, so an item counts as used when it is in
 * the history but no longer held. setZmItem and execZmItemOut open and close a zoomed item view:
 * they switch GameManager objects and flags and create or destroy the ZmItem prefab. Awake must
 * run before any query, because it sizes the slot arrays from GameManager.iItemMaxNum.
 */
using UnityEngine;
using MyLib;

public class ItemManager : MonoBehaviour {
	private GameManager GC_GameManager;
	
	//z押下ZmItemManager参照用
	[HideInInspector]
	public GameObject goZmItem = null;
	
	//現在のアイテム取得数値別アイテム名格納用
	[HideInInspector]
	public string[] strArrItemHave;
	//現在のアイテム取得数値別遷移用アイコン格納用
	[HideInInspector]
	public GameObject[] goArrItemIcon;
	//現在のアイテム選択状態格納用
	[HideInInspector]
	public int[] iArrItemChoice;
	
	//最後に取得した値
	[HideInInspector]
	public int iItemGetLastNo = 0;
	
	//遷移させたアイコン位置情報
	[HideInInspector]
	public Vector3[] v3ArrIconPosition = new Vector3[4]{
		new Vector3(-243.3f, 457.1f, 0),
		new Vector3(-122.2f, 457.1f, 0),
		new Vector3(-5.02f , 457.1f, 0),
		new Vector3(105.9f , 457.1f, 0)
	};
	//現在の取得したアイテム履歴格納用
	[HideInInspector]
	public string[] strArrItemGet = new string[20];
	
	//現在表示しているアイテム名がどのアイテム名か判別用
	[HideInInspector]
	public string strNowZmItemName = null;
	
	
	void Awake () {
		GC_GameManager = gameObject.GetComponent<GameManager>();
		// All three slot arrays share one length, so index i means the same slot in each.
		strArrItemHave = new string[GC_GameManager.iItemMaxNum];
		goArrItemIcon = new GameObject[GC_GameManager.iItemMaxNum];
		iArrItemChoice = new int[GC_GameManager.iItemMaxNum];
	}
	
	public bool chkTargetItemGet(string strItemName) {
		for ( int i = 0; i < strArrItemGet.Length; i ++ ) {
			if ( strArrItemGet[i] == strItemName ) {
				return true;
			}
		}
		
		return false;
	}
	
	public bool chkTargetItemHave(string strItemName) {
		for ( int i = 0; i < strArrItemHave.Length; i ++ ) {
			if ( strArrItemHave[i] == strItemName ) {
				return true;
			}
		}
		
		return false;
	}
	
	public bool chkTargetItemUse(string strItemName) {
		if ( chkTargetItemGet(strItemName) == true) {
			if ( chkTargetItemHave (strItemName) == false ) {
				return true;
			}
		}
		
		return false;
	}
	
	public bool chkTargetItemChoice(string strItemName) {
		for ( int i = 0; i < iArrItemChoice.Length; i ++	 ) {
			// Stops at the first slot that holds the name, so only that slot's choice counts; if
			// the name appears twice, the later slot is never checked.
			if ( strArrItemHave[i] == strItemName ) {
				if ( iArrItemChoice[i] == 1 ) {
					return true;
				}
				else {
					return false;
				}
			}
		}
		return false;
	}
	
	public bool chkAllItemChoice() {
		for ( int i = 0; i < iArrItemChoice.Length; i ++	 ) {
			if ( iArrItemChoice[i] == 1 ) {
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Returns a 1-based slot number, or 0 when the item is not held; a name at index 2 gives 3.
	/// </summary>
	public int chkTargetItemNum(string strItemName){
		for (int i = 0; i < strArrItemHave.Length; i++)
		{
			if (strArrItemHave[i] != strItemName) continue;
			
			return i + 1;
		}
		return 0;
	}
	
	//アイテム追加用、そのもの+１を返します
	public int getItemNo() {
		// Finds the first slot that is null or empty and returns its index plus one, so 0 means
		// every slot is full.
		for ( int i = 0; i < strArrItemHave.Length; i++ ) {
			if ( strArrItemHave[i] == string.Empty || strArrItemHave[i] == null ) {
				return i + 1;
			}
		}
		
		return 0;
		
	}

	public void setZmItem(string strZmItemName) {
		// Does nothing while a zoom selection is already active.
		if ( GC_GameManager.bZmItemSelect == true )  return;

		GC_GameManager.goOverRay.SetActive (true);
		
		strNowZmItemName = strZmItemName;	
		
		GC_GameManager.bZmItemSelect = true;
		goZmItem = MyMethod.setInstantiate("ZmItem/ZmItem_" + strZmItemName);
		
		GC_GameManager.goTap.GetComponent<UISprite>().spriteName = "play_zoomback";
		
		GC_GameManager.goParrent.SetActive (false);
		GC_GameManager.goHeaderOff.SetActive (false);
		
		
		MyMethod.setParrent(ref goZmItem, ref GC_GameManager.goMiddleObj);
  }
	
	public void execZmItemOut() {
		GC_GameManager.goZmItemBg.SetActive (false);
		
		strNowZmItemName = null;
		
		
		GC_GameManager.bZmItem = false;	
		
  
		// Removes objects by the ZmItem tag, not through the goZmItem reference.
		MyMethod.setDestroyTag("ZmItem");
	}	
	
	public void setItemChoiceOnOff(string[] strArrArg, bool bActive) {
		// strArrArg[0] is a 1-based slot number as text, so "1" addresses index 0; int.Parse
		// throws on text that is not a number.
		int iItemClickNo = int.Parse(strArrArg[0]);
		
		GC_GameManager.goArrItemSelectBg[iItemClickNo -1].SetActive(bActive);
		
		if ( bActive == true ) {
			iArrItemChoice[iItemClickNo-1] = 1;
		}
		else {
			iArrItemChoice[iItemClickNo-1] = 0;
		}
    }


    public void setOtherItemChoiceoff(string strItemName )
	{
		for (int i=0; i<iArrItemChoice.Length; ++i)
		{
			// Clears every selected slot except those holding strItemName, so the named item keeps
			// its selection.
			if (iArrItemChoice[i] != 1 || strArrItemHave[i] == strItemName ) continue;

			iArrItemChoice[i] = 0;
			GC_GameManager.goArrItemSelectBg[i].SetActive(false);
		}
	}
}
