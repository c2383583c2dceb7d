/*
 * Drives which ad banners and the native icon ad are visible in each scene, and shows an
 * interstitial when the app returns from the background. Awake stores the first instance as the
 * static singleton and measures the screen shape once. Ads_Refresh later picks a banner set from
 * the loaded scene name and passes four flags through InitadsView to adsView, which forwards them
 * to AdsManager. OnApplicationPause uses ApplicationPauseAdView and ShowIntersView to let callers
 * skip the resume interstitial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdsViewSeting : MonoBehaviour {

	private static AdsViewSeting myInstance;
	[HideInInspector]
	public bool AdsIconDisplaySizeViewFlg;
	/// <summary>
	/// Set to false to make the next pause or resume callback be ignored; that callback then sets
	/// it back to true.
	/// </summary>
	public bool ApplicationPauseAdView = true;
	private bool ApplicationPauseFLg ;
	[HideInInspector]
	public bool ShowIntersView ;

	private bool Banner_1;
	private bool Banner_2;
	private bool Banner_3;
	private bool Icon_1;

	public static AdsViewSeting Instance
	{
		get {
			return myInstance;
		}
	}
	
	// Use this for initialization
	void Awake () {
		if(null == myInstance) {
					myInstance = this;
					AdsIconDisplaySizeRatio ();
				}
	}

	void OnLevelWasLoaded(){
	}

	public void Ads_Refresh(){
		// Stopping by name first means repeated calls restart the 0.5 s delay instead of running
		// several layouts.
		StopCoroutine ("LoadSceneAds");
		StartCoroutine ("LoadSceneAds");
	}

	IEnumerator LoadSceneAds(){
		yield return new WaitForSeconds(0.5f);
		if(AdsManager.instance.AdsViewFlg == 0){
			Instance.InitadsView(false,false,false,false);
			yield break;
		}
		
		switch(Application.loadedLevelName){
		case "SceneTop":
			InitadsView(true,false,true,AdsIconDisplaySizeViewFlg);
			break;
		case "ScenePlay":
			InitadsView(true,false,false,AdsIconDisplaySizeViewFlg);
			// The flags are stored and then every ad is hidden, so nothing stays visible in
			// ScenePlay.
			adsDontView();
			break;
		case "SceneResults":
			InitadsView(true,false,false,AdsIconDisplaySizeViewFlg);
			break;
		}
	}
	
	public void InitadsView(bool mBanner_1,bool mBanner_2,bool mBanner_3,bool mIcon_1){
		Banner_1 = mBanner_1;
		Banner_2 = mBanner_2;
		Banner_3 = mBanner_3;
		Icon_1 = mIcon_1;
		adsView();
	}

	public void adsView(){
		try{	
			#region ADS Setting
			AdsManager.instance.NendAdNative_View (Icon_1);
			AdsManager.instance.ctrlShowBanner(1, Banner_1);
			AdsManager.instance.ctrlShowBanner(2, Banner_2);
			AdsManager.instance.ctrlShowBanner(3, Banner_3);
			#endregion
		}catch(System.NullReferenceException exception){
			Debug.Log ("ERROR NullReferenceException >> " + exception);
		}
	}

	public void adsDontView(){
		try{	
			#region Adsの設定
			AdsManager.instance.NendAdNative_View (false);
			AdsManager.instance.ctrlShowBanner(1, false);
			AdsManager.instance.ctrlShowBanner(2, false);
			AdsManager.instance.ctrlShowBanner(3, false);
			#endregion
		}catch(System.NullReferenceException exception){
			Debug.Log ("ERROR NullReferenceException >> " + exception);
		}
	}

	void OnApplicationPause(bool pauseStatus){

		if (ApplicationPauseAdView == false) {
						ApplicationPauseAdView = true;
						return;
				}

		if(pauseStatus){
			ApplicationPauseFLg = true;
		}
		else{

			try{
				if (ApplicationPauseFLg && ShowIntersView == false){
					ApplicationPauseFLg = false;
					if(AppManager.instance.bkakinNoAd == false){
						AdsManager.instance.ctrlShowInters(false,9999);
					}
				} else{
					ApplicationPauseFLg = false;
					ShowIntersView = false;
				}


			}catch(System.NullReferenceException exception){
				Debug.Log ("ERROR NullReferenceException >> " + exception);
			}

		}
	}

	void AdsIconDisplaySizeRatio(){
		
		float Divisor = GreatestCommonDivisor(Screen.height, Screen.width);
		float RatioHeight = Screen.height / Divisor;
		float RatioWidth = Screen.width / Divisor;
		// The ratio equals height divided by width. A 1080x1920 portrait screen gives 16/9 = 1.78
		// and sets the flag; 1536x2048 gives 4/3 = 1.33 and clears it.
		AdsIconDisplaySizeViewFlg = (RatioHeight / RatioWidth) >= 1.64f ? true : false;
	}

	float GreatestCommonDivisor(float DataA , float DataB){

		if (DataA < DataB) {
			float DataAA = DataA;
			DataA = DataB;
			DataB = DataAA;
		}

		float r;
		// Euclid's algorithm on floats. For 1920 and 1080 the remainders are 840, 240, 120 and 0,
		// so 120 is returned.
		while ((r = DataA % DataB)!=0) { 
			DataA = DataB;
			DataB = r;
		}
		return DataB;
	}
}
