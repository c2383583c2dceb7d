/*
 * Shared data shapes for the ad system, declared as nested types of a component that has no
 * members of its own. The Serializable classes mix fields edited in the inspector with
 * NonSerialized fields that exist only at runtime. Several settings come as _Android/_iOS pairs
 * beside an unsuffixed runtime field meant for the active platform's value. AdsManager keeps
 * instances of AdsWWWInfo, AdsDeviceInfo, AdsPropertyBanner and AdsPropertyInters. It reaches
 * AdsDataInters through its interstitial manager when it needs the configured interval.
 */
using UnityEngine;

public class AdsDataClass : MonoBehaviour
{
	//公開定数宣言
	[System.Serializable]
	public enum enumLanguage
	{
		Japanese,
		English,
		Chinese,
		Chinese_Simplified,
		Chinese_Traditional,
		Korean,
		French,
		German,
		Italian,
		Spanish,
		/// <summary>
		/// setDeviceInfo in AdsManager never assigns Unknown, Chinese_Simplified or
		/// Chinese_Traditional; any system language it does not map, Chinese variants other than
		/// plain Chinese included, ends up as English.
		/// </summary>
		Unknown
	}
	[System.Serializable]
	public enum enumAdsPosH
	{
		BOTTOM,
		TOP
	}
	[System.Serializable]
	public enum enumAdsPosW
	{
		CENTER,
		LEFT,
		RIGHT
	}
	[System.Serializable]
	public enum enumBannerType
	{
		Banner,
		Rectangle,
		BannerW
	}
	
	/// <summary>
	/// Not Serializable, so it is never stored with the scene; AdsManager.setDeviceInfo fills it
	/// once during Awake. iWDensity and iHDensity hold the screen size in density-independent
	/// units, fWDIP and fHDIP both hold the display density factor, and dInch holds the diagonal in
	/// inches.
	/// </summary>
	public class AdsDeviceInfo
	{
		public int iWDensity;
		public int iHDensity;
		public float fWDIP;
		public float fHDIP;
		public float fRatioCalc;
		public enumLanguage enumLanguage;
		public double dInch;
		
		public AdsDeviceInfo()
		{
			iWDensity = 0;
			iHDensity = 0;
			fWDIP = 0;
			fHDIP = 0;
			// Stays 1.0 unless the screen is wider than 320 density-independent units, in which
			// case setDeviceInfo replaces it with width / 320 (360 gives 1.125).
			fRatioCalc = 1.0f;
			// Matches the fallback that setDeviceInfo uses for unmapped languages.
			enumLanguage = enumLanguage.English;
			dInch = 0d;
		}
	}

	/// <summary>
	/// Settings for fetching configuration remotely; AdsManager.Awake starts AdsWWW only when
	/// bUseWWW is true, and otherwise initialises the ads directly.
	/// </summary>
	[System.Serializable]
	public class AdsWWWInfo
	{
		//外部調整パラメータ
		public bool bUseWWW;
		/// <summary>
		/// Chooses the suffix Awake appends to URL: Dev/ when true, Pub/ when false. The append
		/// happens once, in the Awake of the instance that becomes the singleton, and the default
		/// URL ends in a slash so the suffix forms a new path segment.
		/// </summary>
		public bool bModeDev;
		public float fTimeOut;
		public string URL;
		
		
		//シリアライズ対象外プロパティ
		[System.NonSerialized]
		public string Ver_Android;
		/// <summary>
		/// Ver and Setting stay null until Awake, with bUseWWW true, copies the Android file names
		/// into them; AdsManager never reads the iOS names.
		/// </summary>
		[System.NonSerialized]
		public string Ver_iOS;
		[System.NonSerialized]
		public string Ver;
		[System.NonSerialized]
		public string Setting_Android;
		[System.NonSerialized]
		public string Setting_iOS;
		[System.NonSerialized]
		public string Setting;
		
		public AdsWWWInfo()
		{
			bUseWWW = false;
			bModeDev = false;
			fTimeOut = 30.0f;
			URL = "http://ads-host.example/app-dev/AdsWWW/v1.2/~~/";
			Ver_Android = "Android_Ver.txt";
			Ver_iOS = "iOS_Ver.txt";
			Ver = null;
			Setting_Android = "Android_Setting.json";
			Setting_iOS = "iOS_Setting.json";
			Setting = null;
		}
	}
	
	/// <summary>
	/// Links a banner prefab to its controller. goAdsBanner is the prefab set in the inspector;
	/// Awake instantiates it and leaves gcAdsBanner pointing at the clone's AdsManagerBanner, not
	/// the prefab's.
	/// </summary>
	[System.Serializable]
	public class AdsPropertyBanner
	{
		public GameObject goAdsBanner;
		[System.NonSerialized]
		public AdsManagerBanner gcAdsBanner;
		
