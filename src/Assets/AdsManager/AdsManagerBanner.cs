/*
 * Sets up three banner ad networks (Nend, Zucks, Adfuri) from the shared AdsDataBanner settings
 * and rotates which one is visible. AwakeBanner must run first. It copies the Android IDs into the
 * active ID fields, prepares each network whose object and IDs are present, and zeroes the rate
 * and use flag of any that are not. setDispersion then picks a network by weighted draw and shows
 * it through setShowExec and setShow. It re-schedules itself every fSwitchTime seconds until
 * setHide cancels the timer and clears the current and previous network names.
 */
using UnityEngine;
using NendUnityPlugin.AD;
using static AdsDataClass;

public class AdsManagerBanner : MonoBehaviour {
	/// <summary>
	/// Holds a freshly instantiated clone only between Instantiate and its reassignment into the
	/// data object; it is set back to null right after.
	/// </summary>
	private GameObject goTmp;
	/// <summary>
	/// Set by the first rotation that finds Nend usable, which forces that draw to Nend; setHide
	/// does not clear it, so this happens once per component lifetime.
	/// </summary>
	private bool bFirstDisp = false;

	/// <summary>
	/// Shared state for every method here: network IDs, prefabs and their components, rates,
	/// per-round display counts, layout, and the current and previous network names.
	/// </summary>
	public AdsDataClass.AdsDataBanner C_AdsDataBanner = new AdsDataClass.AdsDataBanner();

