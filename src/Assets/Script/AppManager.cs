/*
 * Keeps a single AppManager alive across scene loads and holds app-wide state: purchase flags and
 * prices, progress flags, date values, scene navigation and the popup shown after a reward movie.
 * Awake keeps the first instance, exposed through instance, and destroys the GameObject of any
 * later copy. finishedMovieAD builds the popup under BottomObj and closePopUpObj tears it down,
 * both through goPopUpObj, so closing is meant to follow creation.
 */
using MyLib;
using UnityEngine;
using UnityEngine.SceneManagement;


public class AppManager : MonoBehaviour {

    private static AppManager AppManagerInstance = null;//Singleton Instance
    public static AppManager instance//Singleton
    {
        get
        {
            return AppManagerInstance;
        }
    }

    

    public bool bkakinSkipBtn = false;//無課金　//レース後広告を見るスキップボタン表示
    public bool bkakinNoAd = false;//無課金　広告強制表示と動画の広告を消すボタン表示

    public string strItemPurchased = "購入済";//既に課金済
    public bool bMugenDango = false;//無限団子
    public bool bPlatinaSet = false;//ミニアニメ消す

    public string strItem1Price = "";
    public string strItem2Price = "";
    public string strItem3Price = "";
    public string strItem4Price = "";
    public string strItem5Price = "";
    public string strItem6Price = "";


    /// <summary>
    /// Stays public for code access while being excluded from serialization and the Inspector.
    /// </summary>
    [System.NonSerialized]
    public string strLoadScene;

    public int iChallengeStgNum = 0;
    public GameObject goSetParrent = null;
    GameObject goPopUpObj = null;
	public int iHintItemNo;

	[SerializeField]
	GameObject[] goHints;

    public bool bSound = true;//BGM断続化
    public bool bAllEndingComp = false;

    public bool bImigoCard1 = false;
    public bool bImigoCard2 = false;
    public bool bStg11Clear = false;
    public bool bStg12Clear = false;

	public bool bGameStartFlg = false;


    public bool bEndingFlg = false;
    public bool bProfileFlg = false;

    public float fRetensionPower = 0;

    public int iEndingNum = 0;
    public int iProfileNum = 0;

    #region 日付	 
	public int iMonth = 0;
    public int iYear = 0;
    public int iDay = 0;
    public string strDays = "";
    public int iHour = 0;
    
    public int iKaifukuTicketNum = 0;
    public int iKaifukuSenbeiTicketNum = 0;
    #endregion

    void Awake() {
        // A copy arriving with a newly loaded scene destroys its whole GameObject and returns, so
        // the first instance stays the only one.
        if (AppManagerInstance != null) {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
        AppManagerInstance = this;
    }

    //Sceneの移動処理
    public void setMoveScene(string[] strArrArg) {
        // Uses only the first element; an empty array throws.
        setMoveScene(strArrArg[0]);
    }
    public void setMoveScene(string strScene) {
        SceneManager.LoadScene(strScene);
    }


    //動画が見てアイテムゲット
    public void callAdWall(){
    }

    public void finishedMovieAD(){
        goPopUpObj = MyLib.MyMethod.setInstantiate("Game/Gallery/PopUpCompMovieAD");
        goSetParrent = GameObject.Find("BottomObj");
        MyLib.MyMethod.setParrent(ref goPopUpObj, ref goSetParrent);
        // The sprite name comes from iHintItemNo, so 3 gives Garally_CM2_3; set iHintItemNo before
        // calling.
        goPopUpObj.transform.FindChild("CompImg/HintText").gameObject.GetComponent<UISprite>().spriteName = "Garally_CM2_"+iHintItemNo.ToString();
    }
    public void closePopUpObj(){
        AudioManager.instance._Play("cancel");
        Destroy(goPopUpObj);
        goPopUpObj = null;
        // Runs after the popup is destroyed and its reference cleared, so nothing here still
        // refers to it.
        Resources.UnloadUnusedAssets();
    }

	void OnApplicationPause(bool pauseStatus) {
	}
}
