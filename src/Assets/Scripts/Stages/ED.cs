/*
 * ED1 and ED2 are two ending stages built on StgBase; they differ mainly in audio, the talk
 * numbers that trigger events and the end title graphic. StartStg registers sounds, loads the
 * ending CSV, sets background 12 and starts scFirstAction, which fades in and opens talk 1 after 6
 * seconds. When a talk ends, setEndTalkOption checks its number, and a stage-specific number locks
 * the footer menu and runs scEndTitle. The end title becomes tappable after a delay, and that tap
 * reaches setBgCollider as "EndTitle" and starts scEndRoll, which hides ads, plays the end roll
 * and then starts scFadeIn with "Title".
 */
using UnityEngine;
using System.Collections;

/********************
 * ED1
 ********************/
public class ED1 : StgBase {

	protected override void AwakeStg () {
	}
	
	protected override void StartStg () {
		AppManager.instance.bEndingFlg = false;
		
		AudioManager.instance._SetData("stage_BGM_dead"	, enumSoundType.BGM , false , 1f , true);
		AudioManager.instance._SetData("taku_knife"		, enumSoundType.SE  , false , 1f , false);
		AudioManager.instance._SetData("voice_ghost"	, enumSoundType.SE  , false , 1f , false);
		AudioManager.instance._SetData("phone_call"		, enumSoundType.SE  , false , 1f , false);
		AudioManager.instance._SetData("nigasanai"		, enumSoundType.SE  , false , 1f , false);
		AudioManager.instance._SetData("normalend"		, enumSoundType.BGM , false , 1f , true);
		AudioManager.instance._SetData("endroll"		, enumSoundType.BGM , false , 1f , true);

		AudioManager.instance._Play("stage_BGM_dead");
		strBeforBGMName = "stage_BGM_dead";

		setEDCsvData ();

		GC_GameManager.goBlackScreen.SetActive(false);
		iNowBg = 12;
		setObjBaseBg12 ();
		setObjOpteBg12 ();
		GC_GameManager.goHeader.SetActive(false);
		setFooterBtnParamOpt ();

		StartCoroutine ("scFirstAction");
	}
	
	IEnumerator scFirstAction () {
		GC_GameManager.goFadeIn.GetComponent<TweenAlpha>().enabled = true;
		// The 6 s wait lets the fade-in tween run before the first talk appears.
		yield return new WaitForSeconds (6.0f);
		ctrlTalk (1 , true , true);
	}


	protected override void closePopUpOpt () {
		ctrlTalk (1 , true , true);
	}

	protected override void setEndTalkOption (string[] strArrArg) {
		
		// Runs for every ended talk. strArrArg[0] holds that talk's number as text and selects the
		// extra event below.
		StartCoroutine ("scAutoFadeMoveTalk" , strArrArg);

		switch (strArrArg[0]) {
		case "20":
			bEndFooterMenuLock = true;
			StartCoroutine ("scTikaTikaAnten");
			break;
			
		case "37":
			bEndFooterMenuLock = true;
			StartCoroutine ("scEndTitle");
			break;
		}
		
		// Any still image left from the finished talk is destroyed and the field cleared, so later
		// null checks such as in scStartCharaEffect skip it.
		if (goStill != null) {
			Destroy (goStill);
			goStill = null;
		}

		if (GC_GameManager.goFullBody.activeSelf) {
			GC_GameManager.goFullBody.SetActive(false);
		}
	}
	
	IEnumerator scEndTitle () {
		setBottomObj ("Fade/FadeOut" , ref goFadeInOut);
		// A high NGUI depth keeps this fade drawn above the other sprites while the end title is
		// built.
		goFadeInOut.GetComponent<UISprite> ().depth = 2000;

		yield return new WaitForSeconds (4.0f);
		
		setBottomObj ("Common/EndTitle" , ref goTmp);
		yield return new WaitForSeconds (4.0f);
		// The collider is enabled only 8 s after the sequence starts, so the title cannot be
		// tapped while it appears; the tap arrives in setBgCollider.
		goTmp.GetComponent<BoxCollider> ().enabled = true;
	}
	