	//===========================================================================
	private void Awake() {
		// Keeps this manager and its banner state across scene loads.
		DontDestroyOnLoad(this);
	}
	//===========================================================================
	public void AwakeBanner() {
		// The active ID fields are always filled from the Android values; the iOS values are
		// passed only to Nend and Adfuri, alongside the Android ones.
		C_AdsDataBanner.NendApiKey = C_AdsDataBanner.NendApiKey_Android;
		C_AdsDataBanner.NendSpotId = C_AdsDataBanner.NendSpotId_Android;
		C_AdsDataBanner.ZucksMediaID = C_AdsDataBanner.ZucksMediaID_Android;
		C_AdsDataBanner.AdfuriAppID = C_AdsDataBanner.AdfuriAppID_Android;

		// A network is prepared only when its prefab and IDs are set. Otherwise its rate is forced
		// to 0, so it adds nothing to the weighted total in setDispersion, and its use flag is
		// cleared.
		if (C_AdsDataBanner.goNend != null && C_AdsDataBanner.NendApiKey != null && 
		    C_AdsDataBanner.NendApiKey != string.Empty && C_AdsDataBanner.NendSpotId != 0) {
			NendPrepara();
		} else {
			C_AdsDataBanner.bPreparaNend = false;
			C_AdsDataBanner.iRateNend = 0;
			C_AdsDataBanner.bUseNend = false;
		}
		if (C_AdsDataBanner.goZucks != null && C_AdsDataBanner.ZucksMediaID != null && C_AdsDataBanner.ZucksMediaID != string.Empty) {
			ZucksPrepara();
		} else {
			C_AdsDataBanner.bPreparaZucks = false;
			C_AdsDataBanner.iRateZucks = 0;
			C_AdsDataBanner.bUseZucks = false;
		}
		// Adfuri only needs its prefab here; its IDs go to setBannerID for both platforms without
		// a check.
		if (C_AdsDataBanner.goAdfuri != null) {
			AdfuriPrepara();
		} else {
			C_AdsDataBanner.bPreparaAdfuri = false;
			C_AdsDataBanner.iRateAdfuri = 0;
			C_AdsDataBanner.bUseAdfuri = false;
		}
	}
	//===========================================================================
	private void NendPrepara() {
		C_AdsDataBanner.gcNend = C_AdsDataBanner.goNend.GetComponent<NendAdBanner>();
		if (C_AdsDataBanner.gcNend == null) {
			C_AdsDataBanner.bPreparaNend = false;
			C_AdsDataBanner.iRateNend = 0;
			C_AdsDataBanner.bUseNend = false;
			return;
		}
		C_AdsDataBanner.gcNend.account.android.apiKey = C_AdsDataBanner.NendApiKey_Android;
		C_AdsDataBanner.gcNend.account.android.spotID = C_AdsDataBanner.NendSpotId_Android;
		C_AdsDataBanner.gcNend.account.iOS.apiKey = C_AdsDataBanner.NendApiKey_iOS;
		C_AdsDataBanner.gcNend.account.iOS.spotID = C_AdsDataBanner.NendSpotId_iOS;
		C_AdsDataBanner.gcNend.adjustSize = C_AdsDataBanner.bAdjust;		//アスペクト比による自動サイズ調整
		if (C_AdsDataBanner.gcNend.adjustSize) {
			AdsManager.instance.bBannerFit = true;	//テスト広告 Square（320 x 320）を早く表示フィットするため
		}
		if (C_AdsDataBanner.E_BannerType == enumBannerType.Rectangle) {		//広告サイズ指定
			C_AdsDataBanner.gcNend.size = NendAdBanner.BannerSize.Size300x250;
		} else if (C_AdsDataBanner.E_BannerType == enumBannerType.BannerW) {
			C_AdsDataBanner.gcNend.size = NendAdBanner.BannerSize.Size320x100;
		} else {
			C_AdsDataBanner.gcNend.size = NendAdBanner.BannerSize.Size320x50;
		}
		// Automatic display is off, so the banner appears only when setShow calls Show during
		// rotation.
		C_AdsDataBanner.gcNend.automaticDisplay = false;
		C_AdsDataBanner.gcNend.gravity = new NendUnityPlugin.Common.Gravity[2];
		if (C_AdsDataBanner.E_AdsPosH == enumAdsPosH.BOTTOM) {				//表示位置
			C_AdsDataBanner.gcNend.gravity[0] = NendUnityPlugin.Common.Gravity.TOP;
		} else {
			C_AdsDataBanner.gcNend.gravity[0] = NendUnityPlugin.Common.Gravity.RIGHT;
		}
		C_AdsDataBanner.gcNend.gravity[1] = NendUnityPlugin.Common.Gravity.CENTER_VERTICAL;

		// Margins are adjusted only when fRatioCalc is not 1. The part of the margin beyond the
		// banner height (iPinchNum banners of 50 units) is scaled by fRatioCalc, while the banner
		// part is kept. For example, margin 150 with iPinchNum 2 and ratio 1.5 gives fMinus 100
		// and fCalc 50, so 150 grows by 50*1.5-50 = 25 to 175. A margin smaller than the banner
		// height makes fCalc negative and moves the result the other way.
		float fBottom = C_AdsDataBanner.iMarginBottom;
		float fTop = C_AdsDataBanner.iMarginTop;
		float fMinus = 0;			//バナー画像分を引いた余白
		float fCalc = 0;			//マイナス調整分を出す用
		if (AdsManager.instance.C_AdsDeviceInfo.fRatioCalc != 1) {	//1280x720以上（基準サイズ）
			if (0 < fBottom) {	//余白が無い場合は処理不要
				fMinus = C_AdsDataBanner.iPinchNum * 50;		//バナー画像分の高さ
				fCalc = fBottom - fMinus;								//ここでの計算は
				fBottom+= fCalc * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc - fCalc;	//表示余白分を基準高さ比でマイナス引く
			}
			if (0 < fTop) {	//余白が無い場合は処理不要
				fMinus = C_AdsDataBanner.iPinchNum * 50;		//バナー画像分の高さ
				fCalc = fTop - fMinus;								//ここでの計算は
				fTop+= fCalc * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc - fCalc;		//表示余白分を基準高さ比でマイナス引く
			}
		}
		// Only the margin on the edge the banner is anchored to is applied; the opposite edge and
		// both horizontal margins are set to 0.
		if (0 < fBottom && C_AdsDataBanner.E_AdsPosH == enumAdsPosH.BOTTOM) {			//下の余白（スマホ対応）
			C_AdsDataBanner.gcNend.margin.bottom = fBottom;
		} else {
			C_AdsDataBanner.gcNend.margin.bottom = 0;
		}
		if (0 < fTop && C_AdsDataBanner.E_AdsPosH == enumAdsPosH.TOP) {			//上の余白（スマホ対応）
			C_AdsDataBanner.gcNend.margin.top = fTop;
		} else {
			C_AdsDataBanner.gcNend.margin.top = 0;
		}
		C_AdsDataBanner.gcNend.margin.left = 0;
		C_AdsDataBanner.gcNend.margin.right = 0;
		
		//ここcloneしないと/
		goTmp = Instantiate(C_AdsDataBanner.goNend);
		// The clone is made after the settings above are written to the source component, and the
		// data object is then pointed at the clone, so later Show and Hide calls act on the copy.
		C_AdsDataBanner.gcNend = goTmp.GetComponent<NendAdBanner>();
		C_AdsDataBanner.goNend = goTmp;
		goTmp = null;

		// Prepared means Show and Hide may be called on it; bUseNend additionally needs a positive
		// rate.
		C_AdsDataBanner.bPreparaNend = true;
		if (0 < C_AdsDataBanner.iRateNend) {
			C_AdsDataBanner.bUseNend = true;
		}
	}
	//===========================================================================
	private void ZucksPrepara() {
		//Zucks_Banner.cs 
		C_AdsDataBanner.gcZucks = C_AdsDataBanner.goZucks.GetComponent<ZucksAdStartShowRelativeBanner>();
		if (C_AdsDataBanner.gcZucks == null) {
			C_AdsDataBanner.bPreparaZucks = false;
			C_AdsDataBanner.iRateZucks = 0;
			C_AdsDataBanner.bUseZucks = false;
			return;
		}
		// Zucks is set up like Nend: the height is chosen by banner type with a fixed width of
		// 320, the first position follows the chosen edge with RIGHT as the second, and the same
		// margin scaling applies.
		C_AdsDataBanner.gcZucks.MediaId = C_AdsDataBanner.ZucksMediaID;
		if (C_AdsDataBanner.E_BannerType == enumBannerType.Rectangle) {		//広告サイズ指定
			C_AdsDataBanner.gcZucks.Width = 320F;
			C_AdsDataBanner.gcZucks.Height = 250F;
		} else if (C_AdsDataBanner.E_BannerType == enumBannerType.BannerW) {
			C_AdsDataBanner.gcZucks.Width = 320F;
			C_AdsDataBanner.gcZucks.Height = 100F;
		} else {
			C_AdsDataBanner.gcZucks.Width = 320F;
			C_AdsDataBanner.gcZucks.Height = 50F;
		}
		C_AdsDataBanner.gcZucks.Position = new BannerPosition[2];
		if (C_AdsDataBanner.E_AdsPosH == enumAdsPosH.BOTTOM) {				//表示位置
			C_AdsDataBanner.gcZucks.Position[0] = BannerPosition.BOTTOM;
		} else {
			C_AdsDataBanner.gcZucks.Position[0] = BannerPosition.TOP;
		}
		C_AdsDataBanner.gcZucks.Position[1] = BannerPosition.RIGHT;

		float fBottom = C_AdsDataBanner.iMarginBottom;
		float fTop = C_AdsDataBanner.iMarginTop;
		float fMinus = 0;			//バナー画像分を引いた余白
		float fCalc = 0;			//マイナス調整分を出す用
		if (AdsManager.instance.C_AdsDeviceInfo.fRatioCalc != 1) {	//1280x720以上（基準サイズ）
			if (0 < fBottom) {	//余白が無い場合は処理不要
				fMinus = C_AdsDataBanner.iPinchNum * 50;		//バナー画像分の高さ
				fCalc = fBottom - fMinus;								//ここでの計算は
				fBottom+= fCalc * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc - fCalc;	//表示余白分を基準高さ比でマイナス引く
			}
			if (0 < fTop) {	//余白が無い場合は処理不要
				fMinus = C_AdsDataBanner.iPinchNum * 50;		//バナー画像分の高さ
				fCalc = fTop - fMinus;								//ここでの計算は
				fTop+= fCalc * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc - fCalc;		//表示余白分を基準高さ比でマイナス引く
			}
		}
		if (0 < fBottom && C_AdsDataBanner.E_AdsPosH == enumAdsPosH.BOTTOM) {			//下の余白（スマホ対応）
			C_AdsDataBanner.gcZucks.margin.bottom = fBottom;
		} else {
			C_AdsDataBanner.gcZucks.margin.bottom = 0;
		}
		if (0 < fTop && C_AdsDataBanner.E_AdsPosH == enumAdsPosH.TOP) {			//上の余白（スマホ対応）
			C_AdsDataBanner.gcZucks.margin.top = fTop;
		} else {
			C_AdsDataBanner.gcZucks.margin.top = 0;
		}
		C_AdsDataBanner.gcZucks.margin.left = 0;
		C_AdsDataBanner.gcZucks.margin.right = 0;
		
		//ここcloneしないと/
		goTmp = Instantiate(C_AdsDataBanner.goZucks);
		C_AdsDataBanner.gcZucks = goTmp.GetComponent<ZucksAdStartShowRelativeBanner>();
		C_AdsDataBanner.goZucks = goTmp;
		goTmp = null;

		C_AdsDataBanner.bPreparaZucks = true;
		if (0 < C_AdsDataBanner.iRateZucks) {
			C_AdsDataBanner.bUseZucks = true;
		}
	}
	//===========================================================================
	private void AdfuriPrepara() {
		//friend_utility.cs
		C_AdsDataBanner.auAdfuri = C_AdsDataBanner.goAdfuri.GetComponent<AdfurikunUtility>();
		if (C_AdsDataBanner.auAdfuri == null) {
			C_AdsDataBanner.bPreparaAdfuri = false;
			C_AdsDataBanner.iRateAdfuri = 0;
			C_AdsDataBanner.bUseAdfuri = false;
			return;
		}
		// Both platform IDs are handed over and the banner is started at once. No clone is made,
		// so Adfuri works on the component of the configured object itself.
		C_AdsDataBanner.auAdfuri.setBannerID(C_AdsDataBanner.AdfuriAppID_Android, C_AdsDataBanner.AdfuriAppID_iOS);//アプリID設定
		C_AdsDataBanner.auAdfuri.StartAdfuri("banner");		//アフクン開始

		C_AdsDataBanner.bPreparaAdfuri = true;
		if (0 < C_AdsDataBanner.iRateAdfuri) {
			C_AdsDataBanner.bUseAdfuri = true;
		}
	}
	//===========================================================================
	public void setDispersion() {
		// Clears any pending call first, so a direct call while a rotation is scheduled leaves
		// only the one scheduled at the end.
		CancelInvoke("setDispersion");

		// Draws without replacement from a bag of size iRandomMaxNum. iCalc is how many draws
		// remain in the round, and when it reaches 0 the counts reset and a new round starts.
		int iRandomMaxNum = C_AdsDataBanner.iRateNend + C_AdsDataBanner.iRateZucks + C_AdsDataBanner.iRateAdfuri;
		int iCalc = iRandomMaxNum - (C_AdsDataBanner.iDispNumNend + C_AdsDataBanner.iDispNumZucks + C_AdsDataBanner.iDispNumAdfuri);
		if (iCalc <= 0) {
			C_AdsDataBanner.iDispNumNend = 0;
			C_AdsDataBanner.iDispNumZucks = 0;
			C_AdsDataBanner.iDispNumAdfuri = 0;
			iCalc = iRandomMaxNum;
		}

		C_AdsDataBanner.strPrevAdn = C_AdsDataBanner.strNowAdn;
		if (!bFirstDisp && C_AdsDataBanner.bUseNend) {
			bFirstDisp = true;
			C_AdsDataBanner.strNowAdn = "Nend";
			C_AdsDataBanner.iDispNumNend++;
		} else {
			// Random.Range with int arguments excludes the maximum, so the draw is 1..iCalc. Each
			// band is a rate minus what that network has already shown, in the order Nend, Adfuri,
			// Zucks. For rates 3, 1, 2 with Nend shown once, iCalc is 5: 1–2 picks Nend, 3 picks
			// Adfuri and 4–5 picks Zucks.
			int iRandomNum = Random.Range(1, iCalc + 1);
			if (iRandomNum <= C_AdsDataBanner.iRateNend - C_AdsDataBanner.iDispNumNend && C_AdsDataBanner.bUseNend) {
				C_AdsDataBanner.strNowAdn = "Nend";
				C_AdsDataBanner.iDispNumNend++;
			} else if (iRandomNum <= (C_AdsDataBanner.iRateNend + C_AdsDataBanner.iRateAdfuri) - (C_AdsDataBanner.iDispNumNend + C_AdsDataBanner.iDispNumAdfuri)) {
				C_AdsDataBanner.strNowAdn = "Adfuri";
				C_AdsDataBanner.iDispNumAdfuri++;
			} else if (iRandomNum <= iCalc && C_AdsDataBanner.bUseZucks) {
				C_AdsDataBanner.strNowAdn = "Zucks";
				C_AdsDataBanner.iDispNumZucks++;
			} else {
				// If no band matched, the first usable network in the order Nend, Adfuri, Zucks is
				// chosen and the round's counts are restarted.
				if (C_AdsDataBanner.bUseNend) {
					C_AdsDataBanner.strNowAdn = "Nend";
				} else if (C_AdsDataBanner.bUseAdfuri) {
					C_AdsDataBanner.strNowAdn = "Adfuri";
				} else if (C_AdsDataBanner.bUseZucks) {
					C_AdsDataBanner.strNowAdn = "Zucks";
				}
				C_AdsDataBanner.iDispNumNend = 0;
				C_AdsDataBanner.iDispNumZucks = 0;
				C_AdsDataBanner.iDispNumAdfuri = 0;
			}
		}
		// Shows the choice, then schedules the next rotation after fSwitchTime seconds.
		setShowExec();
		Invoke("setDispersion", C_AdsDataBanner.fSwitchTime);
	}
	//===========================================================================
	private void setShowExec() {
		// Nothing changes when the same network is drawn again. On a switch, every usable network
		// is hidden before the new one is shown; with no previous network, as on the first run or
		// after setHide, the hide pass is skipped.
		if (C_AdsDataBanner.strNowAdn != C_AdsDataBanner.strPrevAdn) {
			if (C_AdsDataBanner.strPrevAdn != null) {
				if (C_AdsDataBanner.bUseNend) {
					setShow("Nend", false);
				}
				if (C_AdsDataBanner.bUseZucks) {
					setShow("Zucks", false);
				}
				if (C_AdsDataBanner.bUseAdfuri) {
					setShow("Adfuri", false);
				}
			}
			setShow(C_AdsDataBanner.strNowAdn, true);
		}
	}
	//===========================================================================
	public void setShow(string strAdn, bool bShow) {
		// A null or unknown name falls to default, where hiding delegates to setHide and showing
		// picks the first prepared network.
		switch (strAdn) {
		case "Nend":
			if (C_AdsDataBanner.bPreparaNend) {
				if (bShow) {
					C_AdsDataBanner.gcNend.Show();
				} else {
					C_AdsDataBanner.gcNend.Hide();
				}
			}
			break;
		case "Zucks":
			if (C_AdsDataBanner.bPreparaZucks) {
				if (bShow) {
					C_AdsDataBanner.gcZucks.ShowRelative();
				} else {
					C_AdsDataBanner.gcZucks.Hide();
				}
			}
			break;
		case "Adfuri":
			if (C_AdsDataBanner.bPreparaAdfuri) {
				if (C_AdsDataBanner.E_BannerType == enumBannerType.Rectangle) {
					//スクエア(320px×250px)はアフくんは対応していない為ネンドの表示にする
					setShow("Nend", bShow);
					return;
				} else {
					if (bShow) {
						C_AdsDataBanner.auAdfuri.showBannerAd();
					} else {
						C_AdsDataBanner.auAdfuri.hideBannerAd();
					}
				}
			}
			break;
		default:
			if (!bShow) {
				// setHide also cancels the rotation timer, so this path ends rotation.
				setHide();
			} else if (C_AdsDataBanner.bPreparaNend) {
				C_AdsDataBanner.gcNend.Show();
			} else if (C_AdsDataBanner.bPreparaZucks) {
				C_AdsDataBanner.gcZucks.ShowRelative();
			} else if (C_AdsDataBanner.bPreparaAdfuri) {
				C_AdsDataBanner.auAdfuri.showBannerAd();
			}
			break;
		}
	}
	//===========================================================================
	public void setHide() {
		// Stops rotation first, so a pending setDispersion cannot re-show a banner after this.
		CancelInvoke("setDispersion");
        
        if (C_AdsDataBanner.bPreparaNend) {
			setShow("Nend", false);
		}
		if (C_AdsDataBanner.bPreparaZucks) {
			setShow("Zucks", false);
		}
		if (C_AdsDataBanner.bPreparaAdfuri) {
			setShow("Adfuri", false);
		}

        // Clearing both names makes the next setShowExec treat its choice as a first show, which
        // skips the hide pass.
        C_AdsDataBanner.strNowAdn = null;
		C_AdsDataBanner.strPrevAdn = null;
	}
	//===========================================================================
}
