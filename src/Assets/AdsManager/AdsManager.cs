/*
 * A persistent singleton that owns the app's ad components and is the single entry point for
 * showing banners, interstitials, reward videos and a native ad canvas. Awake reads the stored
 * on/off flag, clones the banner and interstitial prefabs and measures the Android display. It
 * then either initialises the ads at once or hands off to AdsWWW. Banner requests that arrive
 * before AdAwake are remembered in bAwakeLastShowBanner and replayed when it runs. The banner,
 * interstitial and native-ad calls first check AdsViewFlg, and the banner and interstitial calls
 * split by system language: Japanese goes through setDispersion, other languages go straight to
 * setShow with "Adfuri".
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public enum enumBanner { BANNER_COLOR = 1, BANNER_BLACK = 2 }
	public enum enumADPos { POS_LEFT = 1, POS_RIGHT = 2 }
	//インスペクター記述変数
	public bool bOnGui;
	public AdsDataClass.AdsWWWInfo C_AdsWWWInfo = new AdsDataClass.AdsWWWInfo();
	[System.NonSerialized]
	public AdsDataClass.AdsDeviceInfo C_AdsDeviceInfo = new AdsDataClass.AdsDeviceInfo();
	
	/// <summary>
	/// One slot per banner, sized from iBannerNumInspector in Awake, holding the last requested
	/// state for banners asked for before AdAwake. ctrlShowBanner indexes it with a target checked
	/// only against CArr_AdsBanner.Length.
	/// </summary>
	[System.NonSerialized]
	public bool[] bAwakeLastShowBanner = new bool[0];
	public AdsDataClass.AdsPropertyBanner[] CArr_AdsBanner = new AdsDataClass.AdsPropertyBanner[0];
	public AdsDataClass.AdsPropertyInters C_AdsInters = new AdsDataClass.AdsPropertyInters();
	public GameObject goFelloPush;
	private GameObject goTmp;
	private bool bAdAwake = false;
	public int iBannerNumInspector;
	[System.NonSerialized]
	public bool bBannerFit;
	private Rect recOnGui;

	/// <summary>
	/// 1 allows ads and 0 suppresses banners, interstitials and the native canvas; Awake loads it
	/// from PlayerPrefs before any show call can run.
	/// </summary>
	[System.NonSerialized]
	public int AdsViewFlg = 1;
	
	//Adfuri動画リワード用変数
	[System.NonSerialized]
	public AdfurikunMovieRewardUtility AdfuriMovie;
	/// <summary>
	/// Filled by Video_Init from the reward config's Android app ID and used as the key for every
	/// prepare and play call.
	/// </summary>
	private string VideoID;
	public bool MoviReward;
	[System.NonSerialized]
	public bool Task = true;
	
	//nend Native Ad用変数
	[System.NonSerialized]
	public GameObject goNendAdNative;
	/// <summary>
	/// Delay in seconds between native ad canvas reloads.
	/// </summary>
	public int iNendAdNativeRefleshRate;
	
	//広告表示処理用フラグ
	public void Get_AdsView()
	{
		// Defaults to 1, so ads show until Set_AdsView has stored 0.
		AdsViewFlg = PlayerPrefs.GetInt ("AdsViewFlg", 1);
  }
  /// <summary>
  /// Writes PlayerPrefs to disk immediately. Banners already on screen stay until the next
  /// ctrlShowBanner call, because only the flag changes here.
  /// </summary>
  public void Set_AdsView(int View)
	{
	  AdsViewFlg = View;
	  PlayerPrefs.SetInt ("AdsViewFlg", View);
	  PlayerPrefs.Save ();
  }

	
	
	
	private void OnGUI()
	{
		if (bOnGui)
		{
			GUI.TextField(recOnGui, string.Empty);
		}
	}
	
	
	//シングルトン定義処理
	private static AdsManager AdsManagerInstance = null;
	/// <summary>
	/// Null until the first AdsManager's Awake has run, so code in other Awake methods may see null
	/// depending on execution order.
	/// </summary>
	public static AdsManager instance
	{
		get
		{
			return AdsManagerInstance;
		}
	}
	
	//初期化処理

	private void Awake ()
	{
		// A second AdsManager, for example from reloading the scene that holds one, destroys its
		// whole GameObject, and anything else on that object goes with it.
		if(AdsManagerInstance != null)
		{
			Destroy(gameObject);
			return;
		}
				
		Screen.fullScreen = true;
		
		//ここから　競合する場合は消してください
		Get_AdsView ();//広告表示用フラグ取得
		//ここまで
		
		AdsManagerInstance = this;
		DontDestroyOnLoad (this.gameObject);
		
		bAwakeLastShowBanner = new bool[iBannerNumInspector];
		
		if (goFelloPush != null)
		{
			goTmp = Instantiate(goFelloPush);
		}
		
		setDeviceInfo();
		
		//バナー用変数初期化
		if (0 < CArr_AdsBanner.Length)
		{
			for (int ii = 0; ii < CArr_AdsBanner.Length; ii++)
			{
				if (CArr_AdsBanner[ii].goAdsBanner != null)
				{
					// This lookup on the prefab is overwritten below by the clone's component,
					// which is the one AdAwake initialises.
					CArr_AdsBanner[ii].gcAdsBanner = CArr_AdsBanner[ii].goAdsBanner.GetComponent<AdsManagerBanner>();
					
					goTmp = Instantiate(CArr_AdsBanner[ii].goAdsBanner);
					// Keeps the prefab's name, since Instantiate would otherwise append (Clone).
					goTmp.name = CArr_AdsBanner[ii].goAdsBanner.name;
					
					CArr_AdsBanner[ii].gcAdsBanner = goTmp.GetComponent<AdsManagerBanner>();
				}
			}
		}
		
		//インタースティシャル用変数初期化

		if (C_AdsInters.goAdsInters != null)
		{
			goTmp = Instantiate(C_AdsInters.goAdsInters);
      goTmp.name = C_AdsInters.goAdsInters.name;
      C_AdsInters.gcAdsInters = goTmp.GetComponent<AdsManagerInters>();
		}
		
		//広告初期化
		if (!C_AdsWWWInfo.bUseWWW)
		{
			// Without remote settings the ads are initialised right away, which needs the clones
			// created above.
			AdAwake ();
		}
		else
		{
			// In remote mode AdAwake is not called here, so banner requests stay queued until
			// something calls it.
			if (C_AdsWWWInfo.bModeDev)
			{
				C_AdsWWWInfo.URL += "Dev/";
			}
			else
			{
				C_AdsWWWInfo.URL += "Pub/";
			}
			// The Android file names are used whatever the platform.
			C_AdsWWWInfo.Ver = C_AdsWWWInfo.Ver_Android;
			C_AdsWWWInfo.Setting = C_AdsWWWInfo.Setting_Android;
			
			gameObject.GetComponent<AdsWWW>().WWWConnectStart();
		}

		goTmp = null;
	}
	
	void Start()
	{
		// If no object with this name exists, Find returns null and GetComponent throws, so the
		// scene must contain it before Start.
		AdfuriMovie = GameObject.Find("AdfurikunMovieRewardUtility").GetComponent<AdfurikunMovieRewardUtility>();
		Video_Init();
	}
	
	public void AdAwake()
	{
		//バナー用初期化処理
		if (0 < CArr_AdsBanner.Length)
		{
			for (int ii = 0; ii < CArr_AdsBanner.Length; ii++)
			{
				// Requires every entry's gcAdsBanner, which Awake sets only for entries with a
				// goAdsBanner.
				CArr_AdsBanner[ii].gcAdsBanner.AwakeBanner();
			}
		}
		
		if (C_AdsInters.gcAdsInters != null)
		{
			//Inters用初期化処理
			C_AdsInters.gcAdsInters.AwakeInters();
		}
		
		// Set before the replay below so ctrlShowBanner shows or hides directly instead of storing
		// the request again.
		bAdAwake = true;
		
		for (int ii = 0; ii < bAwakeLastShowBanner.Length; ii++)
		{
			// Targets are 1-based, hence ii + 1.
			ctrlShowBanner(ii + 1, bAwakeLastShowBanner[ii]);
		}
	}
	
	/// <summary>
	/// iTarget counts from 1: target 2 controls CArr_AdsBanner[1]. Values above the banner count
	/// return with no effect.
	/// </summary>
	public void ctrlShowBanner(int iTarget, bool bShow)
	{
		//ここから　競合する場合は消してください
    if (AdsViewFlg == 0) {
      bShow = false;
    }
    if (CArr_AdsBanner.Length < iTarget) {
      return;
    }
    //ここまで
    if (bAdAwake) {
      if (bShow) {
        // Japanese goes through setDispersion; every other language reaches the second branch and
        // shows Adfuri directly.
        if (Application.systemLanguage == SystemLanguage.Japanese)
          CArr_AdsBanner [iTarget - 1].gcAdsBanner.setDispersion ();
        else if (Application.systemLanguage != SystemLanguage.Japanese)
          CArr_AdsBanner [iTarget - 1].gcAdsBanner.setShow ("Adfuri", true);
      } else {
        CArr_AdsBanner [iTarget - 1].gcAdsBanner.setHide ();
      }
    } else {
      // Before AdAwake only the latest request per banner is kept; AdAwake replays it.
      bAwakeLastShowBanner [iTarget - 1] = bShow;
    }
	}
	
	
	
	
	/// <summary>
	/// 9999 marks "use the configured interval": the non-Japanese branch swaps it for
	/// C_AdsDataInters.fInterval (1.4 by default), while the Japanese branch passes bFrequency and
	/// fInterval to setDispersion unchanged. Calls before AdAwake are dropped, not queued.
	/// </summary>
	public void ctrlShowInters(bool bFrequency = true, float fInterval = 9999.0f)
	{
		//ここから　競合する場合は消してください
    if (AdsViewFlg == 0) {
      return;
    }
    //ここまで
    if (Application.systemLanguage == SystemLanguage.Japanese) {
      if (bAdAwake && C_AdsInters.gcAdsInters != null) {
        C_AdsInters.gcAdsInters.setDispersion (bFrequency, fInterval);
      }
    } else if (Application.systemLanguage != SystemLanguage.Japanese && bAdAwake && C_AdsInters.gcAdsInters != null) {
      C_AdsInters.gcAdsInters.setShow ("Adfuri", fInterval == 9999.0f ? C_AdsInters.gcAdsInters.C_AdsDataInters.fInterval : fInterval);
    }
	}
	
	void Video_Init ()
	{
		// Unity's null check on the component; without it nothing is set up and VideoID stays
		// null.
		if (!AdfuriMovie) return;
		
		VideoID = AdfuriMovie.config.androidAppID;
		MoviReward = true;
		AdfuriMovie.initializeMovieReward (VideoID);
		AdfuriMovie.setMovieRewardSrcObject (gameObject);
	}

	/// <summary>
	/// Re-runs the whole initialisation, including setting this object as the reward callback
	/// target.
	/// </summary>
	public void ReloadMovie ()
	{
		Video_Init();
	}
		
	public bool CheckShowVideo()
	{
		// If Start found the object but no AdfurikunMovieRewardUtility on it, AdfuriMovie is null
		// and this call throws.
		return AdfuriMovie.isPreparedMovieReward (VideoID);
	}
		
	public void ctrlShowVideo()
	{
	  if (CheckShowVideo ()) {
      // Unlike banners and interstitials, the video calls ignore AdsViewFlg. The two play methods
      // differ only in the MoviReward value they set.
      AdsViewSeting.Instance.ShowIntersView = true;
      MoviReward = false;
      AdfuriMovie.playMovieReward (VideoID);
	  }
	}
	
	public void ctrlShowVideo_OnReward ()
	{
	  if (CheckShowVideo ()) {
      AdsViewSeting.Instance.ShowIntersView = true;
      MoviReward = true;
      AdfuriMovie.playMovieReward (VideoID);
	  }
	}


	
	
	//nend ネイティブ広告のコントロール(Canvas用)
	public void NendAdNative_View(bool mView)
	{
		//ここから　競合する場合は消してください
    if (AdsViewFlg == 0) {
      mView = false;
    }
    //ここまで
    if (null == goNendAdNative) {
      // Reuses a canvas already in the scene before loading one from Resources.
      goNendAdNative = GameObject.Find ("NendAdNative_Canvas");
      if (null == goNendAdNative) {
        goNendAdNative = Instantiate (Resources.Load ("Ads/NativeAd/NendAdNative_Canvas")) as GameObject;
      }
    }
    goNendAdNative.SetActive (mView);
    // At most one reload is pending: a new Invoke starts only if none is scheduled, and hiding
    // cancels it.
    if (mView && !IsInvoking ("NendAdNative_Reflesh"))
      Invoke ("NendAdNative_Reflesh", iNendAdNativeRefleshRate);
    else if (!mView && IsInvoking ("NendAdNative_Reflesh"))
      CancelInvoke ("NendAdNative_Reflesh");
	}
	
	// nend ネイティブ広告 リロード処理
	public void NendAdNative_Reflesh()
	{
	  // Destroys and re-creates the canvas instead of refreshing it in place.
	  Destroy (goNendAdNative);
	  goNendAdNative = null;
	  
	  Resources.UnloadUnusedAssets ();
	  // The new instance takes the prefab's active state, because SetActive is not applied here.
	  goNendAdNative = Instantiate (Resources.Load ("Ads/NativeAd/NendAdNative_Canvas")) as GameObject;
	  
	  // Reschedules itself, so reloads repeat every iNendAdNativeRefleshRate seconds until
	  // NendAdNative_View(false) cancels them.
	  Invoke ("NendAdNative_Reflesh", iNendAdNativeRefleshRate);
	}
	
	
	
	
	
	//デバイスデータ取得
	private void setDeviceInfo ()
	{
		switch (Application.systemLanguage)
		{
			case SystemLanguage.Japanese :
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Japanese;
				break;
			case SystemLanguage.English :
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.English;
				break;
			case SystemLanguage.Chinese :
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Chinese;
				break;
			case SystemLanguage.Korean :
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Korean;
				break;
			case SystemLanguage.French :
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.French;
				break;
				
			case SystemLanguage.German :
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.German;
				break;
			case SystemLanguage.Italian :
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Italian;
				break;
			case SystemLanguage.Spanish :
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Spanish;
				break;
			default :
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.English;
				break;
		}
		
		// Example: 1080 px wide at density 2.625 gives 411 units, and fRatioCalc becomes 411 / 320
		// ≈ 1.284.
		C_AdsDeviceInfo.iWDensity = getDensitySizePub(Screen.width);
		C_AdsDeviceInfo.iHDensity = getDensitySizePub(Screen.height);
		// getDIP returns the density factor itself, so fWDIP and fHDIP end up equal.
		C_AdsDeviceInfo.fWDIP = getDIP(Screen.width);
		C_AdsDeviceInfo.fHDIP = getDIP(Screen.height);
		if (320 < C_AdsDeviceInfo.iWDensity)
		{
			C_AdsDeviceInfo.fRatioCalc = C_AdsDeviceInfo.iWDensity / 320.0f;
		}
		C_AdsDeviceInfo.dInch = getInch();
	}
	
	
	//DIP取得
	private static int getDensitySizePub(int size)
	{
		// All three helpers fetch DisplayMetrics for the current activity's default display
		// through Android JNI, so they rely on the Android player.
		AndroidJavaObject cDisplayMetrics = new AndroidJavaObject("android.util.DisplayMetrics");
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject mainActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject windowManager  = mainActivity.Call<AndroidJavaObject>("getWindowManager");
		AndroidJavaObject getDefaultDisplay = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");
		getDefaultDisplay.Call("getMetrics",cDisplayMetrics);
		float density = cDisplayMetrics.Get<float>("density");
		// Converts pixels to density-independent units, rounding by adding 0.5 before truncation:
		// 1080 / 2.625 = 411.43 gives 411.
		return (int)(size / density + 0.5f);
	}
	
	private static float getDIP(int size)
	{
		AndroidJavaObject DMetrics = new AndroidJavaObject("android.util.DisplayMetrics");
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject mainActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject windowManager  = mainActivity.Call<AndroidJavaObject>("getWindowManager");
		AndroidJavaObject getDefaultDisplay = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");
		getDefaultDisplay.Call("getMetrics",DMetrics);
		return DMetrics.Get<float>("density");
	}
	
	private static double getInch()
	{
		AndroidJavaObject DMetrics = new AndroidJavaObject("android.util.DisplayMetrics");
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject mainActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject windowManager  = mainActivity.Call<AndroidJavaObject>("getWindowManager");
		AndroidJavaObject getDefaultDisplay = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");
		getDefaultDisplay.Call("getMetrics",DMetrics);
		// Uses the physical dpi of each axis: 1080 x 1920 px at 420 dpi gives 2.57 in and 4.57 in,
		// a 5.25 in diagonal.
		float XDensity = DMetrics.Get<float>("xdpi");
		float YDensity = DMetrics.Get<float>("ydpi");
		int WSize = DMetrics.Get<int>("widthPixels");
		int HSize = DMetrics.Get<int>("heightPixels");
		float wInch = WSize / XDensity;
		float hInch = HSize / YDensity;
		return System.Math.Sqrt(wInch * wInch + hInch * hInch);
	}
	
	
	//デバッグメソッド
	//シーンンを指定する
	public void testMoveScene(string[] strArrArg)
	{
		// Loads the scene named Extension followed by the first argument; strArrArg needs at least
		// one element.
		Application.LoadLevel("Extension" + strArrArg[0]);
	}
	
	public void testCtrlBanner(string[] strArr)
	{
		bool bTmp = false;
		
		// Any first argument other than the exact string Show hides the banner.
		if (strArr[0] == "Show")
		{
			bTmp = true;
		}
		// The second argument is the 1-based banner number; int.Parse throws on non-numeric text.
		ctrlShowBanner(int.Parse(strArr[1]), bTmp);
	}
	
	/// <summary>
	/// Both frequency tests pass the 9999 marker, so the configured interval is used.
	/// </summary>
	public void testIntersFrequencyOn()
	{
		ctrlShowInters(true, 9999.0f);
	}
	
	public void testIntersFrequencyOff()
	{
		ctrlShowInters(false, 9999.0f);
	}

  public void testCtrlWV(string[] strArr)
  {
  }

}
