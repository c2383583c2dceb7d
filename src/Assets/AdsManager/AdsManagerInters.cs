/*
 * Prepares up to four interstitial ad networks (Nend, Zucks, i-mobile, Adfuri) and shows one of
 * them on request. AwakeInters must run first; it copies the Android IDs into the active fields
 * and prepares each network whose prefab and IDs are set. Each setDispersion call counts toward a
 * frequency threshold, then picks a network by weighted draw without replacement. It hands the
 * pick to setShow, which starts scSetShow to wait an interval and then show the ad. bOnDisp blocks
 * new requests while a show is pending, and a pick whose network is unusable is redrawn at once
 * with no frequency count and no wait.
 */
using UnityEngine;
using NendUnityPlugin.AD;
using System.Collections;
using static AdsDataClass;

public class AdsManagerInters : MonoBehaviour {
	/// <summary>
	/// Short-lived holder for clones and for the camera object found when parenting the dummy
	/// collider.
	/// </summary>
	private GameObject goTmp;
	/// <summary>
	/// Created on the first Adfuri show on Android and reactivated afterward;
	/// AdfurikunIntersAdClose deactivates it.
	/// </summary>
	private GameObject goTmpDummyCollider;

	/// <summary>
	/// Shared settings and state: IDs, prefabs and components, rates, display counts, the frequency
	/// counter, the interval and the bOnDisp flag.
	/// </summary>
	public AdsDataClass.AdsDataInters C_AdsDataInters = new AdsDataClass.AdsDataInters();

