/*
 * Runs one stage of a tap-driven room scene by overriding StgBase hooks. StartStg registers sound
 * effects, loads data and starts scShowTitle, which shows the title, builds background 10, fades
 * in and opens talk 6. Taps arrive in setBgCollider, which zooms views, gives items, starts talks,
 * or drives the two sliding panels and the four-dial lock. setEndTalkOption reacts to the id of
 * the talk that just ended, and moveViewEndOption and moveLockTalk add talks when certain
 * backgrounds are entered. The private bool fields are flags shared by these hooks so that each
 * scripted event fires only once.
 */
using UnityEngine;
using System.Collections;

public class Stg6 : StgBase {

	/**
	 * =============ステージ6パラメータ===============
	 */

	bool bFusuma1;
	bool bFusuma2;

	/// <summary>
	/// Becomes true once the matching panel's TweenPosition has been enabled for the first time, so
	/// later opens call PlayForward instead. resetFusuma clears it.
	/// </summary>
	bool bFirstFusuma1;
	bool bFirstFusuma2;

	/// <summary>
	/// Set when Morisio is tapped; it is one of the four conditions setObjOpteBg9 needs before it
	/// shows item24.
	/// </summary>
	bool bMorisioTalk;

	/// <summary>
	/// Lets talk 19 play only on the first arrival at background 2.
	/// </summary>
	bool bLivingTalk;

	/// <summary>
	/// Set as the first step of scKitchenObake, so the item11-to-item12 swap after talk 58 happens
	/// once.
	/// </summary>
	bool bScKitchenObake;

	/// <summary>
	/// Set when talk 27 plays at background 7; both talks in moveLockTalk require it.
	/// </summary>
	bool bYokusituTalk;

	/// <summary>
	/// Lets talk 44 play once, on the first move to background 6 after item13 has been looked at.
	/// </summary>
	bool bYokusouKaihouTalk;

	/// <summary>
	/// Guards the item12-to-item13 swap after talk 36 so a replayed talk does not swap again.
	/// </summary>
	bool bItem13Add;
	
	protected override void AwakeStg(){
	}

	protected override void StartStg(){

		// Background 10 is set before setFooterBtnParamOpt runs, so case 10 wires the center
		// button to background 8.
		iNowBg = 10;

		// Registers each effect with AudioManager by name, all with the same arguments, so later
		// _Play calls can refer to that name.
		AudioManager.instance._SetData("intercom", enumSoundType.SE, false,1f,false);
		AudioManager.instance._SetData("husuma", enumSoundType.SE, false,1f,false);
		AudioManager.instance._SetData("door_close", enumSoundType.SE, false,1f,false);
		AudioManager.instance._SetData("door_open", enumSoundType.SE, false,1f,false);
		AudioManager.instance._SetData("mowa_mowa", enumSoundType.SE, false,1f,false);
		AudioManager.instance._SetData("gata_gata", enumSoundType.SE, false,1f,false);
		AudioManager.instance._SetData("desk_open", enumSoundType.SE, false,1f,false);
		AudioManager.instance._SetData("boy_appear", enumSoundType.SE, false,1f,false);

		setCsvData();

		// The header stays hidden during the title; scShowTitle turns it back on.
		GC_GameManager.goHeader.SetActive(false);
		
		setFooterBtnParamOpt();

		// The title stays up for 6 seconds, and "06" makes the sprite name "stagetitle06".
		StartCoroutine(scShowTitle(6.0f,"06"));

		// Only the exact saved string "NormalEnd" sets bNormalEndClear, which item24 needs in
		// setObjOpteBg9.
		if(PlayerPrefs.GetString("EndingFlg") == "NormalEnd"){
			bNormalEndClear = true;
		}
	}

