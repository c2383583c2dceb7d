/*
 * Runs a short profile talk on background 2, using the profile CSV data, and passes "Gallery" to
 * scFadeIn when talk 20 ends. StartStg prepares audio, background and header, then starts
 * scFirstAction, which waits out the 6-second fade-in before talk 1. Each talk end goes through
 * setEndTalkOption, which also clears any still image and the full-body sprite. An EndTitle tap
 * starts scEndRoll, which runs for 76 seconds and ends by fading to Title.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLib;
using static MyLib.MyDT;

public class Profile1 : StgBase {

	GameObject goEnding;

	protected override void AwakeStg() {
	}

	protected override void StartStg() {
		AppManager.instance.bProfileFlg = false;
		// The BGM is registered but not played here, and strBeforBGMName is set to "no" rather
		// than to a track name.
		AudioManager.instance._SetData( "laterdate_bgm", enumSoundType.BGM , false , 1f , true );
		strBeforBGMName = "no";
		setProfileCsvData();
		GC_GameManager.goBlackScreen.SetActive( false );
		iNowBg = 2;
		setObjBaseBg2();
		setObjOpteBg2();
		GC_GameManager.goHeader.SetActive( false );
		StartCoroutine( "scFirstAction" );
	}

	private IEnumerator scFirstAction() {
		GC_GameManager.goFadeIn.GetComponent<TweenAlpha>().enabled = true;
		yield return new WaitForSeconds( 6f );
		ctrlTalk( 1 , true , true );
	}

	protected override void closePopUpOpt() {
		ctrlTalk( 1 , true , true );
	}

	protected override void setEndTalkOption( string[] strArrArg ) {
		// Started by name, which lets the talk's argument array pass as the single argument.
		StartCoroutine( "scAutoFadeMoveTalk" , strArrArg );
		switch ( strArrArg[0] ) {
			case "20" :
				StartCoroutine( "scFadeIn" , "Gallery" );
				break;
		}
		// This cleanup runs after every talk end, so a still or full-body image shown for a talk
		// is gone once that talk ends.
		if ( goStill != null ) {
			Destroy( goStill );
			goStill = null;
		}
		if ( GC_GameManager.goFullBody.activeSelf == true ) {
			GC_GameManager.goFullBody.SetActive( false );
		}
	}

	private IEnumerator scEndTitle() {
		setBottomObj( "Fade/FadeOutWhite" , ref goFadeInOut );
		// Depth 2000 raises the white fade's draw order above lower-depth sprites.
		goFadeInOut.GetComponent<UISprite>().depth = 2000;
		yield return new WaitForSeconds( 4f );
		setBottomObj( "Common/EndTitleTrue" , ref goTmp );
		yield return new WaitForSeconds( 4f );
		// The collider is turned on only after both 4-second waits, so the end title can't be
		// tapped while it is still appearing.
		goTmp.GetComponent<BoxCollider>().enabled = true;
	}

	protected override void setBgCollider( string[] strArrArgs ) {
		switch ( strArrArgs[0] ) {
			case "EndTitle" :
				AudioManager.instance._Play( "button" );
				StartCoroutine( "scEndRoll" );
				break;
		}
	}

	private IEnumerator scEndRoll() {
		// Timeline: 2 s + 2 s before the ending appears, 1 s before the white fade is removed,
		// then 71 s before fading to Title, 76 s in all.
		GC_GameManager.goAllNotActive.SetActive( true );
		goTmp.GetComponent<TweenAlpha>().PlayReverse();
		yield return new WaitForSeconds( 2f );
		yield return new WaitForSeconds( 2f );
		setBottomObj( "Common/Ending" , ref goEnding );
		goEnding.transform.FindChild( "TrueEndBack" ).gameObject.SetActive( true );
		yield return new WaitForSeconds( 1f );
		Destroy( goFadeInOut );
		goFadeInOut = null;
		yield return new WaitForSeconds( 71f );
		StartCoroutine( "scFadeIn" , "Title" );
	}

	private IEnumerator scTimeLagTalk() {
		// goAllNotActive is switched on for the 1-second pause before talk 56.
		GC_GameManager.goAllNotActive.SetActive( true );
		yield return new WaitForSeconds( 1f );
		ctrlTalk( 56 , true , true );
	}
}
