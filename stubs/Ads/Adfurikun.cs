// Stand-in for the Adfurikun ad SDK (banners, interstitials and the movie reward) and for the i-mobile SDK:
// no ads are fetched; each reports what it is asked to do. A movie "plays" at once and sends its callbacks.
using System.Collections;
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour
{
	string strBannerID;
	string strIntersID;
	bool bShown;

	/// <summary>
	/// Only the Android ID is kept and the iOS ID is dropped, whereas the SDK uses the ID for the
	/// platform it runs on.
	/// </summary>
	public void setBannerID(string androidID, string iOSID) { strBannerID = androidID; }
	public void setIntersID(string androidID, string iOSID) { strIntersID = androidID; }
	public void StartAdfuri(string kind) { StandIn.Report("ad", "adfurikun " + kind + " start"); }
	public void showBannerAd() { if (!bShown) StandIn.Report("ad", "adfurikun banner " + strBannerID + " show"); bShown = true; }
	public void hideBannerAd() { if (bShown) StandIn.Report("ad", "adfurikun banner " + strBannerID + " hide"); bShown = false; }
	public void showIntersAd(GameObject target) { StandIn.Report("ad", "adfurikun interstitial " + strIntersID + " show"); }
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public enum ADF_MovieStatus { NONE, START, FINISH, OPEN, CLOSE, FAILED, ERROR }
	public class Config { public string androidAppID; public string iOSAppID; }

	static AdfurikunMovieRewardUtility instance;
	string strPreparedID;
	GameObject goSrc;
	public Config config = new Config();

	void Awake()
	{
		if (instance) { Destroy(gameObject); return; }
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void initializeMovieReward(string appID) { strPreparedID = appID; StandIn.Report("ad", "adfurikun movie " + appID + " prepared"); }
	public void setMovieRewardSrcObject(GameObject src) { goSrc = src; }
	public bool isPreparedMovieReward(string appID) { return !string.IsNullOrEmpty(appID) && appID == strPreparedID; }

	public void playMovieReward(string appID)
	{
		StandIn.Report("ad", "adfurikun movie " + appID + " play");
		foreach (ADF_MovieStatus status in new[] { ADF_MovieStatus.START, ADF_MovieStatus.FINISH, ADF_MovieStatus.OPEN, ADF_MovieStatus.CLOSE }) {
			// FAILED and ERROR are never sent, so the game's failure paths for the movie are not
			// reached here.
			if (goSrc) goSrc.SendMessage("MovieRewardCallback", new ArrayList { (int)status, "StandIn", "" });
		}
	}
}

public static class IMobileSdkAdsUnityPlugin
{
	public static void registerFullScreen(string publisherId, string mediaId, string spotId) { StandIn.Report("ad", "imobile " + spotId + " registered"); }
	public static void start(string spotId) { StandIn.Report("ad", "imobile " + spotId + " start"); }
	public static void show(string spotId) { StandIn.Report("ad", "imobile interstitial " + spotId + " show"); }
}