	/// <summary>
	/// Sequence: wait 2 s, show the title for fInterval seconds, build the background and start the
	/// fade, wait 6 s, then release input and start talk 6. With the call in StartStg this takes 2
	/// + 6 + 6 = 14 s.
	/// </summary>
	protected override IEnumerator scShowTitle(float fInterval,string strStgTitleNum){
		
		yield return new WaitForSeconds(2f);

		AudioManager.instance._Play("stage_title");

		GC_GameManager.goStgTitle.SetActive(true);
		GC_GameManager.goStgTitle.GetComponent<UISprite> ().spriteName = "stagetitle"+strStgTitleNum;
		
		yield return new WaitForSeconds(fInterval);

		GC_GameManager.goStgTitle.SetActive(false);
		GC_GameManager.goHeader.SetActive(true);

		// The background is rebuilt here, while the fade-in tween runs over it.
		iNowBg = 10;
		setObjBg();

		GC_GameManager.goFadeIn.GetComponent<TweenAlpha>().enabled = true;

		yield return new WaitForSeconds(6.0f);

		if(!AppManager.instance.bkakinNoAd){ //課金しているかチェックし、していなかったら広告表示
			GC_GameManager.goNativeAd.SetActive (true); //ネイティブ広告の表示
		}

		// goAllNotActive is the overlay that the sequences in this class switch on at their start;
		// it stays on until this point.
		GC_GameManager.goAllNotActive.SetActive(false);
		
		AudioManager.instance._Play("stage_BGM");

		ctrlTalk(6,true,true);
	}

	private IEnumerator scFirstAction(){
		
		yield return new WaitForSeconds(6f);
		ctrlTalk(1,true,true);
	}

	/// <summary>
	/// After any popup closes, talk 1 starts.
	/// </summary>
	protected override void closePopUpOpt(){
		ctrlTalk (1, true,true);
	}

	protected override void setObjOpteBg1(){
		
	}
	
	protected override void setObjOpteBg2(){
		
	}
	
	protected override void setObjOpteBg3(){

		// item11 is shown on background 3 only until it has been picked up.
		if(!bItem11Get){
			goBg.transform.FindChild("item11").gameObject.SetActive(true);
		}

	}
	
	protected override void setObjOpteBg4(){

		// Background 4 always shows Morisio/item3 with this fixed sprite.
		goBg.transform.FindChild("Morisio/item3").gameObject.SetActive(true);

		goBg.transform.FindChild("Morisio/item3").gameObject.GetComponent<UISprite>().spriteName = "bg_washitsu1_4";

		// resetFusuma clears only the panel flags and does not move the tweens, so both panels are
		// treated as closed and first-time each time this background is built.
		resetFusuma();

	}

	private void resetFusuma(){
		bFusuma1 = false;
		bFusuma2 = false;
		
		bFirstFusuma1 = false;
		bFirstFusuma2 = false;
	}
	
	protected override void setObjOpteBg5(){
		
	}
	
	protected override void setObjOpteBg6(){
		
	}
	
	protected override void setObjOpteBg7(){
		
	}
	
	protected override void setObjOpteBg8(){
		
	}
	