		public AdsPropertyBanner()
		{
			goAdsBanner = null;
			gcAdsBanner = null;
		}
	}
	/// <summary>
	/// Per-banner configuration: inspector-set rates, timing, placement and per-platform IDs, plus
	/// NonSerialized counters and flags that start at zero, false or null on every run.
	/// </summary>
	[System.Serializable]
	public class AdsDataBanner
	{
		public enumBannerType E_BannerType;
		[System.NonSerialized]
		public int iNumber;
		public int iPinchNum;
		/// <summary>
		/// The constructor default of 20 applies only where no inspector value is serialized.
		/// </summary>
		public float fSwitchTime;
		public int iRateNend;
		public int iRateZucks;
		public int iRateAdfuri;
		public bool bAdjust;
		
		[System.NonSerialized]
		public int iDispNumNend;
		[System.NonSerialized]
		public int iDispNumZucks;
		[System.NonSerialized]
		public int iDispNumAdfuri;
		
		public enumAdsPosH E_AdsPosH;
		public int iMarginBottom;
		public int iMarginTop;

		[System.NonSerialized]
		public bool bPreparaNend;
		[System.NonSerialized]
		public bool bPreparaZucks;
		[System.NonSerialized]
		public bool bPreparaAdfuri;
		
		[System.NonSerialized]
		public bool bUseNend;
		[System.NonSerialized]
		public bool bUseZucks;
		[System.NonSerialized]
		public bool bUseAdfuri;
		
		[System.NonSerialized]
		public string strNowAdn;
		[System.NonSerialized]
		public string strPrevAdn;
		
		
		//詳細データ
		public GameObject goNend;
		public NendUnityPlugin.AD.NendAdBanner gcNend;
		public string NendApiKey_Android;
		public int NendSpotId_Android;
		public string NendApiKey_iOS;
		public int NendSpotId_iOS;
		/// <summary>
		/// The unsuffixed IDs are not serialized and start null or 0, so they hold a value only
		/// once runtime code assigns the platform's choice. The spot ID is an int here but a string
		/// in AdsDataInters.
		/// </summary>
		[System.NonSerialized]
		public string NendApiKey;
		[System.NonSerialized]
		public int NendSpotId;
		
		public GameObject goZucks;
		public ZucksAdStartShowRelativeBanner gcZucks;
		public string ZucksMediaID_Android;
		public string ZucksMediaID_iOS;
		[System.NonSerialized]
		public string ZucksMediaID;
		
		public GameObject goAdfuri;
		public AdfurikunUtility auAdfuri;
		public string AdfuriAppID_Android;
		public string AdfuriAppID_iOS;
		[System.NonSerialized]
		public string AdfuriAppID;
		public AdsDataBanner()
		{
			E_BannerType = enumBannerType.Banner;
			iNumber = 0;
			iPinchNum = 0;
			fSwitchTime = 20.0f;
			iRateNend = 0;
			iRateZucks = 0;
			iRateAdfuri = 0;
			bAdjust = false;
			iDispNumNend = 0;
			iDispNumZucks = 0;
			iDispNumAdfuri = 0;
			E_AdsPosH = enumAdsPosH.BOTTOM;
			iMarginBottom = 0;
			iMarginTop = 0;
			bPreparaNend = false;
			bPreparaZucks = false;
			bPreparaAdfuri = false;
			bUseNend = false;
			bUseZucks = false;
			bUseAdfuri = false;
			strNowAdn = null;
			strPrevAdn = null;

			goNend = null;
			gcNend = null;
			NendApiKey_Android = null;
			NendSpotId_Android = 0;
			NendApiKey_iOS = null;
			NendSpotId_iOS = 0;
			NendApiKey = null;
			NendSpotId = 0;

			goZucks = null;
			gcZucks = null;
			ZucksMediaID_Android = null;
			ZucksMediaID_iOS = null;
			ZucksMediaID = null;
			
			goAdfuri = null;
			auAdfuri = null;
			AdfuriAppID_Android = null;
			AdfuriAppID_iOS = null;
		}
	}
	
	
	/// <summary>
	/// Same pattern as AdsPropertyBanner: Awake clones goAdsInters and stores the clone's
	/// AdsManagerInters in gcAdsInters.
	/// </summary>
	[System.Serializable]
	public class AdsPropertyInters
	{
		public GameObject goAdsInters;
		
		[System.NonSerialized]
		public AdsManagerInters gcAdsInters;
		
