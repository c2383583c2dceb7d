/*
 * Wraps Unity PlayerPrefs in a singleton that persists across scenes. The first instance survives
 * scene loads and reads four int keys into fields in Awake; any later copy destroys its
 * GameObject. setPP writes a key, mirrors the value into the matching field when the key is one of
 * those four, and then saves, while getPP only re-reads. Audio settings and purchase flags use
 * keys of their own, and two debug methods overwrite the progress strings.
 */
using UnityEngine;
using MyLib;
using System.Collections.Generic;

public class PPManager : MonoBehaviour {
	[HideInInspector]
    public int iClearFlg;

	[HideInInspector]
    public int iClearStgNum;

	[HideInInspector]
    public int iReviewFlg;
	
	[HideInInspector]
    public int iKakusiItem;

    public int iAudioSetting;

    static Dictionary<string, int> hw;
    static Dictionary<string, int> hx;

    static PPManager PPManagerInstance = null;
    public static PPManager instance
    {
        get { return PPManagerInstance; }
    }
	
	void Awake () {
        // A second copy, for example from loading again a scene that holds this object, destroys
        // itself, so instance keeps pointing at the first one.
        if ( PPManagerInstance != null ) {
            Destroy(gameObject);                // オブジェクトの削除
            return;
        }

        // オブジェクト消さない
		DontDestroyOnLoad(gameObject);
		PPManagerInstance = this;

        // A key that has never been set reads as 0, the GetInt default.
        getPP("ClearFlg");
        getPP("ClearStgNum");
        getPP("Review");
        getPP("KakusiItem");
    }

    void Start () {
		
	}

    /// <summary>
    /// A name not listed here changes nothing.
    /// </summary>
    public void getPP(string strName) {
        switch (strName) {
            case "ClearFlg":
                iClearFlg = PlayerPrefs.GetInt(strName);
                break;
            case "ClearStgNum":
                iClearStgNum = PlayerPrefs.GetInt(strName);
                break;
            case "Review":
                iReviewFlg = PlayerPrefs.GetInt(strName); ;
                break;
            case "KakusiItem":
                iKakusiItem = PlayerPrefs.GetInt(strName); ;
                break;

        }
    }

    /// <summary>
    /// Any key is written, but only the four known names update a field.
    /// </summary>
    public void setPP(string strName, int iVal) {
        PlayerPrefs.SetInt(strName, iVal);
		
        switch (strName) {
            case "ClearFlg":
                iClearFlg = iVal;
                break;
            case "ClearStgNum":
                iClearStgNum = iVal;
                break;
            case "Review":
                iReviewFlg = iVal;
                break;
            case "KakusiItem":
                iKakusiItem = iVal;
                break;

        }
        PlayerPrefs.Save();
    }
    public void setPP(string strName, string strVal)
    {
        PlayerPrefs.SetString(strName, strVal);
        PlayerPrefs.Save();
    }


    public void getPPAudioSetting() {
        // Gives 1 when the Audio key has never been set.
        iAudioSetting = PlayerPrefs.GetInt("Audio", 1);
    }

    public void setPPAudioSetting(int iSetting) {
		
        PlayerPrefs.SetInt("Audio", iSetting);
        iAudioSetting = iSetting;
        PlayerPrefs.Save();
    }
	
	//デバッグ用
	public void debugAllReset() {
		// Sets the progress strings to all zeros and deletes three int keys; KakusiItem and the
		// fields in memory keep their values.
		PlayerPrefs.SetString("ItemGeted", "0000000");
		PlayerPrefs.SetString("ClearEndingNum", "0000");

		PlayerPrefs.DeleteKey("ClearFlg");
		PlayerPrefs.DeleteKey("ClearStgNum");
		PlayerPrefs.DeleteKey("Review");
		PlayerPrefs.Save();
		
	}
	public void debugAllKaihou() {
		PlayerPrefs.SetString("ItemGeted", "1111111");
		PlayerPrefs.SetString("ClearEndingNum", "1111");
		PlayerPrefs.Save();
    }

    public void setPPPurchase(string strTargetItem)
    {
        // There is no Save call here, so the value stays in PlayerPrefs until a later Save or
        // Unity's save on quit.
        PlayerPrefs.SetString(strTargetItem, "1");
    }

    public void initPPPurchase(string strTargetItem)
    {
		PlayerPrefs.SetString(strTargetItem, string.Empty);
    }

    public string getPPPurchase(string strTargetItem)
    {
        // Returns "1" after setPPPurchase for the same key.
        return (PlayerPrefs.GetString(strTargetItem));
    }

}
