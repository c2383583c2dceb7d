/*
 * Drives the first stage: a prologue talk on background 20, a stage title card, then a set of
 * views linked by footer arrow buttons. Talk ends in setEndTalkOption set the two flags, give
 * items, ask questions or end the stage, and the setObjOpteBg overrides read those flags to show a
 * dark overlay or the placed item. Items 1 and 2 combine into item 3 in setItemGousei. Selecting
 * item 3 and tapping Morisio asks Question4, and a Yes in view 4 places it. Reaching view 2 after
 * that starts talk 56 after a short pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLib;
using static MyLib.MyDT;

public class Stg1 : StgBase {

	/// <summary>
	/// Set by a Yes to Question4 in view 4 and not reset anywhere in this class; it also makes each
	/// later arrival at view 2 start talk 56.
	/// </summary>
	bool bMorisioPut = false;
	/// <summary>
	/// True from the end of talk 45 until the end of talk 58; while set, views 1 to 7 show the
	/// haikei3 overlay.
	/// </summary>
	bool bKurayami = false;

	protected override void AwakeStg() {
	}

	protected override void StartStg() {
		iNowBg = 2;
		AudioManager.instance._SetData( "prologue_BGM", enumSoundType.BGM , false , 1f , true );
		AudioManager.instance._SetData( "voice_man", enumSoundType.SE , false , 1f , false );
		AudioManager.instance._Play( "prologue_BGM" );
		strBeforBGMName = "prologue_BGM";
		setCsvData();
		GC_GameManager.goBlackScreen.SetActive( false );
		// The prologue uses background 20 even though iNowBg is 2; scShowTitle builds view 2
		// later.
		setObjBaseBg20();
		setObjOpteBg20();
		GC_GameManager.goHeader.SetActive( false );
		// Footer arrows are bound for iNowBg 2 now, before the title card.
		setFooterBtnParamOpt();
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

	/// <summary>
	/// Each override for views 1 to 7 shows haikei3 only while bKurayami is set.
	/// </summary>
	protected override void setObjOpteBg1() {
		if ( bKurayami == true ) {
			goBg.transform.FindChild( "haikei3" ).gameObject.SetActive( true );
		}
	}

	protected override void setObjOpteBg2() {
		if ( bKurayami == true ) {
			goBg.transform.FindChild( "haikei3" ).gameObject.SetActive( true );
		}
	}

	protected override void setObjOpteBg3() {
		if ( bKurayami == true ) {
			goBg.transform.FindChild( "haikei3" ).gameObject.SetActive( true );
		}
	}

	/// <summary>
	/// Uses the same sprite as the Yes branch of setQuestionAns, so view 4 shows the placed item
	/// the same way after placement.
	/// </summary>
	protected override void setObjOpteBg4() {
		if ( bMorisioPut == true ) {
			goBg.transform.FindChild( "Morisio/item3" ).gameObject.SetActive( true );
			goBg.transform.FindChild( "Morisio/item3" ).gameObject.GetComponent<UISprite>().spriteName = "bg_washitsu3_2";
		}
		if ( bKurayami == true ) {
			goBg.transform.FindChild( "haikei3" ).gameObject.SetActive( true );
		}
	}

	protected override void setObjOpteBg5() {
		if ( bKurayami == true ) {
			goBg.transform.FindChild( "haikei3" ).gameObject.SetActive( true );
		}
	}

	protected override void setObjOpteBg6() {
		if ( bKurayami == true ) {
			goBg.transform.FindChild( "haikei3" ).gameObject.SetActive( true );
		}
	}

	protected override void setObjOpteBg7() {
		if ( bKurayami == true ) {
			goBg.transform.FindChild( "haikei3" ).gameObject.SetActive( true );
		}
	}

	protected override void setEndTalkOption( string[] strArrArg ) {
		// Started by name with the talk's argument array as its single argument.
		StartCoroutine( "scAutoFadeMoveTalk" , strArrArg );
		switch ( strArrArg[0] ) {
			// scShowTitle is started from an IEnumerator because it takes two arguments, which the
			// by-name overload can't pass.
			case "42" :
				StartCoroutine( scShowTitle( 6f , "01" ) );
				break;
			case "45" :
				bKurayami = true;
				break;
			// Both items arrive together; setItemGousei later swaps them for item3.
			case "50" :
				listStrItem.Add( "item1" );
				listStrItem.Add( "item2" );
				setItemBox();
				break;
			case "58" :
				bKurayami = false;
				break;
			case "59" :
				// With bEndFooterMenuLock set, setFooterBtnOn hides the whole footer; the answer
				// to Question1 is handled by the iNowBg 2 branch of setQuestionAns.
				bEndFooterMenuLock = true;
				showQuestion( "1" );
				break;
			case "77" :
				bEndFooterMenuLock = true;
				startGameOver();
				break;
			case "94" :
				bEndFooterMenuLock = true;
				StartCoroutine( "scGoToResult" );
				break;
		}
		// Runs after every talk end, so a still or full-body image is removed once its talk is
		// over.
		if ( goStill != null ) {
			Destroy( goStill );
			goStill = null;
		}
		if ( GC_GameManager.goFullBody.activeSelf == true ) {
			GC_GameManager.goFullBody.SetActive( false );
		}
	}

	/// <summary>
	/// Timeline: fade out and stop the prologue BGM, wait 2 s, play stage_title and show the title
	/// sprite, wait fInterval, build view 2 behind the fade, reverse the fade, then after 2 s more
	/// start stage_BGM and talk 43. Called from talk 42, this takes 2 + 6 + 2 = 10 s.
	/// </summary>
	protected override IEnumerator scShowTitle( float fInterval , string strStgTitleNum ) {
		setBottomObj( "Fade/FadeOut" , ref goFadeInOut );
		AudioManager.instance._StopEffect( "prologue_BGM" , 1f );
		yield return new WaitForSeconds( 2f );
		AudioManager.instance._Play( "stage_title" );
		GC_GameManager.goStgTitle.SetActive( true );
		// For strStgTitleNum "01", the sprite becomes stagetitle01.
		GC_GameManager.goStgTitle.GetComponent<UISprite>().spriteName = "stagetitle" + strStgTitleNum;
		yield return new WaitForSeconds( fInterval );
		GC_GameManager.goStgTitle.SetActive( false );
		GC_GameManager.goAllNotActive.SetActive( false );
		GC_GameManager.goHeader.SetActive( true );
		// View 2 is chosen before setObjBg runs, and its haikei2 child is shown afterwards.
		iNowBg = 2;
		setObjBg();
		goBg.transform.FindChild( "haikei2" ).gameObject.SetActive( true );
		goFadeInOut.GetComponent<TweenAlpha>().PlayReverse();
		yield return new WaitForSeconds( 2f );
		if ( AppManager.instance.bkakinNoAd != true ) {
			GC_GameManager.goNativeAd.SetActive( true );
		}
		AudioManager.instance._Play( "stage_BGM" );
		ctrlTalk( 43 , true , true );
	}

	protected override void setNextTalkOpt( string[] iTalkNo ) {
		// No talk number, 94 included, does anything here.
		switch( iTalkNo[0] ) {
			case "94":
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// After 1 s, fades the still's op2 child from alpha 1 to 0 over 12 s. ResetToBeginning
	/// restarts the tween from its from value even if it ran before. goStill is checked after the
	/// wait because setEndTalkOption may have destroyed it in the meantime.
	/// </summary>
	private IEnumerator scStartCharaEffect() {
		yield return new WaitForSeconds( 1f );
		if ( goStill != null ) {
			twaTmp = goStill.transform.FindChild( "op2" ).GetComponent<TweenAlpha>();
			twaTmp.from = 1f;
			twaTmp.to = 0f;
			twaTmp.duration = 12f;
			twaTmp.ResetToBeginning();
			twaTmp.enabled = true;
		}
	}

	protected override void setBgCollider( string[] strArrArgs ) {
		switch ( strArrArgs[0] ) {
			case "ZmReizouko" :
				AudioManager.instance._Play( "oepn_refrigerator" );
				setBgZm( "BgZm03" );
				break;
			case "Morisio" :
				// Acts only while item 3 is selected; any other selection is ignored here.
				if ( strSelectItemName == "3" ) {
					AudioManager.instance._Play( "button" );
					showQuestion( "4" );
					// Clearing the selection means item 3 must be picked again before another
					// Morisio tap does anything.
					strSelectItemName = string.Empty;
				}
				break;
			case "ToNikai" :
				AudioManager.instance._Play( "button" );
				ctrlTalk( 95 , true , true );
				break;
		}
	}

	/// <summary>
	/// Closes the open question first, then branches on the current view. View 4 handles placing
	/// item 3 on Morisio, and view 2 picks talk 60 for Yes. In any other view, the answer only
	/// closes the question.
	/// </summary>
	protected override void setQuestionAns( string[] strArrArgs ) {
		Destroy( goQuestion );
		goQuestion = null;
		GC_GameManager.goHeaderOff.SetActive( true );
		AudioManager.instance._Play( "button" );
		if ( iNowBg == 4 ) {
			if ( strArrArgs[0] == "Yes" ) {
				bMorisioPut = true;
				goBg.transform.FindChild( "Morisio/item3" ).gameObject.SetActive( true );
				goBg.transform.FindChild( "Morisio/item3" ).gameObject.GetComponent<UISprite>().spriteName = "bg_washitsu3_2";
				// item3 leaves the list once it is placed, and bMorisioPut keeps it drawn in view
				// 4.
				listStrItem.Remove( "item3" );
				setItemBox();
				ctrlTalk( 55 , true , true );
			} else {
				// A No brings the footer back and clears the item selection, so the player can
				// carry on exploring.
				GC_GameManager.goParrent.SetActive( true );
				GC_GameManager.goHeaderOff.SetActive( false );
				GC_GameManager.bItemSelect = false;
				setItemBox();
			}
		} else if ( iNowBg == 2 ) {
			if ( strArrArgs[0] == "Yes" ) {
				ctrlTalk( 60 , true , true );
			} else {
				ctrlTalk( 87 , true , true );
			}
		}
	}

	/// <summary>
	/// goQuestion keeps the instance so setQuestionAns can destroy it; for example, "1" loads
	/// Question/Question1. The footer is hidden while the question is shown.
	/// </summary>
	protected override void showQuestion( string strQuestionNum ) {
		AudioManager.instance._Play( "choice" );
		GC_GameManager.goParrent.SetActive( false );
		GC_GameManager.goHeaderOff.SetActive( true );
		setBottomObj( "Question/Question" + strQuestionNum , ref goQuestion );
	}

	/// <summary>
	/// Items 1 to 4 map to talks 52 to 55, started with false as the second argument, unlike the
	/// other ctrlTalk calls here. item4 shares talk 55 with placing item 3. Unknown names do
	/// nothing.
	/// </summary>
	protected override void setItemTalkCommon( string strItemName ) {
		switch ( strItemName ) {
			case "item1" :
				ctrlTalk( 52 , false , true );
				break;
			case "item2" :
				ctrlTalk( 53 , false , true );
				break;
			case "item3" :
				ctrlTalk( 54 , false , true );
				break;
			case "item4" :
				ctrlTalk( 55 , false , true );
				break;
		}
	}

	/// <summary>
	/// Binds each arrow to moveView with the target view number as a string. The links are: 2 to 3
	/// and 4, 3 to 2, 4 to 2 and 5, 5 to 4 and 6, 6 to 5 and 7, 7 to 6, 8 to 5 and 10, 9 to 6 and
	/// 1, 10 and 11 to 5, and 12 to 11. Arrows left unbound for a view are hidden by
	/// setFooterBtnOn, so adding a view means updating both switches.
	/// </summary>
	protected override void setFooterBtnParamOpt() {
		switch ( iNowBg ) {
			case 2 :
				MyMethod.setBm( ref GC_GameManager.goLeft , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "3" } , false );
				MyMethod.setBm( ref GC_GameManager.goRight , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "4" } , false );
				break;
			case 3 :
				MyMethod.setBm( ref GC_GameManager.goRight , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "2" } , false );
				break;
			case 4 :
				MyMethod.setBm( ref GC_GameManager.goLeft , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "2" } , false );
				MyMethod.setBm( ref GC_GameManager.goRight , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "5" } , false );
				break;
			case 5 :
				MyMethod.setBm( ref GC_GameManager.goLeft , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "4" } , false );
				MyMethod.setBm( ref GC_GameManager.goRight , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "6" } , false );
				break;
			case 6 :
				MyMethod.setBm( ref GC_GameManager.goLeft , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "5" } , false );
				MyMethod.setBm( ref GC_GameManager.goRight , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "7" } , false );
				break;
			case 7 :
				MyMethod.setBm( ref GC_GameManager.goLeft , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "6" } , false );
				break;
			case 8 :
				MyMethod.setBm( ref GC_GameManager.goCenter , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "5" } , false );
				MyMethod.setBm( ref GC_GameManager.goRight , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "10" } , false );
				break;
			case 9 :
				MyMethod.setBm( ref GC_GameManager.goLeft , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "6" } , false );
				MyMethod.setBm( ref GC_GameManager.goRight , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "1" } , false );
				break;
			case 10 :
				MyMethod.setBm( ref GC_GameManager.goCenter , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "5" } , false );
				break;
			case 11 :
				MyMethod.setBm( ref GC_GameManager.goCenter , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "5" } , false );
				break;
			case 12 :
				MyMethod.setBm( ref GC_GameManager.goCenter , "moveView" , EnumBtnTarget.SceneManager , new string[]{ "11" } , false );
				break;
		}
	}

	protected override void setFooterBtnOn() {
		// While the lock is set, the whole footer stays hidden whatever the view.
		if ( bEndFooterMenuLock == true ) {
			GC_GameManager.goParrent.SetActive( false );
			return;
		}
		GC_GameManager.goParrent.SetActive( true );
		// Views with no case here, such as 1 or 20, show the footer parent but leave each arrow as
		// it was.
		switch ( iNowBg ) {
			case 2 :
				GC_GameManager.goLeft.SetActive( true );
				GC_GameManager.goRight.SetActive( true );
				GC_GameManager.goCenter.SetActive( false );
				break;
			case 3 :
				GC_GameManager.goLeft.SetActive( false );
				GC_GameManager.goRight.SetActive( true );
				GC_GameManager.goCenter.SetActive( false );
				break;
			case 4 :
				GC_GameManager.goLeft.SetActive( true );
				GC_GameManager.goRight.SetActive( true );
				GC_GameManager.goCenter.SetActive( false );
				break;
			case 5 :
				GC_GameManager.goLeft.SetActive( true );
				GC_GameManager.goRight.SetActive( true );
				GC_GameManager.goCenter.SetActive( false );
				break;
			case 6 :
				GC_GameManager.goLeft.SetActive( true );
				GC_GameManager.goRight.SetActive( true );
				GC_GameManager.goCenter.SetActive( false );
				break;
			case 7 :
				GC_GameManager.goLeft.SetActive( true );
				GC_GameManager.goRight.SetActive( false );
				GC_GameManager.goCenter.SetActive( false );
				break;
			case 8 :
				GC_GameManager.goLeft.SetActive( false );
				GC_GameManager.goRight.SetActive( true );
				GC_GameManager.goCenter.SetActive( true );
				break;
			case 9 :
				GC_GameManager.goLeft.SetActive( true );
				GC_GameManager.goRight.SetActive( true );
				GC_GameManager.goCenter.SetActive( false );
				break;
			case 10 :
				GC_GameManager.goLeft.SetActive( false );
				GC_GameManager.goRight.SetActive( false );
				GC_GameManager.goCenter.SetActive( true );
				break;
			case 11 :
				GC_GameManager.goLeft.SetActive( false );
				GC_GameManager.goRight.SetActive( false );
				GC_GameManager.goCenter.SetActive( true );
				break;
			case 12 :
				GC_GameManager.goLeft.SetActive( false );
				GC_GameManager.goRight.SetActive( false );
				GC_GameManager.goCenter.SetActive( true );
				break;
		}
	}

	/// <summary>
	/// Combines the selected item with the tapped one, where strArrArgs[0] "1" means item1. Only
	/// item1 with "2" selected, or item2 with "1" selected, succeeds: both are replaced by item3
	/// and bItem3Get is set. Any other pair just drops the selection at the end.
	/// </summary>
	protected override void setItemGousei( string[] strArrArgs ) {
		if ( strSelectItemName == null || strSelectItemName == string.Empty ) {
			return;
		}
		// Hides the selection marker found by name; GameObject.Find only finds active objects, so
		// the marker must be active.
		GameObject.Find( "select" ).SetActive( false );
		switch ( "item" + strArrArgs[0] ) {
			case "item1" :
				if ( strSelectItemName == "2" ) {
					AudioManager.instance._Play( "itemget" );
					MyMethod.setDestroyTag( "ItemIcon" );
					// The zoomed copy of the tapped item is found by Unity's clone name and
					// destroyed before setZmItem receives item3.
					Destroy( GameObject.Find( "ZmItem_item1(Clone)" ) );
					// item3 is added before the two removals, so the list ends with item3 and
					// without items 1 and 2.
					listStrItem.Add( "item3" );
					listStrItem.Remove( "item1" );
					listStrItem.Remove( "item2" );
					setItem( "item3" , 0 );
					GC_GameManager.bZmItemSelect = false;
					GC_ItemManager.setZmItem( "item3" );
					setItemTalkCommon( "item3" );
					bItem3Get = true;
				}
				break;
			case "item2" :
				if ( strSelectItemName == "1" ) {
					AudioManager.instance._Play( "itemget" );
					MyMethod.setDestroyTag( "ItemIcon" );
					Destroy( GameObject.Find( "ZmItem_item2(Clone)" ) );
					listStrItem.Add( "item3" );
					listStrItem.Remove( "item1" );
					listStrItem.Remove( "item2" );
					setItem( "item3" , 0 );
					GC_GameManager.bZmItemSelect = false;
					GC_ItemManager.setZmItem( "item3" );
					setItemTalkCommon( "item3" );
					bItem3Get = true;
				}
				break;
		}
		strSelectItemName = string.Empty;
	}

	/// <summary>
	/// Returns true only when view 2 is reached after item 3 is placed; talk 56 then follows after
	/// a 1-second pause.
	/// </summary>
	protected override bool moveViewEndOption() {
		if ( bMorisioPut == true && iNowBg == 2 ) {
			StartCoroutine( "scTimeLagTalk" );
			return true;
		}
		return false;
	}

	private IEnumerator scTimeLagTalk() {
		// goAllNotActive is switched on for the 1-second pause before talk 56 and is not switched
		// off here.
		GC_GameManager.goAllNotActive.SetActive( true );
		yield return new WaitForSeconds( 1f );
		ctrlTalk( 56 , true , true );
	}
}