	IEnumerator scTikaTikaAnten () {
		setBottomObj ("Fade/RedFlashTwo");
		yield return new WaitForSeconds (1.0f);
		
		setBottomObj ("Fade/FadeInOut2" , ref goFadeInOut2);
		
		yield return new WaitForSeconds (2.0f);
		
		// The swap from haikei4 to haikei3 happens 3 s in, after the FadeInOut2 overlay is placed,
		// and talk 21 follows 2 s later.
		goBg.transform.FindChild ("haikei4").gameObject.SetActive (false);
		goBg.transform.FindChild ("haikei3").gameObject.SetActive (true);

		yield return new WaitForSeconds (2.0f);
		
		ctrlTalk (21 , true , true);
		
	}
	
	protected override IEnumerator scShowTitle (float fInterval , string strStgTitleNum) {
		setBottomObj ("Fade/FadeOut" , ref goFadeInOut);

		AudioManager.instance._StopEffect ("prologue_BGM" , 1f);
		
		yield return new WaitForSeconds (2.0f);
		
		AudioManager.instance._Play("stage_title");
		
		GC_GameManager.goStgTitle.SetActive (true);
		// strStgTitleNum is appended to the sprite name, so "2" selects stagetitle2.
		GC_GameManager.goStgTitle.GetComponent<UISprite> ().spriteName = "stagetitle" + strStgTitleNum;
		
		yield return new WaitForSeconds (fInterval);
		
		GC_GameManager.goStgTitle.SetActive (false);
		GC_GameManager.goAllNotActive.SetActive(false);
		GC_GameManager.goHeader.SetActive(true);
		
		iNowBg = 2;
		setObjBg ();
		
		goBg.transform.FindChild ("haikei2").gameObject.SetActive (true);

		goFadeInOut.GetComponent<TweenAlpha> ().PlayReverse ();
		
		yield return new WaitForSeconds (2.0f);
		
		AudioManager.instance._Play("stage_BGM");
		
		ctrlTalk (43 , true , true);
	}
	

	protected override void setNextTalkOpt (string[] iTalkNo) {

		// No case is listed, so every talk number reaches default and nothing extra happens.
		switch (iTalkNo[0]) {
		
			default:
			break;
		}
	}	


	IEnumerator scStartCharaEffect () {
		
		yield return new WaitForSeconds (1.0f);
		
		if (goStill != null) {

			twaTmp = goStill.transform.FindChild ("op2").GetComponent<TweenAlpha> ();
			twaTmp.from = 1f;
			twaTmp.to = 0f;
			twaTmp.duration = 12f;
			// ResetToBeginning before enabling makes the op2 child start fully opaque and fade to
			// 0 over 12 s, starting 1 s after the call. Nothing happens if no still is shown.
			twaTmp.ResetToBeginning ();
			twaTmp.enabled = true;

		}
	}

	protected override void setBgCollider (string[] strArrArgs) {

		switch (strArrArgs[0]) {
		case "EndTitle":
			AudioManager.instance._Play("button");
			StartCoroutine ("scEndRoll");
			break;
		}
	}

	IEnumerator scEndRoll () {
		GC_GameManager.goAllNotActive.SetActive (true);
		GC_GameManager.goNativeAd.SetActive(false);
		// The banner and native ad are hidden, and goAllNotActive is turned on, before the end
		// roll starts.
		AdsManager.instance.ctrlShowBanner ((int)AdsManager.enumBanner.BANNER_COLOR, false);
		yield return new WaitForSeconds (0.5f);

		// All sounds are stopped first so the end roll music plays alone.
		AudioManager.instance._ALLSoundStop ();
		AudioManager.instance._Play ("endroll");
		
		goTmp.GetComponent<TweenAlpha> ().PlayReverse ();
		
		yield return new WaitForSeconds (3.5f);
		
		setBottomObj ("Common/Ending");

		// Together with the 0.5 s and 3.5 s waits above, scFadeIn starts 56 s after the tap.
		yield return new WaitForSeconds (52.0f);

		StartCoroutine("scFadeIn" , "Title");
	}
	
	protected override void setItemTalkCommon (string strItemName) {

		// Item names map to talks 52 to 55; any other name does nothing.
		switch (strItemName) {
		case "item1":
			ctrlTalk (52 , false , true);
			break;

		case "item2":
			ctrlTalk (53 , false , true);
			break;

		case "item3":
			ctrlTalk (54 , false , true);
			break;
		case "item4":
			ctrlTalk (55 , false , true);
			break;
		}
	}