	//===========================================================================
	private void Awake() {
		DontDestroyOnLoad(this);
	}
	//===========================================================================
	public void AwakeInters() {
		C_AdsDataInters.NendApiKey = C_AdsDataInters.NendApiKey_Android;
		C_AdsDataInters.NendSpotId = C_AdsDataInters.NendSpotId_Android;
		C_AdsDataInters.ZucksMediaID = C_AdsDataInters.ZucksMediaID_Android;
		C_AdsDataInters.ImMediaId = C_AdsDataInters.ImMediaId_Android;
		C_AdsDataInters.ImSpotId = C_AdsDataInters.ImSpotId_Android;
		C_AdsDataInters.AdfuriAppID = C_AdsDataInters.AdfuriAppID_Android;
		
		// As in the banner manager, a network with a missing prefab or ID gets rate 0, so it drops
		// out of the weighted total.
		if (C_AdsDataInters.goNend != null && C_AdsDataInters.NendApiKey != null && 
		    C_AdsDataInters.NendApiKey != string.Empty && C_AdsDataInters.NendSpotId != null && C_AdsDataInters.NendSpotId != string.Empty) {
			NendPrepara();
		} else {
			C_AdsDataInters.bUseNend = false;
			C_AdsDataInters.iRateNend = 0;
		}
		if (C_AdsDataInters.goZucks != null && C_AdsDataInters.ZucksMediaID != null && C_AdsDataInters.ZucksMediaID != string.Empty) {
			ZucksPrepara();
		} else {
			C_AdsDataInters.bUseZucks = false;
			C_AdsDataInters.iRateZucks = 0;
		}
		// i-mobile needs no prefab; only null IDs are rejected, so empty strings still pass.
		if (C_AdsDataInters.ImPublisherId != null && C_AdsDataInters.ImMediaId != null && C_AdsDataInters.ImSpotId != null) {
			ImPrepara();
		} else {
			C_AdsDataInters.bUseIm = false;
			C_AdsDataInters.iRateIm = 0;
		}
		// There is no else branch, so when Adfuri is not prepared its rate and use flag keep their
		// configured values.
		if (C_AdsDataInters.goAdfuri != null && C_AdsDataInters.AdfuriAppID != null) {
			AdfuriPrepara();
		}
		goTmp = null;
	}
	//===========================================================================
	private void NendPrepara() {

		goTmp = Instantiate(C_AdsDataInters.goNend);
		goTmp.name = "NendAdInterstitial";		//別で表示されるとハイジャックされるので名前を指定する
		C_AdsDataInters.gcNend = goTmp.GetComponent<NendAdInterstitial>();
		goTmp = null;

		if (C_AdsDataInters.gcNend == null) {
			C_AdsDataInters.bUseNend = false;
			C_AdsDataInters.iRateNend = 0;
		} else {
			// Handlers are attached to the shared NendAdInterstitial.Instance rather than the
			// component just found; the three handlers below are empty.
			NendAdInterstitial.Instance.AdLoaded += OnFinishLoadInterstitialAdNend;
			NendAdInterstitial.Instance.AdShown += OnShowInterstitialAdNend;
			NendAdInterstitial.Instance.AdClicked += OnClickInterstitialAdNend;
			// Nend is marked usable as soon as loading starts, whatever its rate.
			C_AdsDataInters.gcNend.Load(C_AdsDataInters.NendApiKey, C_AdsDataInters.NendSpotId);
			C_AdsDataInters.bUseNend = true;
		}
	}
	//===========================================================================
	private void ZucksPrepara() {
		// MediaId is written to the source component before cloning, and the reference is then
		// replaced with the clone's component.
		C_AdsDataInters.gcZucks = C_AdsDataInters.goZucks.GetComponent<ZucksAdStartShowInterstitial>();
		C_AdsDataInters.gcZucks.MediaId = C_AdsDataInters.ZucksMediaID;

		goTmp = Instantiate(C_AdsDataInters.goZucks);
		goTmp.name = "ZucksAdInters";		//別で表示されるとハイジャックされるので名前を指定する
		C_AdsDataInters.gcZucks = goTmp.GetComponent<ZucksAdStartShowInterstitial>();
		goTmp = null;

		if (C_AdsDataInters.gcZucks == null) {
			C_AdsDataInters.bUseZucks = false;
			C_AdsDataInters.iRateZucks = 0;
		} else {
			C_AdsDataInters.bUseZucks = true;
		}
	}
	//===========================================================================
	private void ImPrepara() {
		// Registers the full-screen spot and starts it; bUseIm is set without checking the rate.
		IMobileSdkAdsUnityPlugin.registerFullScreen(
			C_AdsDataInters.ImPublisherId, C_AdsDataInters.ImMediaId, C_AdsDataInters.ImSpotId);
		IMobileSdkAdsUnityPlugin.start(C_AdsDataInters.ImSpotId);
		C_AdsDataInters.bUseIm = true;
	}
	//===========================================================================
	private void AdfuriPrepara() {
		//friend_utility.prefabがくっついているGameObjectが必要 
		//friend_utility.cs アフクン関連まとめてます
		//AdfurikunUtility

		goTmp = Instantiate(C_AdsDataInters.goAdfuri);
		goTmp.name = "AdfurikunUtility";		//別で表示されるとハイジャックされるので名前を指定する
		// The clone is kept across scene loads on its own, apart from this manager.
		DontDestroyOnLoad(goTmp);

		C_AdsDataInters.auAdfuri = goTmp.GetComponent<AdfurikunUtility>();
		goTmp = null;
		if (C_AdsDataInters.auAdfuri == null) {
			C_AdsDataInters.iRateAdfuri = 0;
			C_AdsDataInters.bUseAdfuri = false;
		} else {
			C_AdsDataInters.auAdfuri.setIntersID(C_AdsDataInters.AdfuriAppID_Android, C_AdsDataInters.AdfuriAppID_iOS);//アプリID設定
			C_AdsDataInters.auAdfuri.StartAdfuri("inters");		//アフクン開始
			// Adfuri becomes usable only with a positive rate.
			if (0 < C_AdsDataInters.iRateAdfuri) {
				C_AdsDataInters.bUseAdfuri = true;
			}
		}
	}
	//===========================================================================
	public void setDispersion(bool bFrequency = true, float fInterval = 9999F) {
		// bOnDisp stays true from a successful pick until scSetShow finishes waiting, so requests
		// in that window are dropped.
		if (C_AdsDataInters.bOnDisp) {	//多重表示防止
			return;
		}
		if (!C_AdsDataInters.bUseNend && !C_AdsDataInters.bUseZucks && !C_AdsDataInters.bUseIm && !C_AdsDataInters.bUseAdfuri) {
			return;
		}
		C_AdsDataInters.bOnDisp = true;
		// With bFrequency, only every iFrequency-th call goes on. For iFrequency 3, calls 1 and 2
		// return, and the 3rd resets the counter and continues; redraws from scSetShow pass false
		// and skip this.
		if (bFrequency) {
			C_AdsDataInters.iCountFrequency++;
			if (C_AdsDataInters.iCountFrequency < C_AdsDataInters.iFrequency) {
				C_AdsDataInters.bOnDisp = false;
				return;
			} else {
				C_AdsDataInters.iCountFrequency = 0;
			}
		}
		// 9999 is the default meaning no interval was given, so the configured fInterval is used;
		// an explicit value such as 0 on a redraw is kept.
		if (fInterval == 9999F) {
			fInterval = C_AdsDataInters.fInterval;
		}
		
		string strAdn = null;
		int iRandomMaxNum = C_AdsDataInters.iRateNend + C_AdsDataInters.iRateZucks + C_AdsDataInters.iRateIm + C_AdsDataInters.iRateAdfuri;
		int iDispNum = C_AdsDataInters.iDispNumNend + C_AdsDataInters.iDispNumZucks + C_AdsDataInters.iDispNumIm + C_AdsDataInters.iDispNumAdfuri;
		// Uses the same bag draw as the banner rotation, with bands in the order Nend, i-mobile,
		// Adfuri, Zucks. Rates 2, 1, 1, 1 with nothing shown give iCalc 5, and a draw of 1–2 is
		// Nend, 3 i-mobile, 4 Adfuri, 5 Zucks. Whether the picked network is usable is checked
		// later in scSetShow.
		int iCalc = iRandomMaxNum - iDispNum;
		if (iCalc <= 0) {
			C_AdsDataInters.iDispNumNend = 0;
			C_AdsDataInters.iDispNumZucks = 0;
			C_AdsDataInters.iDispNumIm = 0;
			C_AdsDataInters.iDispNumAdfuri = 0;
			iCalc = iRandomMaxNum;
		}
		
		int iRandomNum = Random.Range(1, iCalc + 1);
		if (iRandomNum <= C_AdsDataInters.iRateNend - C_AdsDataInters.iDispNumNend) {	//iRateNend　＝表示頻度
			strAdn = "Nend";
			C_AdsDataInters.iDispNumNend++;
		} else if (iRandomNum <= (C_AdsDataInters.iRateNend + C_AdsDataInters.iRateIm) - (C_AdsDataInters.iDispNumNend + C_AdsDataInters.iDispNumIm)) {
			strAdn = "imobile";
			C_AdsDataInters.iDispNumIm++;
		} else if (iRandomNum <= ((C_AdsDataInters.iRateNend + C_AdsDataInters.iRateIm + C_AdsDataInters.iRateAdfuri) - 
		                          (C_AdsDataInters.iDispNumNend + C_AdsDataInters.iDispNumIm + C_AdsDataInters.iDispNumAdfuri))) {
			strAdn = "Adfuri";
			C_AdsDataInters.iDispNumAdfuri++;
		} else if (iRandomNum <= iCalc) {
			strAdn = "Zucks";
			C_AdsDataInters.iDispNumZucks++;
		} else {
			if (C_AdsDataInters.bUseNend) {
				strAdn = "Nend";
				C_AdsDataInters.iDispNumNend++;
			} else if (C_AdsDataInters.bUseAdfuri) {
				strAdn = "Adfuri";
				C_AdsDataInters.iDispNumAdfuri++;
			} else if (C_AdsDataInters.bUseIm) {
				strAdn = "imobile";
				C_AdsDataInters.iDispNumIm++;
			} else if (C_AdsDataInters.bUseZucks) {
				strAdn = "Zucks";
				C_AdsDataInters.iDispNumZucks++;
			}
		}
		// With no pick, bOnDisp is released so later calls are not blocked.
		if (strAdn != null) {		//条件＝出力制限条件
			setShow(strAdn, fInterval);
		} else {
			C_AdsDataInters.bOnDisp = false;
		}
	}
	//===========================================================================
	public void setShow(string strAdn, float fInterval) {
		// Names other than the four networks start nothing.
		if (strAdn == "Nend" || strAdn == "Zucks" || strAdn == "imobile" || strAdn == "Adfuri") {
			StartCoroutine(scSetShow(strAdn, fInterval));
		}
	}
	//===========================================================================
	IEnumerator scSetShow(string strAdn, float fInterVal) {
		yield return new WaitForSeconds(fInterVal);
		// bOnDisp is cleared before showing, so a redraw through setDispersion below is not
		// rejected by its own guard.
		C_AdsDataInters.bOnDisp = false;
		
		switch (strAdn) {
		case "Nend":
			if (C_AdsDataInters.bUseNend) {
				NendAdInterstitial.Instance.Show(C_AdsDataInters.NendSpotId);	// インタースティシャル広告の表示
			} else {
				// An unusable pick is redrawn at once, without counting toward the frequency.
				setDispersion(false, 0F);
			}
			break;
		case "imobile":
			if (C_AdsDataInters.bUseIm) {
				IMobileSdkAdsUnityPlugin.show(C_AdsDataInters.ImSpotId);
			} else {
				setDispersion(false, 0F);
			}
			break;
		case "Adfuri":
			if (C_AdsDataInters.bUseAdfuri) {
				// This object is passed to Adfuri. On Android, a dummy collider is then placed
				// under the camera found at the path "UI Root/Camera" and stays active until
				// AdfurikunIntersAdClose deactivates it.
				C_AdsDataInters.auAdfuri.showIntersAd(gameObject);			//アフクン
				if (Application.platform == RuntimePlatform.Android) {	//ダミーコライダー
					if (!goTmpDummyCollider) {
						goTmpDummyCollider = Instantiate(C_AdsDataInters.goDummyCollider);
						goTmp = GameObject.Find("UI Root/Camera");
						goTmpDummyCollider.transform.parent = goTmp.transform;
					} else {
							goTmpDummyCollider.SetActive(true);
					}
				}
			} else {
				setDispersion(false, 0F);
			}
			break;
		case "Zucks":
			if (C_AdsDataInters.bUseZucks) {
				// A flag on AdsViewSeting.Instance is set before the Zucks interstitial is shown
				// with the clone's MediaId.
				AdsViewSeting.Instance.ShowIntersView = true;
				C_AdsDataInters.gcZucks.ShowInterstitial(C_AdsDataInters.gcZucks.MediaId);
			} else {
				setDispersion(false, 0F);
			}
			break;
		}
	}
	//===========================================================================
	public void AdfurikunIntersAdClose(int index) {		//Androidのみ
		// Only deactivates the dummy collider, which on Android is expected to exist from an
		// earlier Adfuri show.
		if (Application.platform == RuntimePlatform.Android) {
			goTmpDummyCollider.SetActive(false);
		}
	}
	//===========================================================================
	public void OnFinishLoadInterstitialAdNend(object sender, NendAdInterstitialLoadEventArgs args) {
	}
	//===========================================================================
	public void OnClickInterstitialAdNend(object sender, NendAdInterstitialClickEventArgs args) {
	}
	//===========================================================================
	public void OnShowInterstitialAdNend(object sender, NendAdInterstitialShowEventArgs args) {
	}
	//===========================================================================
}
