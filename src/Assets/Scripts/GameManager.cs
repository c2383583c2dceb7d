/*
 * Holds the game scene's objects and flags as set in the inspector, and on Start attaches the one
 * script that runs the chosen ending, profile or stage.
 */
using UnityEngine;

/********************
 * ゲームシーンの保持（インスペクター）と、遊ぶステージの開始
 ********************/
public class GameManager : MonoBehaviour {

	//フッター
	public GameObject goParrent;
	public GameObject goLeft;
	public GameObject goRight;
	public GameObject goCenter;

	//ヘッダー（アイテム欄）
	public GameObject goHeader;
	public GameObject goHeaderOff;
	public GameObject goTap;
	public GameObject[] goArrItemSelectBg;
	public int iItemMaxNum = 4;

	//会話
	public TalkObj C_TalkObj = new TalkObj();
	public UILabel uilFullLabel;
	public GameObject goFullBody;
	public string strChoiceName;

	//演出・レイヤー
	public GameObject goMiddleObj;
	public GameObject goAllNotActive;
	public GameObject goStgTitle;
	public GameObject goFadeIn;
	public GameObject goNativeAd;
	public GameObject goBlackScreen;
	public GameObject goOverRay;
	public GameObject goZmItemBg;
	public GameObject goZmBgCancel;

	[HideInInspector]
	public bool bZmItemSelect;
	[HideInInspector]
	public bool bZmBgSelect;
	[HideInInspector]
	public bool bZmZmBgSelect;
	[HideInInspector]
	public bool bItemSelect;
	[HideInInspector]
	public bool bZmItem;

	//エンディング・プロフィール・ステージのどれかを付ける
	void Start () {
		AppManager am = AppManager.instance;
		// The ending flag wins over the profile flag. With neither set and iChallengeStgNum 3, the
		// type name is "Stg3".
		string strStg = am.bEndingFlg ? "ED" + am.iEndingNum : am.bProfileFlg ? "Profile" + am.iProfileNum : "Stg" + am.iChallengeStgNum;
		// Type.GetType is given the bare class name, so the script must be a type with exactly
		// that name, outside any namespace, in this assembly.
		gameObject.AddComponent(System.Type.GetType(strStg));
	}
}