	IEnumerator scTimeLagTalk () {
		GC_GameManager.goAllNotActive.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		// goAllNotActive stays active during the 1 s gap before talk 56.
		ctrlTalk (56 , true , true);
	}
}


/********************
 * ED2
 ********************/
public class ED2 : StgBase {

	/// <summary>
	/// Holds the spawned Ending object so its TrueEndBack child can be switched on.
	/// </summary>
	private GameObject goEnding;

	protected override void AwakeStg () {
	}
	
	protected override void StartStg () {
		AppManager.instance.bEndingFlg = false;
		
		AudioManager.instance._SetData("stage_BGM" 	, enumSoundType.BGM , false , 1f , true);
		AudioManager.instance._SetData("festival"	, enumSoundType.SE  , false , 1f , false);
		AudioManager.instance._SetData("trueend"	, enumSoundType.BGM , false , 1f , true);
		AudioManager.instance._SetData("endroll"	, enumSoundType.BGM , false , 1f , true);

		AudioManager.instance._Play("stage_BGM");
		strBeforBGMName = "stage_BGM";


		
		setEDCsvData ();
		
		GC_GameManager.goBlackScreen.SetActive(false);
		iNowBg = 12;
		setObjBaseBg12 ();
		setObjOpteBg12 ();
		GC_GameManager.goHeader.SetActive(false);
		setFooterBtnParamOpt ();
		
		StartCoroutine ("scFirstAction");
	}
	
	IEnumerator scFirstAction () {
		GC_GameManager.goFadeIn.GetComponent<TweenAlpha>().enabled = true;
		yield return new WaitForSeconds (6.0f);
		ctrlTalk (1 , true , true);
	}
	
	
	protected override void closePopUpOpt () {
		ctrlTalk (1 , true , true);
	}
	
	protected override void setEndTalkOption (string[] strArrArg) {
		
		StartCoroutine ("scAutoFadeMoveTalk" , strArrArg);
		
		switch (strArrArg[0]) {

		// Only talk 42 has an extra event in this stage.
		case "42":
			bEndFooterMenuLock = true;
			StartCoroutine ("scEndTitle");
			break;
		}
		
		if (goStill != null) {
			Destroy (goStill);
			goStill = null;
		}

		if (GC_GameManager.goFullBody.activeSelf) {
			GC_GameManager.goFullBody.SetActive(false);
		}
	}
	
	IEnumerator scEndTitle () {
		setBottomObj ("Fade/FadeOut" , ref goFadeInOut);
		goFadeInOut.GetComponent<UISprite> ().depth = 2000;
		
		yield return new WaitForSeconds (4.0f);
		
		// Uses the EndTitleTrue graphic instead of ED1's EndTitle; the tap handling is the same.
		setBottomObj ("Common/EndTitleTrue" , ref goTmp);
		yield return new WaitForSeconds (4.0f);
		goTmp.GetComponent<BoxCollider> ().enabled = true;
	}


	protected override void setBgCollider (string[] strArrArgs) {
		
		switch (strArrArgs[0]) {
		case "EndTitle":
			AudioManager.instance._Play("button");
			StartCoroutine ("scEndRoll");
			break;
		}
	}


	IEnumerator scEndRoll () {
		AdsManager.instance.ctrlShowBanner ((int)AdsManager.enumBanner.BANNER_COLOR, false);
		GC_GameManager.goNativeAd.SetActive(false);
		GC_GameManager.goAllNotActive.SetActive (true);
		yield return new WaitForSeconds (0.5f);

		AudioManager.instance._ALLSoundStop ();
		AudioManager.instance._Play ("endroll");
		
		goTmp.GetComponent<TweenAlpha> ().PlayReverse ();
		
		yield return new WaitForSeconds (3.5f);
		
		setBottomObj ("Common/Ending" , ref goEnding);

		goEnding.transform.FindChild ("TrueEndBack").gameObject.SetActive (true);

		yield return new WaitForSeconds (1.0f);

		// The fade object made in scEndTitle is destroyed 1 s after Ending is placed.
		Destroy (goFadeInOut);
		goFadeInOut = null;

		// The waits of 0.5, 3.5, 1 and 51 s keep the total at 56 s, as in ED1.
		yield return new WaitForSeconds (51.0f);

		StartCoroutine("scFadeIn" , "Title");
	}

	IEnumerator scTimeLagTalk () {
		GC_GameManager.goAllNotActive.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		ctrlTalk (56 , true , true);
	}
}