	protected override void setObjOpteBg9(){

		// item24 appears only when all four conditions hold. The character at index 4 of
		// KakusiItem must not be "1": for "00001", index 4 is "1", so item24 stays hidden.
		string strKakusiItem = PlayerPrefs.GetString ("KakusiItem");

		if(bNormalEndClear && strKakusiItem.Substring(4,1) != "1" && bMorisioTalk && !bItem24Get){
			goBg.transform.FindChild("item24").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// strArrArg[0] is the id of the talk that just ended. scAutoFadeMoveTalk starts for every id
	/// before the switch.
	/// </summary>
	protected override void setEndTalkOption(string[] strArrArg){

		StartCoroutine("scAutoFadeMoveTalk",strArrArg);

		switch (strArrArg[0]) {
		case "58":
			// Talk 58 belongs to item11 (see setItemTalkCommon). On its first end, the footer is
			// locked, the kitchen sequence starts, and item11 is replaced by item12.
			// StartCoroutine runs scKitchenObake up to its first yield at once, so the flag is
			// already set when the switch exits.
			if(!bScKitchenObake) {
				bEndFooterMenuLock = true;
				StartCoroutine("scKitchenObake");

				listStrItem.Remove("item11");
				listStrItem.Add("item12");
				setItemBox();

			}
			break;
		case "36": //「 何か役に立ちそうだ」の後
			// item13 replaces item12 once, and item selection is turned off.
			if(!bItem13Add){
				listStrItem.Remove("item12");
				listStrItem.Add("item13");
				bItem13Add = true;
				setItemBox();

				GC_GameManager.bItemSelect = false;
			}
	
			break;
		case "62":
			// Talk 62 belongs to item13; when it ends, the footer is locked and talk 41 follows.
			bEndFooterMenuLock = true;
			ctrlTalk(41,true,true);
			break;
		case "44": //ゲームオーバー
			// The footer stays locked while scGoToResult moves on.
			bEndFooterMenuLock = true;
			StartCoroutine("scGoToResult");
			break;
		}

		// Whatever the talk id, the still image is destroyed and the full-body image is hidden.
		if(goStill != null){
			Destroy(goStill);
			goStill = null;
		}
		
		if(GC_GameManager.goFullBody.activeSelf){
			GC_GameManager.goFullBody.SetActive(false);
		}

	}

	/// <summary>
	/// Masks input, shows the KitichenObake object, waits 2 s and then starts talk 23. The overlay
	/// is not cleared here.
	/// </summary>
	private IEnumerator scKitchenObake(){
		
		bScKitchenObake = true;
		
		GC_GameManager.goAllNotActive.SetActive(true);
		
		goBg.transform.FindChild("KitichenObake").gameObject.SetActive(true);
		
		yield return new WaitForSeconds(2f);
		
		ctrlTalk(23,true,true);
	}
	
	protected override void resetBgZmOpt(){
		// Leaving a zoom resets the panel flags in the same way as building background 4.
		resetFusuma();
	}

	
	/// <summary>
	/// strArrArgs[0] is the name of the tapped collider. Unknown names do nothing, and some known
	/// names have empty cases.
	/// </summary>
	protected override void setBgCollider(string[] strArrArgs){

			switch (strArrArgs[0]) {
			case "ZmReizouko":
				AudioManager.instance._Play("oepn_refrigerator");
				setBgZm("BgZm03");
				break;
			case "tanaCol":
				AudioManager.instance._Play("button");
				setBgZm ("BgZm02_tana");
				break;
			case "SyasinCol":
				AudioManager.instance._Play("button");
				setBgZmZm ("BgZmZm02_syasin");
				break;
			case "BgZmZm04_syasin":
				break;
			case "item04":
				ctrlGetItem (new string[]{"item4"});
				break;
		case "hikidasiCol":
			break;
			case "Morisio":
				bMorisioTalk = true;
				ctrlTalk (49,true,true);
				break;
			case "ZmOsiire":
				AudioManager.instance._Play("button");
				setBgZm ("BgZm04_osiire");
				break;
			case "fusuma1":
		
			// Neither panel opens while one is already open, so at most one is open at a time;
			// ReverthCol closes it again.
			if (bFusuma1 || bFusuma2) {
						return;
					}

				AudioManager.instance._Play("husuma");
			StartCoroutine ("scFusumaOpen1");
			
				break;
			case "fusuma2":
		
		if (bFusuma1 || bFusuma2) {
					return;
				}

			AudioManager.instance._Play("husuma");
			StartCoroutine ("scFusumaOpen2");
				break;
			case "ReverthCol":
			StartCoroutine ("scFusumaReverth");
				break;
			case "item05":
				// Starts talk 115 and destroys every object tagged ItemZm.
				ctrlTalk (115,true,true);
			MyLib.MyMethod.setDestroyTag ("ItemZm");
				break;
		case "key":
			ctrlGetItem(new string[]{"item6"});
			break;
			case "ToRyousin":
				// ToRyousin and ToOtouto go through moveViewDoor to backgrounds 9 and 10; ToNikai
				// uses moveView to background 8.
				moveViewDoor(new string[]{"9"});
				break;
			case "ToNikai":
				moveView(new string[]{"8"});
				break;
			case "ToOtouto":
				moveViewDoor(new string[]{"10"});
				break;
			case "blakerCol":
				AudioManager.instance._Play("button");
				setBgZm("BgZm06_blakerSwitch");
				break;
		case "genkanCol":
			AudioManager.instance._Play("button");
			setBgZm("BgZm05_genkan");
			break;
		case "BgZm05_genkan":
			break;
		case "item09":
			ctrlTalk(57,true,true);
			break;
		case "OtoutoHikidasiCol":
			AudioManager.instance._Play("desk_open");
			// setBgZm runs first, so the hikidasiOpen child is looked up in the new goZmBg.
			setBgZm("BgZm10_hikidasi");
			goZmBg.transform.FindChild("hikidasiOpen").gameObject.SetActive(true);
			break;
		case "hikidasi_lock":
		break;
		// All four dials share one handler, which is passed the tapped name.
		case "Num1":
		case "Num2":
		case "Num3":
		case "Num4":

			AudioManager.instance._Play("desk_button");
			ctrlOtoutoHikidasiDown(strArrArgs[0]);
			break;
		case "Posuta":
			
			AudioManager.instance._Play("button");
			setBgZmZm("BgZmZm10_posuta");
			break;
		case "BgZmZm10_posuta":
			break;
		case "note":
			
			AudioManager.instance._Play("button");
			setBgZm("BgZm10_note");
			break;
		case "item11":
			ctrlGetItem(new string[]{"item11"});
			break;
	
		case "item24":
			AudioManager.instance._Play("itemget");
			// item24 goes through ctrlGetKakusiItem, not ctrlGetItem, after the item-get sound.
			ctrlGetKakusiItem("item24");
			break;
	}
		
	}

	/// <summary>
	/// Each tap turns the named dial down by one and wraps 0 to 9 (for example 3 becomes 2, and 0
	/// becomes 9). The sprite under goZmZmBg follows the value, for example "bg_zm_brother2_9".
	/// </summary>
	private void ctrlOtoutoHikidasiDown(string strTargetDaiyaru){
		
		switch (strTargetDaiyaru) {
		case "Num1":
			if(iDaiyaruCounterOne == 0){
				iDaiyaruCounterOne = 9;
				goZmZmBg.transform.FindChild("num1").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_"+iDaiyaruCounterOne.ToString();
			}else{
				iDaiyaruCounterOne = iDaiyaruCounterOne - 1;
				goZmZmBg.transform.FindChild("num1").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_"+iDaiyaruCounterOne.ToString();
			}
			break;
		case "Num2":
			if(iDaiyaruCounterTwo == 0){
				iDaiyaruCounterTwo = 9;
				goZmZmBg.transform.FindChild("num2").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_"+iDaiyaruCounterTwo.ToString();
			}else{
				iDaiyaruCounterTwo = iDaiyaruCounterTwo - 1;
				goZmZmBg.transform.FindChild("num2").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_"+iDaiyaruCounterTwo.ToString();
			}
			break;
		case "Num3":
			if(iDaiyaruCounterThree == 0){
				iDaiyaruCounterThree = 9;
				goZmZmBg.transform.FindChild("num3").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_"+iDaiyaruCounterThree.ToString();
			}else{
				iDaiyaruCounterThree = iDaiyaruCounterThree - 1;
				goZmZmBg.transform.FindChild("num3").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_"+iDaiyaruCounterThree.ToString();
			}
			break;
		case "Num4":
			if(iDaiyaruCounterFour == 0){
				iDaiyaruCounterFour = 9;
				goZmZmBg.transform.FindChild("num4").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_"+iDaiyaruCounterFour.ToString();
			}else{
				iDaiyaruCounterFour = iDaiyaruCounterFour - 1;
				goZmZmBg.transform.FindChild("num4").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_"+iDaiyaruCounterFour.ToString();
			}
			break;
		default:
			break;
		}
		
		// Runs after every tap, including the default case. Only the exact combination 1-0-1-0
		// starts scOtoutoDeskOpen.
		if(iDaiyaruCounterOne == 1 && iDaiyaruCounterTwo == 0 && iDaiyaruCounterThree == 1 && iDaiyaruCounterFour == 0){
			StartCoroutine("scOtoutoDeskOpen");
		}
		
	}

	protected override bool moveLockTalk(int iMoveBg){

		// Returns true when it starts a talk for a move to background 6, otherwise false. Until
		// item13 has been looked at, each move plays talk 34 with the boy sound; after that, talk
		// 44 plays once.
		if(iMoveBg == 6 && bYokusituTalk && !bItem13Look){
			AudioManager.instance._Play("boy_appear");
			ctrlTalk(34,true,true);
			return true;
		}

		if(iMoveBg == 6 && bYokusituTalk && bItem13Look && !bYokusouKaihouTalk){
			ctrlTalk(44,true,true);
			bYokusouKaihouTalk = true;
			return true;
		}


		return false;
	}

	protected override void setQuestionAns(string[] strArrArgs){
		
		// The question and any zoom view are removed for every answer; only background 5 acts on
		// the answer.
		Destroy(goQuestion);
		goQuestion = null;
		
		GC_GameManager.goHeaderOff.SetActive(true);
		
		if(goZmBg != null){
			Destroy(goZmBg);
			goZmBg = null;
		}

		AudioManager.instance._Play("button");
		
		if(iNowBg == 5){
			// "Yes" gets item8 through ctrlGetItem. Any other answer just sets bItem8Get and shows
			// the footer again, which showQuestion had hidden.
			if(strArrArgs[0] == "Yes"){
				ctrlGetItem (new string[]{"item8"});
			}else{
				bItem8Get = true;
				GC_GameManager.goParrent.SetActive(true);
			}
		}
		
	
	}

	protected override void showQuestion(string strQuestionNum){
		
		// Hides the footer, then loads the question at path "Question/Question" plus the number,
		// for example "2" gives "Question/Question2", into goQuestion.
		GC_GameManager.goParrent.SetActive (false);
		
		GC_GameManager.goHeaderOff.SetActive(true);
		
		setBottomObj ("Question/Question"+strQuestionNum, ref goQuestion);
		
	}


	protected override void setItemTalkCommon(string strItemName){

		// Maps the inspected item to its talk id, passing false as the second argument, where the
		// other calls in this class pass true. Unlisted items start no talk.
		switch (strItemName) {
		case "item11":
			ctrlTalk (58,false,true);
			break;
		case "item12":
			ctrlTalk (60,false,true);
			break;
		case "item13":
			ctrlTalk (62,false,true);
			break;
			
		case "item24":
			ctrlTalk (64,false,true);
			break;
		}
	}

	/*--フッターボタンをアクティブtrue/false-*/
	protected override void setFooterBtnOn(){
		
		// A footer lock or a zoom selection hides the whole footer and stops here, before any
		// button is set.
		if(bEndFooterMenuLock){
			GC_GameManager.goParrent.SetActive(false);
			return;
		}

		if(GC_GameManager.bZmBgSelect){
			GC_GameManager.goParrent.SetActive(false);
			
			return;
		}else{
			GC_GameManager.goParrent.SetActive(true);
		}
		
		
		// Backgrounds 2, 4, 5 and 6 show left and right; 3 shows right only; 7 shows left only; 8
		// to 12 show center only. Other values leave the buttons as they are.
		switch (iNowBg) {
		case 2:
			GC_GameManager.goLeft.SetActive(true);
			GC_GameManager.goRight.SetActive(true);
			GC_GameManager.goCenter.SetActive(false);
			break;
		case 3:
			GC_GameManager.goLeft.SetActive(false);
			GC_GameManager.goRight.SetActive(true);
			GC_GameManager.goCenter.SetActive(false);
			break;
		case 4:
			GC_GameManager.goLeft.SetActive(true);
			GC_GameManager.goRight.SetActive(true);
			GC_GameManager.goCenter.SetActive(false);
			break;
		case 5:
			GC_GameManager.goLeft.SetActive(true);
			GC_GameManager.goRight.SetActive(true);
			GC_GameManager.goCenter.SetActive(false);
			break;
		case 6:
			GC_GameManager.goLeft.SetActive(true);
			GC_GameManager.goRight.SetActive(true);
			GC_GameManager.goCenter.SetActive(false);
			break;
		case 7:
			GC_GameManager.goLeft.SetActive(true);
			GC_GameManager.goRight.SetActive(false);
			GC_GameManager.goCenter.SetActive(false);
			break;
		case 8:
			GC_GameManager.goLeft.SetActive(false);
			GC_GameManager.goRight.SetActive(false);
			GC_GameManager.goCenter.SetActive(true);
			break;
		case 9:
			GC_GameManager.goLeft.SetActive(false);
			GC_GameManager.goRight.SetActive(false);
			GC_GameManager.goCenter.SetActive(true);
			break;
		case 10:
			GC_GameManager.goLeft.SetActive(false);
			GC_GameManager.goRight.SetActive(false);
			GC_GameManager.goCenter.SetActive(true);
			break;
		case 11:
			GC_GameManager.goLeft.SetActive(false);
			GC_GameManager.goRight.SetActive(false);
			GC_GameManager.goCenter.SetActive(true);
			break;
		case 12:
			GC_GameManager.goLeft.SetActive(false);
			GC_GameManager.goRight.SetActive(false);
			GC_GameManager.goCenter.SetActive(true);
			break;
		}
	}

		

	/*--フッターボタンの処理-----------------------*/
	protected override void setFooterBtnParamOpt(){
		// Wires each footer button to moveView with its target background; for example, on
		// background 2 left leads to 3 and right to 4. Backgrounds without a case keep their
		// earlier wiring.
		switch (iNowBg) {
		case 2:
			MyLib.MyMethod.setBm(ref GC_GameManager.goLeft,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"3"},false);
			MyLib.MyMethod.setBm(ref GC_GameManager.goRight,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"4"},false);
			break;
		case 3:
			MyLib.MyMethod.setBm(ref GC_GameManager.goRight,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"2"},false);
			break;
		case 4:
			MyLib.MyMethod.setBm(ref GC_GameManager.goLeft,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"2"},false);
			MyLib.MyMethod.setBm(ref GC_GameManager.goRight,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"5"},false);
			break;
		case 5:
			MyLib.MyMethod.setBm(ref GC_GameManager.goLeft,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"4"},false);
			MyLib.MyMethod.setBm(ref GC_GameManager.goRight,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"6"},false);
			break;
		case 6:
			MyLib.MyMethod.setBm(ref GC_GameManager.goLeft,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"5"},false);
			MyLib.MyMethod.setBm(ref GC_GameManager.goRight,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"7"},false);
			break;
		case 7:
			MyLib.MyMethod.setBm(ref GC_GameManager.goLeft,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"6"},false);
			break;
		case 8:
			MyLib.MyMethod.setBm(ref GC_GameManager.goCenter,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"5"},false);
			MyLib.MyMethod.setBm(ref GC_GameManager.goRight,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"11"},false);
			break;
		case 9:
			MyLib.MyMethod.setBm(ref GC_GameManager.goCenter,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"8"},false);
			break;
		case 10:
			MyLib.MyMethod.setBm(ref GC_GameManager.goCenter,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"8"},false);
			break;
		case 11:
			MyLib.MyMethod.setBm(ref GC_GameManager.goCenter,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"8"},false);
			break;
		case 12:
			MyLib.MyMethod.setBm(ref GC_GameManager.goCenter,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"11"},false);
			break;
		}
	}


	protected override bool moveViewEndOption(){

		// Returns true when it schedules a talk on arrival. Talk 19 plays the first time
		// background 2 is reached; talk 27 plays once at background 7, and only after item12 has
		// been looked at.
		if(iNowBg == 2 && !bLivingTalk){
			StartCoroutine("scTimeLagTalk",19);
			bLivingTalk = true;
			return true;
		}

			if(iNowBg == 7 && bItem12Look && !bYokusituTalk){
				StartCoroutine("scTimeLagTalk",27);
				bYokusituTalk = true;
				return true;
			}

		return false;
	}

	/// <summary>
	/// Records which item is open in the item zoom; the item12 and item13 flags gate the talks in
	/// moveViewEndOption and moveLockTalk.
	/// </summary>
	protected override void chkLookItem(){
		if(GC_ItemManager.strNowZmItemName == "item12"){
			bItem12Look = true;
		}else if(GC_ItemManager.strNowZmItemName == "item13"){
			bItem13Look = true;
		}
	}

	/// <summary>
	/// Masks input, waits 1 s and starts the talk; the overlay is left on here.
	/// </summary>
	private IEnumerator scTimeLagTalk(int iTalkNo){
		
		GC_GameManager.goAllNotActive.SetActive(true);
		
		yield return new WaitForSeconds(1f);
		
		ctrlTalk(iTalkNo,true,true);
		
	}

	private IEnumerator scFusumaOpen1OnnanokoInai(){
		
		AudioManager.instance._Play("husuma");
		
		GC_GameManager.goAllNotActive.SetActive(true);
		
		goZmBg.transform.FindChild("Onnanoko").gameObject.SetActive(false);
		
		if(!bFirstFusuma1 && !bFusuma2){
			
			goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().enabled = true;
			
			bFirstFusuma1 = true;
			
		}else{
			
			goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().PlayForward();
			
		}
		
		bFusuma1 = true;
		
		yield return new WaitForSeconds(1f);
		
		ctrlTalk(66,true,true);
		
	}
	
	/// <summary>
	/// The first open enables the tween, and later opens call PlayForward. Input is masked for the
	/// 1 s slide and then released.
	/// </summary>
	private IEnumerator scFusumaOpen1(){
		
		GC_GameManager.goAllNotActive.SetActive(true);
		
		if(!bFirstFusuma1 && !bFusuma2){

			goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().enabled = true;

			bFirstFusuma1 = true;

		}else{

			goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().PlayForward();

		}

		bFusuma1 = true;
		
		yield return new WaitForSeconds(1f);
		
		GC_GameManager.goAllNotActive.SetActive(false);
	}
	
	/// <summary>
	/// Same as scFusumaOpen1 for the second panel, but its first-time check looks only at
	/// bFirstFusuma2.
	/// </summary>
	private IEnumerator scFusumaOpen2(){
		
		GC_GameManager.goAllNotActive.SetActive(true);

		if(!bFirstFusuma2){

			goZmBg.transform.FindChild("fusuma2").gameObject.GetComponent<TweenPosition>().enabled = true;

			bFirstFusuma2 = true;

		}else{

			goZmBg.transform.FindChild("fusuma2").gameObject.GetComponent<TweenPosition>().PlayForward();

		}

		bFusuma2 = true;
		
		yield return new WaitForSeconds(1f);
		
		GC_GameManager.goAllNotActive.SetActive(false);
	}
	
	/// <summary>
	/// fusuma1 is closed if it is open; otherwise fusuma2 is reversed and its flag cleared. Input
	/// is masked for 1 s in both cases.
	/// </summary>
	private IEnumerator scFusumaReverth(){
		
		GC_GameManager.goAllNotActive.SetActive(true);
		
		if(bFusuma1){
			AudioManager.instance._Play("husuma");
			goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().PlayReverse();
			bFusuma1 = false;
		}else{
			AudioManager.instance._Play("husuma");
			goZmBg.transform.FindChild("fusuma2").gameObject.GetComponent<TweenPosition>().PlayReverse();
			bFusuma2 = false;
		}
		
		yield return new WaitForSeconds(1f);
		
		GC_GameManager.goAllNotActive.SetActive(false);
	}
	
}
