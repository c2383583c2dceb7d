/*
 * Runs one stage of a scene-based puzzle game by filling in the StgBase hooks for startup,
 * background taps, talk endings, question answers, footer buttons and item combining. StartStg
 * loads sounds and CSV data, then starts scShowTitle, which shows the stage title, fades in view 2
 * and opens talk 1. Taps arrive as collider names in setBgCollider, which plays sounds, zooms
 * views, starts talks and updates the item list and flags. The private flags carry progress
 * between these hooks: the two sliding doors in the zoomed view, and whether item3 has been
 * placed, which moveViewEndOption checks on return to view 2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Stg2 : StgBase
{
	/// <summary>
	/// Set when the player answers Yes to the question in view 4; from then on, arriving back in
	/// view 2 starts the delayed talk 56.
	/// </summary>
	bool bMorisioPut;
	/// <summary>
	/// Makes talk 31 play on the first Morisio tap only, for this stage instance; the same event is
	/// also written to PlayerPrefs as "MorisioTalk".
	/// </summary>
	bool bMorisioTalk;
	/// <summary>
	/// Set once the zoomed photo has been closed and talk 52 started; it is one of the conditions
	/// for showing item20 on the shelf.
	/// </summary>
	bool bFirstSyasinTalk;
	/// <summary>
	/// True while the left door (fusuma1) is open, and bFusuma2 likewise for the right door; both
	/// open cases require both flags false, so at most one door is open.
	/// </summary>
	bool bFusuma1;
	/// <summary>
	/// Right-door counterpart of bFusuma1.
	/// </summary>
	bool bFusuma2;
	/// <summary>
	/// Records whether the door's tween has been started once by enabling it; later opens use
	/// PlayForward instead, and bFirstFusuma2 does the same for the right door.
	/// </summary>
	bool bFirstFusuma1;
	bool bFirstFusuma2;

	protected override void AwakeStg ()
	{
	}

	//共通セット
	protected override void StartStg ()
	{
		//ステージ内が実行される前にセットしたい内容
		iNowBg = 2;

		//音をロードさせておく
		AudioManager.instance._SetData("dota_dota",enumSoundType.SE,false,1f,true);
		AudioManager.instance._SetData("drawer_open",enumSoundType.SE);
		AudioManager.instance._SetData("husuma",enumSoundType.SE);

		//お決まり
		setCsvData ();

		// Hidden while the title shows; scShowTitle turns it back on after the title.
		GC_GameManager.goHeader.SetActive (false);

		// Must follow the iNowBg assignment, because the button bindings are chosen by switching
		// on iNowBg.
		setFooterBtnParamOpt ();

		// With 6 and "02", sprite "stagetitle02" shows for 6 seconds after a 2-second wait.
		StartCoroutine (scShowTitle (6, "02"));

		//オートセーブフラグ
		if (PlayerPrefs.GetString ("EndingFlg") == "NormalEnd") {
			// bNormalEndClear is one of the conditions for revealing item20 in the "tanaCol" case.
			bNormalEndClear = true;
		}
	}

	/// <summary>
	/// Timeline with fInterval 6: 2 s wait, 6 s title, then the view is built and faded for 6 s, so
	/// input opens and talk 1 starts about 14 s after the call.
	/// </summary>
	protected override IEnumerator scShowTitle (float fInterval,string strStgTitleNum)
	{
		//待ち時間
		yield return new WaitForSeconds (2f);

		//タイトルSE
		AudioManager.instance._Play("stage_title");

		//タイトル表示
		GC_GameManager.goStgTitle.SetActive (true);
		GC_GameManager.goStgTitle.GetComponent<UISprite> ().spriteName = "stagetitle" + strStgTitleNum;

		//指定のインターバル
		yield return new WaitForSeconds (fInterval);

		//タイトル非表示
		GC_GameManager.goStgTitle.SetActive (false);
		GC_GameManager.goHeader.SetActive (true);

		//フェードインさせるオブジェクトを表示直前に読み込む関数
		iNowBg = 2;
		// The view is built just before the fade starts, so the fade reveals the objects for
		// iNowBg 2.
		setObjBg ();

		//フェード
		GC_GameManager.goFadeIn.GetComponent<TweenAlpha> ().enabled = true;
		// goAllNotActive stays active through this six-second wait and is switched off only
		// afterwards.
		yield return new WaitForSeconds (6);

		//フェードイン終了時
		GC_GameManager.goAllNotActive.SetActive (false);

		// The native ad shows only when bkakinNoAd is false.
		if (!AppManager.instance.bkakinNoAd) {
			//ネイティブ広告表示
			GC_GameManager.goNativeAd.SetActive (true);
		}

		//BGMを流す
		AudioManager.instance._Play ("stage_BGM");
		ctrlTalk (1, true, true);
	}

	//最初に実行させるアクション
	IEnumerator scFirstAction ()
	{
		yield return new WaitForSeconds (6);
		ctrlTalk (1, true, true);
	}

	//-------------------------オーバーライド
	protected override void closePopUpOpt ()
	{
		// Closing any popup reopens talk 1 with the same arguments used at stage start.
		ctrlTalk (1, true, true);
	}

	protected override void setObjOpteBg1 ()
	{

	}

	protected override void setObjOpteBg2 ()
	{

	}

	protected override void setObjOpteBg3 ()
	{
		// item04 appears in view 3 only until item4 has been collected.
		if (!bItem4Get) {
			goBg.transform.FindChild ("item04").gameObject.SetActive (true);
		}
	}

	protected override void setObjOpteBg4 ()
	{
		// Each time view 4 is built, the object is shown with sprite "bg_washitsu1_3"; the Yes
		// answer in setQuestionAns swaps it to "bg_washitsu3_2".
		goBg.transform.FindChild ("Morisio/item3").gameObject.SetActive (true);
		goBg.transform.FindChild ("Morisio/item3").gameObject.GetComponent<UISprite> ().spriteName = "bg_washitsu1_3";
	}

	protected override void setObjOpteBg5 ()
	{

	}

	protected override void setObjOpteBg6 ()
	{

	}

	protected override void setObjOpteBg7 ()
	{

	}

	protected override void setEndTalkOption (string[] strArrArg)
	{
		// The auto-fade coroutine starts for every talk end, before the talk-specific handling
		// below.
		StartCoroutine ("scAutoFadeMoveTalk", strArrArg);

		//会話終了直後に行いたいときはこちら
		switch (strArrArg [0]) {
		case "27":
			// Talk "27" ends the stage: the lock makes setFooterBtnOn hide the footer, and the
			// result coroutine is started.
			bEndFooterMenuLock = true;
			StartCoroutine ("scGoToResult");
			break;
		}

		//スチルの立ち絵Destory
		if (goStill != null) {
			// The reference is cleared as well as the object, so later null checks on goStill skip
			// it.
			Destroy (goStill);
			goStill = null;
		}

		//並列の会話で立ち絵残ってたら非表示
		if (GC_GameManager.goFullBody.activeSelf) {
			GC_GameManager.goFullBody.SetActive (false);
		}
	}

	protected override void setNextTalkOpt (string[] iTalkNo)
	{
		switch (iTalkNo [0]) {
		case "10":
			break;
		}
	}

	/// <summary>
	/// After 1 s, fades the still's "op2" child from opaque to transparent over 12 s, restarting
	/// the tween from its beginning; nothing happens if goStill is gone by then.
	/// </summary>
	IEnumerator scStartCharaEffect ()
	{
		yield return new WaitForSeconds (1);
		if (goStill != null) {
			twaTmp = goStill.transform.FindChild ("op2").GetComponent<TweenAlpha> ();
			twaTmp.from = 1;
			twaTmp.to = 0;
			twaTmp.duration = 12;
			twaTmp.ResetToBeginning ();
			twaTmp.enabled = true;
		}
	}

	protected override void setBgCollider (string[] strArrArgs)
	{
		// Dispatches on the tapped collider's name; names with no case are ignored.
		switch (strArrArgs [0]) {
		case "ZmReizouko":
			AudioManager.instance._Play ("oepn_refrigerator");
			setBgZm ("BgZm03");
			break;
		case "tanaCol":
			AudioManager.instance._Play ("button");
			setBgZm ("BgZm02_tana");

			//かきすぎコリジョン
			string strKakusiItem = PlayerPrefs.GetString ("KakusiItem");
			// item20 appears only if the photo talk has played, the normal ending is cleared,
			// item20 is not yet held, and the first character of the saved "KakusiItem" string is
			// not "1".
			if (bFirstSyasinTalk && bNormalEndClear && !bItem20Get && strKakusiItem.Substring (0, 1) != "1") {
				goZmBg.transform.FindChild ("item20").gameObject.SetActive (true);
			}
			break;
		case "SyasinCol":
			AudioManager.instance._Play ("button");
			setBgZmZm ("BgZmZm02_syasin");
			break;
		// Tapping the zoomed photo closes the zoom, plays talk 52 and unlocks the shelf condition
		// above.
		case "BgZmZm02_syasin":
			resetBgZm ();
			ctrlTalk (52, true, true);
			bFirstSyasinTalk = true;
			break;
		case "item04":
			ctrlGetItem (new string[]{ "item4" });
			break;
		case "item20":
			AudioManager.instance._Play ("itemget");
			ctrlGetKakusiItem ("item20");
			break;
		case "hikidasiCol":
			// strSelectItemName holds the bare id, so "4" means item4 is selected; using it here
			// consumes item4 and refreshes the item box, while any other selection plays talk 62.
			if (strSelectItemName == "4") {
				AudioManager.instance._Play ("drawer_open");
				resetBgZm ();
				ctrlTalk (20, true, true);
				listStrItem.Remove ("item4");
				setItemBox ();
			} else {
				AudioManager.instance._Play ("button");
				ctrlTalk (62, true, true);
			}
			break;
		case "Morisio":
			if (!bMorisioTalk) {
				ctrlTalk (31, true, true);
				bMorisioTalk = true;
				PlayerPrefs.SetString ("MorisioTalk", "1");
			}
			break;
		case "ToNikai":
			ctrlTalk (61, true, true);
			break;
		case "ZmOsiire":
			AudioManager.instance._Play ("button");
			setBgZm ("BgZm04_osiire");
			break;
		case "fusuma1":
			// A tap while either door is open is ignored; the open door must first be closed
			// through "ReverthCol".
			if (!bFusuma1 && !bFusuma2) {
				AudioManager.instance._Play ("husuma");
				StartCoroutine ("scFusumaOpen1");
			}
			break;
		case "fusuma2":
			if (!bFusuma1 && !bFusuma2) {
				AudioManager.instance._Play ("husuma");
				StartCoroutine ("scFusumaOpen2");
			}
			break;
		case "ReverthCol":
			StartCoroutine ("scFusumaReverth");
			break;
		case "genkanCol":
			AudioManager.instance._Play ("button");
			setBgZm("BgZm05_genkan");
			break;
		}
	}

	/// <summary>
	/// Closes whichever door is open, checking the left one first; if neither flag is set, the else
	/// branch still reverses the right door. goAllNotActive stays on for one second meanwhile.
	/// </summary>
	IEnumerator scFusumaReverth()
	{
		GC_GameManager.goAllNotActive.SetActive (true);
		if (bFusuma1) {
			AudioManager.instance._Play("husuma");

			//左戸
			goZmBg.transform.FindChild ("fusuma1").gameObject.GetComponent<TweenPosition> ().PlayReverse ();
			bFusuma1 = false;
		} else {
			AudioManager.instance._Play("husuma");

			//右戸
			goZmBg.transform.FindChild ("fusuma2").gameObject.GetComponent<TweenPosition> ().PlayReverse ();
			bFusuma2 = false;
		}

		yield return new WaitForSeconds (1);
		GC_GameManager.goAllNotActive.SetActive (false);
	}

	IEnumerator scFusumaOpen1()
	{
		GC_GameManager.goAllNotActive.SetActive (true);
		// On the first open the tween is enabled so it plays from its start; later opens use
		// PlayForward.
		if (!bFirstFusuma1 && !bFusuma2) {
			//初回
			goZmBg.transform.FindChild ("fusuma1").gameObject.GetComponent<TweenPosition> ().enabled = true;
			bFirstFusuma1 = true;
		} else {
			//左戸
			goZmBg.transform.FindChild ("fusuma1").gameObject.GetComponent<TweenPosition> ().PlayForward ();
		}
		bFusuma1 = true;

		yield return new WaitForSeconds (1);
		GC_GameManager.goAllNotActive.SetActive (false);
	}

	IEnumerator scFusumaOpen2()
	{
		GC_GameManager.goAllNotActive.SetActive (true);
		if (!bFirstFusuma2) {
			//初回
			goZmBg.transform.FindChild ("fusuma2").gameObject.GetComponent<TweenPosition> ().enabled = true;
			bFirstFusuma2 = true;
		} else {
			//右戸
			goZmBg.transform.FindChild ("fusuma2").gameObject.GetComponent<TweenPosition> ().PlayForward ();
		}
		bFusuma2 = true;

		yield return new WaitForSeconds (1);
		GC_GameManager.goAllNotActive.SetActive (false);
	}

	protected override void resetBgZmOpt ()
	{
		// Leaving the zoom in view 4 clears all four door flags, so the next visit treats both
		// doors as closed and not yet opened; the tweens themselves are not rewound here.
		if (iNowBg == 4) {
			if (bFusuma1 || bFusuma2 || bFirstFusuma1 || bFirstFusuma2) {
				resetFusuma ();
			}
		}
	}

	void resetFusuma ()
	{
		bFusuma1 = false;
		bFusuma2 = false;
		bFirstFusuma1 = false;
		bFirstFusuma2 = false;
	}

	protected override void setQuestionAns (string[] strArrArgs)
	{
		// The question panel is destroyed before the answer is handled, and header-off is shown
		// again.
		Destroy (goQuestion);
		goQuestion = null;
		GC_GameManager.goHeaderOff.SetActive (true);
		AudioManager.instance._Play ("button");

		// The answer means something different per view: in view 4, Yes places item3 and plays
		// talk 55; in view 2, it picks talk 60 or talk 87.
		if (iNowBg == 4) {
			if (strArrArgs [0] == "Yes") {
				bMorisioPut = true;
				goBg.transform.FindChild ("Morisio/item3").gameObject.SetActive (true);
				goBg.transform.FindChild ("Morisio/item3").gameObject.GetComponent<UISprite> ().spriteName = "bg_washitsu3_2";
				listStrItem.Remove ("item3");
				setItemBox ();
				ctrlTalk (55, true, true);
			} else {
				// No in view 4 restores the footer that showQuestion hid.
				GC_GameManager.goParrent.SetActive (true);
			}
		}else if(iNowBg == 2){
			//キッチンに食べ物を出す
			if (strArrArgs [0] == "Yes") {
				ctrlTalk (60,true,true);
			}else{
				ctrlTalk (87,true,true);
			}
		}
	}

	protected override void showQuestion (string strQuestionNum)
	{
		// Hides the footer, then loads the panel by number, e.g. "3" loads "Question/Question3"
		// into goQuestion.
		GC_GameManager.goParrent.SetActive (false);
		GC_GameManager.goHeaderOff.SetActive (true);
		setBottomObj ("Question/Question" + strQuestionNum, ref goQuestion);
	}

	protected override void setItemTalkCommon (string strItemName)
	{
		//アイテムを探索時のみ使用する会話
		switch (strItemName) {
		case "item20":
			// These item talks pass false as the second argument, unlike the other talk calls in
			// this class.
			ctrlTalk (58, false, true);
			break;
		case "item4":
			ctrlTalk (57, false, true);
			break;
		}
	}

	protected override void setFooterBtnParamOpt()
	{
		// Binds arrows to target views: 3 and 2 link, then 2, 4, 5, 6 and 7 form a left-right
		// chain. Views 8, 10 and 11 lead back to 5 through the center button, 12 leads to 11, and
		// 9 leads left to 6 and right to 1. Buttons not bound for a view keep their old target,
		// and setFooterBtnOn hides them.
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
			MyLib.MyMethod.setBm(ref GC_GameManager.goRight,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"10"},false);
			break;
		case 9:
			MyLib.MyMethod.setBm(ref GC_GameManager.goLeft,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"6"},false);
			MyLib.MyMethod.setBm(ref GC_GameManager.goRight,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"1"},false);
			break;
		case 10:
			MyLib.MyMethod.setBm(ref GC_GameManager.goCenter,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"5"},false);
			break;
		case 11:
			MyLib.MyMethod.setBm(ref GC_GameManager.goCenter,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"5"},false);
			break;
		case 12:
			MyLib.MyMethod.setBm(ref GC_GameManager.goCenter,"moveView",MyLib.MyDT.EnumBtnTarget.SceneManager,new string[]{"11"},false);
			break;
		}
	}

	protected override void setFooterBtnOn()
	{
		// The end-of-stage lock is checked first, then zoom selection; either one hides the whole
		// footer before any per-view layout.
		if (bEndFooterMenuLock) {
			GC_GameManager.goParrent.SetActive (false);
			return;
		}
		if (GC_GameManager.bZmBgSelect) {
			GC_GameManager.goParrent.SetActive (false);
			return;
		}
		GC_GameManager.goParrent.SetActive (true);
		// Visibility per view matches the buttons bound in setFooterBtnParamOpt, except that view
		// 8 also binds the right button while hiding it.
		switch (iNowBg) {
		case 2:
			GC_GameManager.goLeft.SetActive (true);
			GC_GameManager.goRight.SetActive (true);
			GC_GameManager.goCenter.SetActive (false);
			break;
		case 3:
			GC_GameManager.goLeft.SetActive (false);
			GC_GameManager.goRight.SetActive (true);
			GC_GameManager.goCenter.SetActive (false);
			break;
		case 4:
			GC_GameManager.goLeft.SetActive (true);
			GC_GameManager.goRight.SetActive (true);
			GC_GameManager.goCenter.SetActive (false);
			break;
		case 5:
			GC_GameManager.goLeft.SetActive (true);
			GC_GameManager.goRight.SetActive (true);
			GC_GameManager.goCenter.SetActive (false);
			break;
		case 6:
			GC_GameManager.goLeft.SetActive (true);
			GC_GameManager.goRight.SetActive (true);
			GC_GameManager.goCenter.SetActive (false);
			break;
		case 7:
			GC_GameManager.goLeft.SetActive (true);
			GC_GameManager.goRight.SetActive (false);
			GC_GameManager.goCenter.SetActive (false);
			break;
		case 8:
			GC_GameManager.goLeft.SetActive (false);
			GC_GameManager.goRight.SetActive (false);
			GC_GameManager.goCenter.SetActive (true);
			break;
		case 9:
			GC_GameManager.goLeft.SetActive (true);
			GC_GameManager.goRight.SetActive (true);
			GC_GameManager.goCenter.SetActive (false);
			break;
		case 10:
			GC_GameManager.goLeft.SetActive (false);
			GC_GameManager.goRight.SetActive (false);
			GC_GameManager.goCenter.SetActive (true);
			break;
		case 11:
			GC_GameManager.goLeft.SetActive (false);
			GC_GameManager.goRight.SetActive (false);
			GC_GameManager.goCenter.SetActive (true);
			break;
		case 12:
			GC_GameManager.goLeft.SetActive (false);
			GC_GameManager.goRight.SetActive (false);
			GC_GameManager.goCenter.SetActive (true);
			break;
		}
	}

	protected override void setItemGousei(string[] strArrArgs)
	{
		// With no selected item this returns at once, before the selection marker is hidden.
		if(strSelectItemName == null || strSelectItemName == string.Empty)
		{
			return;
		}

		// Hides the selection highlight; GameObject.Find returns only active objects, so the
		// highlight must still be visible here.
		GameObject.Find ("select").SetActive (false);

		// strArrArgs[0] is the target's bare id, so item1 and item2 combine into item3 in either
		// order, e.g. target "1" with selected "2". Any other pair does nothing except clear the
		// selection.
		switch ("item"+ strArrArgs[0]) {
		case "item1":
			if (strSelectItemName == "2") {
				AudioManager.instance._Play("itemget");
				MyLib.MyMethod.setDestroyTag ("ItemIcon");
				Destroy (GameObject.Find ("ZmItem_item1(Clone)"));

				// item3 is added before the two inputs are removed, then placed at slot 0 and
				// shown in the zoom.
				listStrItem.Add ("item3");
				listStrItem.Remove ("item1");
				listStrItem.Remove ("item2");
				setItem ("item3",0);
				GC_GameManager.bZmItemSelect = false;

				GC_ItemManager.setZmItem ("item3");
				setItemTalkCommon ("item3");
				bItem3Get = true;
			}
			break;
		case "item2":
			if (strSelectItemName == "1") {
				AudioManager.instance._Play("itemget");
				MyLib.MyMethod.setDestroyTag ("ItemIcon");
				Destroy (GameObject.Find ("ZmItem_item2(Clone)"));

				listStrItem.Add ("item3");
				listStrItem.Remove ("item1");
				listStrItem.Remove ("item2");
				setItem ("item3",0);
				GC_GameManager.bZmItemSelect = false;

				GC_ItemManager.setZmItem ("item3");
				setItemTalkCommon ("item3");
				bItem3Get = true;
			}
			break;
		}

		// The selection is cleared whether or not a combination happened.
		strSelectItemName = string.Empty;
	}

	protected override bool moveViewEndOption()
	{
		// Returns true, after starting the delayed talk, only when item3 has been placed and the
		// current view is 2; it returns false otherwise.
		if (bMorisioPut && iNowBg == 2) {
			StartCoroutine ("scTimeLagTalk");
			return true;
		} else {
			return false;
		}
	}

	IEnumerator scTimeLagTalk()
	{
		// goAllNotActive is switched on for the 1-second lag and is not switched off in this
		// coroutine.
		GC_GameManager.goAllNotActive.SetActive (true);
		yield return new WaitForSeconds (1);
		ctrlTalk (56,true,true);
	}
}
