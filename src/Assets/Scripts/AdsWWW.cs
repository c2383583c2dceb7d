/*
 * Loads the ad-network settings JSON, choosing between a copy cached in
 * Application.temporaryCachePath and a fresh download by comparing a remote version number with
 * one stored in PlayerPrefs. WWWConnectStart starts scWWWConnectStart, which waits on each request
 * through ResponceCheckForTimeOutWWW. It then parses the JSON array into WWWAdsData records and
 * writes their rates, switch times, frequency and interval into the banner and interstitial
 * settings held by AdsManager. Each exit path shown ends by calling AdsManager.instance.AdAwake,
 * so ads start whether or not the settings loaded.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// JSONデータList化
/// </summary>
public class WWWAdsData
{
	/// <summary>
	/// 広告種別
	/// </summary>
	public string				adType;
	/// <summary>
	/// Num
	/// </summary>
	public int				number;
	/// <summary>
	/// 全フレームを全ての添付画像の回転の合計かかる時間
	/// </summary>
	public double				switchTime;
	/// <summary>
	/// 比重
	/// </summary>
	public int			rateNend;
	/// <summary>
	/// 比重
	/// </summary>
	public int			rateZucks;
	/// <summary>
	/// 比重
	/// </summary>
	public int			rateAdfuri;
	/// <summary>
	/// 比重
	/// </summary>
	public int			rateUnity;
	/// <summary>
	/// 比重
	/// </summary>
	public int			rateIm;
	/// <summary>
	/// 比重
	/// </summary>
	public int			rateAP;
	/// <summary>
	/// 表示頻度数
	/// </summary>
	public int				frequency;
	/// <summary>
	/// 広告の出力間隔
	/// </summary>
	public double			interval;
	/// <summary>
	/// どっちのアドネットワーク走らせるか
	/// </summary>
	public string				wallAdn;
}

/// <summary>
/// WWWを制御するクラス
/// </summary>
public class AdsWWW : MonoBehaviour
{
	/// <summary>
	/// デバッグログを表示するか
	/// </summary>
	public bool bDebugLog;

	#region [WWWコネクト待機]
	/// <summary>
	/// WWWコネクト待機
	/// </summary>
	IEnumerator ResponceCheckForTimeOutWWW(WWW www, float fTimeOut)
	{
		// Waits until the request finishes or fTimeOut seconds have passed. A timed-out request is
		// not cancelled, so callers check isDone afterwards to tell the two cases apart.
		float fRequestTime = Time.time;
		while (!www.isDone)
		{
			if (Time.time - fRequestTime < fTimeOut)
			{
				yield return null;
			}
			else
			{
				break;
			}
		}

		yield return null;
	}
	#endregion
	
	#region [WWWコネクト開始]
	/// <summary>
	/// WWWコネクト開始
	/// </summary>
	public void WWWConnectStart()
	{
		// With debug logging on, the stored versions are cleared so the check below sees 0, and
		// any positive remote version forces a download.
		if (bDebugLog)
		{
			Debug.Log("WWWConnectStart");

			//アプリで保存しているwwwJSONのバージョンを削除
			PlayerPrefs.DeleteKey("AdsVer_AndroidDev");
			PlayerPrefs.DeleteKey("AdsVer_iOSDev");
			PlayerPrefs.DeleteKey("AdsVer_AndroidPub");
			PlayerPrefs.DeleteKey("AdsVer_iOSPub");
		}
		StartCoroutine("scWWWConnectStart");
	}
	#endregion

	#region [WWW開始コルーチン処理]
	/// <summary>
	/// WWW開始コルーチン処理
	/// </summary>
	IEnumerator scWWWConnectStart()
	{
		string					strAdsParse				=	null;
		List<WWWAdsData>	adsList			=	new List<WWWAdsData>();

		#region [Verチェック]
		if (bDebugLog)
		{
			Debug.Log("Ver ConnectURL => " + AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Ver);
		}

		WWW						wwwVer					=	new WWW(AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Ver);

		int						iFileVer			=	0;

		// bModeDev selects which stored version key is compared; the same key is updated after a
		// successful download.
		if(AdsManager.instance.C_AdsWWWInfo.bModeDev == true)
		{
			iFileVer	=	PlayerPrefs.GetInt("AdsVer_AndroidDev",0);
		}
		else
		{
			iFileVer	=	PlayerPrefs.GetInt("AdsVer_AndroidPub",0);
		}

		if (bDebugLog)
		{
			Debug.Log("iFileVer => " + iFileVer);
		}

		bool					bChkLocal			=	false;
		bool					bFileLoad			=	false;

		yield return 	StartCoroutine(ResponceCheckForTimeOutWWW(wwwVer, AdsManager.instance.C_AdsWWWInfo.fTimeOut));

		if (wwwVer.error != null || !wwwVer.isDone)
		{
			if (bDebugLog)
			{
				Debug.Log("Ver Connect Failded");
			}

			// With no stored version there is no cached file to fall back on, so AdAwake runs with
			// whatever settings AdsManager already has.
			if (iFileVer == 0)
			{
				AdsManager.instance.AdAwake ();
				yield break;
			}
			else
			{
				bChkLocal					=	true;
			}
		}
		else
		{
			if (bDebugLog)
			{
				Debug.Log("Ver Connect Success");
			}

			// The version response must parse as an integer. With remote 3 and stored 3 the cache
			// is used; with remote 4 the settings are downloaded again.
			if (int.Parse(wwwVer.text) <= iFileVer)
			{
				if (bDebugLog)
				{
					Debug.Log("Local Success Start");
				}

				bChkLocal					=	true;
			}
		}
		#endregion
				
		WWW							www	;

		#region [ローカルデータ]
		#region [ローカルデータチェック]
		if (bChkLocal)
		{
			//ローカル - Path => Application.temporaryCachePath 
			if (bDebugLog)
			{
				Debug.Log("Local FilePath => file://" +  Application.temporaryCachePath + "/" + AdsManager.instance.C_AdsWWWInfo.Setting);
			}

			www							=	new WWW("file://" +  Application.temporaryCachePath + "/" + AdsManager.instance.C_AdsWWWInfo.Setting);

			yield return StartCoroutine(ResponceCheckForTimeOutWWW(www, AdsManager.instance.C_AdsWWWInfo.fTimeOut));

			if (www.error != null || !www.isDone)
			{
				if (bDebugLog)
				{
					Debug.Log("Local Connect Failed");
				}

				// A failed or timed-out local read falls through to the remote download below.
				bFileLoad				=	false;
			}
			else
			{
				if (bDebugLog)
				{
					Debug.Log("Local Connect Success");
				}

				bFileLoad				=	true;
				strAdsParse			=	www.text;

				if (bDebugLog)
				{
					Debug.Log(strAdsParse);
				}
			}
		}
		#endregion
		#endregion
				
		#region [リモートデータ]
		if (bFileLoad == false)
		{
			#region [リモートデータチェック]
			if (bDebugLog)
			{
				Debug.Log("Json ConnectURL => " + AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Setting);
			}

			www						=	new WWW(AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Setting);

			yield return StartCoroutine(ResponceCheckForTimeOutWWW(www, AdsManager.instance.C_AdsWWWInfo.fTimeOut));

			if (www.error != null || !www.isDone)
			{
				if (bDebugLog)
				{
					Debug.Log("Json Connect Failed");
				}

				AdsManager.instance.AdAwake ();
				yield break;
			}
			else
			{
				if (bDebugLog)
				{
					Debug.Log("Json Connect Success");
				}

				//ローカルSave - Path => Application.temporaryCachePath
				File.WriteAllBytes(Application.temporaryCachePath + "/" + Path.GetFileName(www.url), www.bytes);

				#region [Set]
				// The downloaded bytes were just saved in the cache under the last path segment of
				// the URL.
				strAdsParse			=	www.text;
				if (bDebugLog)
				{
					Debug.Log(strAdsParse);
				}

				// The new version is stored only after the download succeeds, so a failed download
				// never marks the cache as current.
				if (AdsManager.instance.C_AdsWWWInfo.bModeDev == true)
				{
					PlayerPrefs.SetInt("AdsVer_AndroidDev", int.Parse(wwwVer.text));
				}
				else
				{
					PlayerPrefs.SetInt("AdsVer_AndroidPub", int.Parse(wwwVer.text));
				}
				PlayerPrefs.Save();
				#endregion
			}
			#endregion
		}
		#endregion

		#region [Listにデータを格納する]
		// The JSON must be a top-level array of objects whose keys match the WWWAdsData field
		// names.
		var							json_data				=	JsonMapper.ToObject<WWWAdsData[]>(strAdsParse);  //arrayの場合

		adsList.AddRange(json_data);

		int							iNum					=	0;

		for (int i=0 ; i < adsList.Count ; i++)
		{
			WWWAdsData			C_adsData				=	adsList[i];

			switch (C_adsData.adType)
			{
			case "banner" :
				iNum				=	C_adsData.number;

				// number is 1-based: number 2 writes CArr_AdsBanner[1], and entries above
				// iBannerNumInspector are skipped.
				if (iNum <= AdsManager.instance.iBannerNumInspector)
				{
					Debug.Log("C_adsData.iRateNend:: " + C_adsData.rateNend); 
					Debug.Log("C_adsData.iRateZucks:: " + C_adsData.rateZucks); 
					Debug.Log("C_adsData.rateAdfuri:: " + C_adsData.rateAdfuri);

				AdsManager.instance.CArr_AdsBanner[iNum - 1].gcAdsBanner.C_AdsDataBanner.fSwitchTime=	(float)C_adsData.switchTime;
				AdsManager.instance.CArr_AdsBanner[iNum - 1].gcAdsBanner.C_AdsDataBanner.iRateNend=	C_adsData.rateNend;
				AdsManager.instance.CArr_AdsBanner[iNum - 1].gcAdsBanner.C_AdsDataBanner.iRateZucks=	C_adsData.rateZucks;
				AdsManager.instance.CArr_AdsBanner[iNum - 1].gcAdsBanner.C_AdsDataBanner.iRateAdfuri=	C_adsData.rateAdfuri;
				}
				break;
			
			// There is one interstitial setting, so a later inters entry overwrites an earlier
			// one. adType values other than banner and inters are ignored.
			case "inters" :
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iFrequency=	C_adsData.frequency;
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.fInterval=	(float)C_adsData.interval;
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iRateNend=	C_adsData.rateNend;
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iRateZucks=	C_adsData.rateZucks;
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iRateIm=	C_adsData.rateIm;
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iRateAdfuri=	C_adsData.rateAdfuri;

				break;
			}
		}
		#endregion

		AdsManager.instance.AdAwake ();
	}
	#endregion
}
