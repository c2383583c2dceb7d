/*
 * Keeps one persistent instance that counts seconds and asks AdsManager for one interstitial when
 * the count reaches 60, unless the no-ad purchase is set.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour {

	
	static private TimeManager	TimeManagerInstance  = null;
	static public   TimeManager	instance
	{
		get { return TimeManagerInstance; }
	}

	int iCountTime;
	bool bShowAd;

	void Awake() {
		if( TimeManagerInstance != null ){
			Destroy( gameObject );
			return;
		}

		DontDestroyOnLoad(gameObject);

		TimeManagerInstance = this;
	}

	public void startAdCount( int iTime ){
		iCountTime = iTime;
		bShowAd = false;

		if ( IsInvoking("countTime") ) {
			return;
		}
		// Only a count of 0 starts the one-second loop. The first tick runs at once, so the ad
		// request comes 59 seconds later.
		if (iCountTime == 0) {
			countTime();
		}
	}

	void countTime(){
		iCountTime++;
		if (iCountTime == 60 && bShowAd == false) {
			iCountTime = 0;
			bShowAd = true;

			if (AppManager.instance.bkakinNoAd == false) {
				AdsManager.instance.ctrlShowInters(true, 9999f);
			}
		}
		Invoke ("countTime", 1f);
	}

}