		public AdsPropertyInters()
		{
			goAdsInters = null;
			gcAdsInters = null;
		}
	}
	/// <summary>
	/// Interstitial configuration. AdsManager.ctrlShowInters reads fInterval from here when it
	/// receives its 9999 default, so changing fInterval changes the value passed to setShow on
	/// non-Japanese devices.
	/// </summary>
	[System.Serializable]
	public class AdsDataInters
	{
		//外部調整パラメータ
		public GameObject goDummyCollider;
		public int iFrequency;
		/// <summary>
		/// A runtime counter reset to 0 on each run, kept apart from the inspector-set iFrequency
		/// (default 1).
		/// </summary>
		[System.NonSerialized]
		public int iCountFrequency;
		public float fInterval;
		public int iRateNend;
		public int iRateIm;
		public int iRateZucks;
		public int iRateAdfuri;
		
		
		
		//内部調整パラメータ
		[System.NonSerialized]
		public int iDispNumNend;
		[System.NonSerialized]
		public int iDispNumIm;
		[System.NonSerialized]
		public int iDispNumZucks;
		[System.NonSerialized]
		public int iDispNumAdfuri;
		
		[System.NonSerialized]
		public bool bOnDisp;
		[System.NonSerialized]
		public bool bUseNend;
		[System.NonSerialized]
		public bool bUseIm;
		[System.NonSerialized]
		public bool bUseZucks;
		[System.NonSerialized]
		public bool bUseAdfuri;
		
		public GameObject goNend;
		public NendUnityPlugin.AD.NendAdInterstitial gcNend;
		public string NendApiKey_Android;
		public string NendSpotId_Android;
		public string NendApiKey_iOS;
		public string NendSpotId_iOS;
		[System.NonSerialized]
		public string NendApiKey;
		[System.NonSerialized]
		public string NendSpotId;
		
		public string ImPublisherId;
		public string ImMediaId_Android;
		public string ImMediaId_iOS;
		public string ImSpotId_Android;
		public string ImSpotId_iOS;
		[System.NonSerialized]
		public string ImMediaId;
		[System.NonSerialized]
		public string ImSpotId;
		
		public GameObject goZucks;
		public ZucksAdStartShowInterstitial gcZucks;
		public string ZucksMediaID_Android;
		public string ZucksMediaID_iOS;
		[System.NonSerialized]
		public string ZucksMediaID;
		
		public GameObject goAdfuri;
		public AdfurikunUtility auAdfuri;
		public string AdfuriAppID_Android;
		public string AdfuriAppID_iOS;
		[System.NonSerialized]
		public string AdfuriAppID;
		
		public AdsDataInters()
		{
			//外部調整パラメータ
			iFrequency = 1;
			iCountFrequency = 0;
			// The constructor gives the first rate 1 and the other rates it sets 0; serialized
			// inspector values replace these.
			fInterval = 1.4f;
			iRateNend = 1;
			iRateIm = 0;
			iRateZucks = 0;
			
			//内部調整パラメータ
			iDispNumNend = 0;
			iDispNumIm = 0;
			iDispNumZucks = 0;
			
			bOnDisp = false;
			bUseNend = false;
			bUseIm = false;
			bUseZucks = false;
			
			goNend = null;
			gcNend = null;
			NendApiKey_Android = null;
			NendSpotId_Android = null;
			NendApiKey_iOS = null;
			NendSpotId_iOS = null;
			NendApiKey = null;
			NendSpotId = null;

			ImPublisherId = null;
			ImMediaId_Android = null;
			ImMediaId_iOS = null;
			ImMediaId = null;
			ImSpotId_Android = null;
			ImSpotId_iOS = null;
			ImSpotId = null;
			
			ZucksMediaID_Android = null;
			ZucksMediaID_iOS = null;
			ZucksMediaID = null;
			goAdfuri = null;
			auAdfuri = null;
			AdfuriAppID_Android = null;
			AdfuriAppID_iOS = null;
		}
	}

	/// <summary>
	/// The ZoneName arrays start as empty arrays rather than null, so a loop over them runs zero
	/// times when nothing is configured in the inspector.
	/// </summary>
	[System.Serializable]
	public class AdsDataVideo
	{
		public VideoReward C_VideoReward;
		[System.NonSerialized]
		public bool bUseUnity;
		
		public string UnityAdsGameId_Android;
		public string UnityAdsGameId_iOS;
		public string[] ZoneName_Android;
		public string[] ZoneName_iOS;
		[System.NonSerialized]
		public string UnityAdsGameId;
		
		public AdsDataVideo ()
		{
			C_VideoReward = null;
			bUseUnity = false;
			UnityAdsGameId_Android = null;
			UnityAdsGameId_iOS = null;
			UnityAdsGameId = null;
			ZoneName_Android = new string[0];
			ZoneName_iOS = new string[0];
		}
	}
}
