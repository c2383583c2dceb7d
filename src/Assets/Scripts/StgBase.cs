/*
 * Holds what every stage script shares. It sits on the SceneManager object beside GameManager and
 * ItemManager, plays the CSV talk, swaps background and zoom prefabs, keeps the item box and moves
 * to other scenes through the Load scene. Awake caches the sibling components and calls AwakeStg;
 * Start wires the talk, zoom and zoom-cancel buttons, registers the common sounds and calls
 * StartStg. A talk runs ctrlTalk, showTalk and one nextTalk per tap, and on its end row hands the
 * row's number to setEndTalkOption. The many empty virtual methods are the hooks each stage fills,
 * and iTalkRow, -1 while no talk is open, is the shared talk state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLib;

/********************
 * ステージ共通（Stg1～7、ED1・2、Profile1～3）
 * 会話CSVの列：番号,本文,終了(1),フェード(1),移動先の背景番号,次の会話番号
 ********************/
public class StgBase : MonoBehaviour {

	protected GameManager GC_GameManager;
	protected ItemManager GC_ItemManager;
	TypingText GC_TypingText;
	GameObject goBottomObj;

	//現在の背景番号
	public int iNowBg;

	//表示中のオブジェクト
	protected GameObject goBg;
	protected GameObject goZmBg;
	protected GameObject goZmZmBg;
	protected GameObject goStill;
	protected GameObject goQuestion;
	protected GameObject goTmp;
	protected GameObject goFadeInOut;
	protected GameObject goFadeInOut2;
	protected GameObject goEffect;
	protected TweenAlpha twaTmp;

	//所持アイテム、選択中アイテムの番号（item3なら"3"）
	public List<string> listStrItem = new List<string>();
	public string strSelectItemName = string.Empty;

	protected string strBeforBGMName;
	public bool bEndFooterMenuLock;
	public bool bNormalEndClear;

	//アイテム取得フラグ
	public bool bItem3Get, bItem4Get, bItem5Get, bItem6Get, bItem7Get, bItem8Get, bItem9Get, bItem10Get, bItem11Get;
	public bool bItem14Get, bItem15Get, bItem16Get, bItem17Get, bItem18Get, bItem20Get, bItem21Get, bItem22Get, bItem23Get, bItem24Get, bItem25Get;
	public bool bItem12Look, bItem13Look;

	//ダイヤル
	protected int iDaiyaruCounterOne, iDaiyaruCounterTwo, iDaiyaruCounterThree, iDaiyaruCounterFour;

	//会話データと表示中の行
	string[,] strArrTalk;
	/// <summary>
	/// -1 means no talk is open: nextTalk then ignores taps, and scAutoFadeMoveTalk takes any other
	/// value as a new talk having started.
	/// </summary>
	int iTalkRow = -1;
	/// <summary>
	/// Kept from the last ctrlTalk so that scAutoFadeMoveTalk knows whether to bring the header and
	/// footer back.
	/// </summary>
	bool bAutoHideBase;
	bool bAutoTalkHide;

	void Awake () {
		// All three lookups need GameManager on this same object, with uilFullLabel already set
		// before this Awake runs. BottomObj is found by name and must be active at that moment.
		GC_GameManager = gameObject.GetComponent<GameManager>();
		GC_ItemManager = gameObject.GetComponent<ItemManager>();
		GC_TypingText = GC_GameManager.uilFullLabel.GetComponent<TypingText>();
		goBottomObj = GameObject.Find("BottomObj");
		AwakeStg();
	}

	void Start () {
		//会話送り・アイテム拡大・拡大解除のボタン
		MyMethod.setBm(ref GC_GameManager.C_TalkObj.goParrent, "nextTalk");
		MyMethod.setBm(ref GC_GameManager.goTap, "ctrlZmItem");
		MyMethod.setBm(ref GC_GameManager.goZmBgCancel, "resetBgZm");
		//全ステージ共通の音（ステージ側で登録済みの名前はそちらが優先）
		AudioManager.instance._SetData("stage_title", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("itemget", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("choice", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("oepn_refrigerator", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("stage_BGM", enumSoundType.BGM, false, 1f, true);
		StartStg();
	}

	protected virtual void AwakeStg () {}
	protected virtual void StartStg () {}
	protected virtual IEnumerator scShowTitle (float fInterval, string strStgTitleNum) { yield break; }
	protected virtual void closePopUpOpt () {}

#region 会話

	/// <summary>
	/// The file name follows the number in AppManager; for example, stage 3 loads Csv/Stg3 from a
	/// Resources folder.
	/// </summary>
	protected void setCsvData () { loadCsv("Csv/Stg" + AppManager.instance.iChallengeStgNum); }
	protected void setEDCsvData () { loadCsv("Csv/ED" + AppManager.instance.iEndingNum); }
	protected void setProfileCsvData () { loadCsv("Csv/Profile" + AppManager.instance.iProfileNum); }

	void loadCsv (string strPath) {
		TextAsset taCsv = Resources.Load(strPath) as TextAsset;
		strArrTalk = MyCSV.CSVLoad(ref taCsv);
	}

	int getTalkRow (int iTalkNo) {
		// The search starts at row 1, so row 0 is skipped as the header. Column 0 is compared as
		// text, so a cell "05" does not match talk 5. The first matching row wins; with no match
		// the number is logged and -1 is returned.
		for (int i = 1; i < strArrTalk.GetLength(0); i++) {
			if (strArrTalk[i, 0] == iTalkNo.ToString()) return i;
		}
		Debug.Log("会話がありません:" + iTalkNo);
		return -1;
	}

	//会話開始 autoHideBase:フッター等を隠す autoTalkHide:終了時に会話窓を閉じる
	protected void ctrlTalk (int iTalkNo, bool autoHideBase = true, bool autoTalkHide = true) {
		int iRow = getTalkRow(iTalkNo);
		// An unknown talk number changes nothing: the window, footer and the current talk all stay
		// as they were.
		if (iRow < 0) return;
		bAutoHideBase = autoHideBase;
		bAutoTalkHide = autoTalkHide;
		if (autoHideBase) {
			GC_GameManager.goParrent.SetActive(false);
			GC_GameManager.goHeaderOff.SetActive(true);
		}
		GC_GameManager.C_TalkObj.goParrent.SetActive(true);
		showTalk(iRow);
	}

	void showTalk (int iRow) {
		iTalkRow = iRow;
		GC_GameManager.uilFullLabel.text = string.Empty;
		setTypingText(strArrTalk[iRow, 1]);
		// textshow is started only if it is not already being invoked, so a running typist simply
		// picks up the new text instead of being started twice.
		if (!GC_TypingText.IsInvoking("textshow")) GC_TypingText.textshow();
	}

	//文字送りを最初から（空なら止める）
	void setTypingText (string strText) {
		// Clearing the shown text and the counter restarts typing at the first character. An empty
		// message is how nextTalk recognises that the full line is already on screen.
		GC_TypingText.strMessageText = strText;
		GC_TypingText.strViewText = string.Empty;
		GC_TypingText.iTextQLen = 0;
	}

	//会話窓のタップ：文字送り中なら全文を出し、出ていれば次の行へ、最後の行なら終了
	void nextTalk () {
		if (iTalkRow < 0) return;
		// The first tap during typing shows the whole line at once: "@" becomes a line break and
		// "%" becomes strChoiceName, so "Hi %@ok" with choice A reads "Hi A" then "ok".
		if (GC_TypingText.strMessageText != string.Empty) {
			GC_GameManager.uilFullLabel.text = GC_TypingText.strMessageText.Replace("@", "\n").Replace("%", GC_GameManager.strChoiceName);
			setTypingText(string.Empty);
			return;
		}
		// Column 2 equal to "1" ends the talk. iTalkRow is cleared before the hook runs, so a talk
		// the hook starts is not overwritten. A talk must reach such a row, because otherwise the
		// next CSV row is read and the last row has none after it.
		if (strArrTalk[iTalkRow, 2] == "1") {
			int iEndRow = iTalkRow;
			iTalkRow = -1;
			if (bAutoTalkHide) GC_GameManager.C_TalkObj.goParrent.SetActive(false);
			setEndTalkOption(new string[]{ strArrTalk[iEndRow, 0] });
			return;
		}
		// The hook receives the next row's talk number before that row is shown.
		setNextTalkOpt(new string[]{ strArrTalk[iTalkRow + 1, 0] });
		showTalk(iTalkRow + 1);
	}

	protected virtual void setNextTalkOpt (string[] iTalkNo) {}
	protected virtual void setEndTalkOption (string[] strArrArg) {}

	//終了した行の指定（フェード・背景移動・次の会話）を行い、なければ操作を戻す
	IEnumerator scAutoFadeMoveTalk (string[] strArrArg) {
		// bAutoHideBase is copied before the one-frame wait, because a talk started in between
		// would overwrite it.
		int iRow = getTalkRow(int.Parse(strArrArg[0]));
		bool bHideBase = bAutoHideBase;
		yield return null;
		//終了時のロックはこの会話の終了にだけ効く
		bool bLock = bEndFooterMenuLock;
		bEndFooterMenuLock = false;
		// With the fade flag in column 3, the view moves in the middle of a 2 second fade: 1
		// second to cover, the move, then 1 second more before the fade object is destroyed.
		bool bFade = strArrTalk[iRow, 3] == "1";
		GameObject goFade = null;
		if (bFade) {
			GC_GameManager.goAllNotActive.SetActive(true);
			goFade = setBottomObj("Fade/FadeInOut");
			yield return new WaitForSeconds(1.0f);
		}
		if (!string.IsNullOrEmpty(strArrTalk[iRow, 4])) moveView(new string[]{ strArrTalk[iRow, 4] });
		if (bFade) {
			yield return new WaitForSeconds(1.0f);
			Destroy(goFade);
		}
		// A number in column 5 chains straight into that talk, which hides the base again by
		// default.
		if (!string.IsNullOrEmpty(strArrTalk[iRow, 5])) {
			ctrlTalk(int.Parse(strArrTalk[iRow, 5]));
			yield break;
		}
		// If a talk opened meanwhile, it keeps control. Otherwise input stays locked only when
		// bEndFooterMenuLock was set, and the header and footer return only if this talk had
		// hidden them.
		if (iTalkRow >= 0) yield break;
		GC_GameManager.goAllNotActive.SetActive(bLock);
		if (bHideBase) {
			GC_GameManager.goHeaderOff.SetActive(false);
			if (!bLock) setFooterBtnOn();
		}
	}

#endregion

#region 背景

	protected void setObjBg () {
		// The base prefab Bg/Bg{n} is always rebuilt first. Only the listed numbers also get a
		// stage hook, so for example 13 gets the base image alone.
		setObjBaseBg(iNowBg);
		switch (iNowBg) {
			case 1: setObjOpteBg1(); break;
			case 2: setObjOpteBg2(); break;
			case 3: setObjOpteBg3(); break;
			case 4: setObjOpteBg4(); break;
			case 5: setObjOpteBg5(); break;
			case 6: setObjOpteBg6(); break;
			case 7: setObjOpteBg7(); break;
			case 8: setObjOpteBg8(); break;
			case 9: setObjOpteBg9(); break;
			case 10: setObjOpteBg10(); break;
			case 11: setObjOpteBg11(); break;
			case 12: setObjOpteBg12(); break;
			case 20: setObjOpteBg20(); break;
			case 21: setObjOpteBg21(); break;
		}
	}

	void setObjBaseBg (int iBgNo) {
		// The previous background is destroyed before its replacement is made, so only one base
		// image exists after the frame ends.
		if (goBg != null) Destroy(goBg);
		setMiddleObj("Bg/Bg" + iBgNo, ref goBg);
	}
	protected void setObjBaseBg1 () { setObjBaseBg(1); }
	protected void setObjBaseBg2 () { setObjBaseBg(2); }
	protected void setObjBaseBg12 () { setObjBaseBg(12); }
	protected void setObjBaseBg20 () { setObjBaseBg(20); }
	protected void setObjBaseBg21 () { setObjBaseBg(21); }

	protected virtual void setObjOpteBg1 () {}
	protected virtual void setObjOpteBg2 () {}
	protected virtual void setObjOpteBg3 () {}
	protected virtual void setObjOpteBg4 () {}
	protected virtual void setObjOpteBg5 () {}
	protected virtual void setObjOpteBg6 () {}
	protected virtual void setObjOpteBg7 () {}
	protected virtual void setObjOpteBg8 () {}
	protected virtual void setObjOpteBg9 () {}
	protected virtual void setObjOpteBg10 () {}
	protected virtual void setObjOpteBg11 () {}
	protected virtual void setObjOpteBg12 () {}
	protected virtual void setObjOpteBg20 () {}
	protected virtual void setObjOpteBg21 () {}

	//背景移動（フッターの矢印・背景のコリジョンから）
	protected void moveView (string[] strArrArg) {
		int iMoveBg = int.Parse(strArrArg[0]);
		// A true from moveLockTalk cancels the move and leaves iNowBg unchanged. Otherwise the
		// background is rebuilt before the footer parameters and buttons are set for it.
		if (moveLockTalk(iMoveBg)) return;
		iNowBg = iMoveBg;
		setObjBg();
		setFooterBtnParamOpt();
		setFooterBtnOn();
		moveViewEndOption();
	}

	protected void moveViewDoor (string[] strArrArg) {
		AudioManager.instance._Play("door_open");
		moveView(strArrArg);
	}

	protected virtual bool moveLockTalk (int iMoveBg) { return false; }
	protected virtual bool moveViewEndOption () { return false; }
	protected virtual void setFooterBtnParamOpt () {}
	protected virtual void setFooterBtnOn () {}
	protected virtual void setBgCollider (string[] strArrArgs) {}

	//拡大表示
	protected void setBgZm (string strZmName) {
		setMiddleObj("BgZm/" + strZmName, ref goZmBg);
		GC_GameManager.bZmBgSelect = true;
		GC_GameManager.goZmBgCancel.SetActive(true);
		GC_GameManager.goParrent.SetActive(false);
	}

	protected void setBgZmZm (string strZmZmName) {
		setMiddleObj("BgZmZm/" + strZmZmName, ref goZmZmBg);
		GC_GameManager.bZmZmBgSelect = true;
	}

	//拡大解除：二段目から先に閉じる
	protected void resetBgZm () {
		// One tap closes only the second zoom level. The first level, its cancel button and the
		// footer return only on the next tap.
		if (goZmZmBg != null) {
			Destroy(goZmZmBg);
			goZmZmBg = null;
			GC_GameManager.bZmZmBgSelect = false;
			return;
		}
		if (goZmBg != null) {
			Destroy(goZmBg);
			goZmBg = null;
		}
		GC_GameManager.bZmBgSelect = false;
		GC_GameManager.goZmBgCancel.SetActive(false);
		resetBgZmOpt();
		setFooterBtnOn();
	}

	protected virtual void resetBgZmOpt () {}

	protected void setStill (string strStillName) {
		setBottomObj("Still/" + strStillName, ref goStill);
	}

	protected GameObject setMiddleObj (string strPrefabPath, ref GameObject goObj) {
		// The new object is written into the caller's field through ref. The old object is not
		// destroyed here, so callers that replace one must remove it themselves, as setObjBaseBg
		// does.
		goObj = MyMethod.setInstantiate(strPrefabPath);
		MyMethod.setParrent(ref goObj, ref GC_GameManager.goMiddleObj);
		return goObj;
	}

	protected GameObject setBottomObj (string strPrefabPath, ref GameObject goObj) {
		goObj = MyMethod.setInstantiate(strPrefabPath);
		MyMethod.setParrent(ref goObj, ref goBottomObj);
		return goObj;
	}

	/// <summary>
	/// For objects the caller does not keep in a field, such as a fade; the new object is still
	/// returned.
	/// </summary>
	protected GameObject setBottomObj (string strPrefabPath) {
		GameObject goObj = null;
		return setBottomObj(strPrefabPath, ref goObj);
	}

#endregion

#region アイテム

	//アイテム欄を所持アイテムで作り直す
	protected void setItemBox () {
		// Destroys every icon tagged ItemIcon and clears all slots, then rebuilds from the start
		// of listStrItem up to iItemMaxNum. For example, with 7 items and a maximum of 6, the
		// seventh is not shown. The selection is reset each time.
		MyMethod.setDestroyTag("ItemIcon");
		for (int i = 0; i < GC_ItemManager.strArrItemHave.Length; i++) {
			GC_ItemManager.strArrItemHave[i] = null;
			GC_ItemManager.iArrItemChoice[i] = 0;
			GC_GameManager.goArrItemSelectBg[i].SetActive(false);
		}
		for (int i = 0; i < listStrItem.Count && i < GC_GameManager.iItemMaxNum; i++) {
			setItem(listStrItem[i], i);
		}
		strSelectItemName = string.Empty;
		GC_GameManager.bItemSelect = false;
	}

	//iItemNo番目の枠にアイコンを置く
	protected void setItem (string strItemName, int iItemNo) {
		GameObject goIcon = MyMethod.setInstantiate("ItemIcon/ItemIcon_" + strItemName);
		MyMethod.setParrent(ref goIcon, ref GC_GameManager.goHeader, Vector3.one, GC_ItemManager.v3ArrIconPosition[iItemNo]);
		// The icon's button passes the 1-based slot, so slot 0 sends "1".
		MyMethod.setBm(ref goIcon, "setItemSelect", MyDT.EnumBtnTarget.SceneManager, new string[]{ (iItemNo + 1).ToString() });
		GC_ItemManager.strArrItemHave[iItemNo] = strItemName;
		GC_ItemManager.goArrItemIcon[iItemNo] = goIcon;
		GC_ItemManager.iArrItemChoice[iItemNo] = 0;
		GC_ItemManager.iItemGetLastNo = iItemNo + 1;
		if (!GC_ItemManager.chkTargetItemGet(strItemName)) {
			// A first-time item is written into the first null slot of strArrItemGet, so that
			// array needs a free slot left.
			GC_ItemManager.strArrItemGet[System.Array.IndexOf(GC_ItemManager.strArrItemGet, null)] = strItemName;
		}
	}

	//アイコンのタップ：選択、選択中ならもう一度で解除
	void setItemSelect (string[] strArrArg) {
		// The argument is the 1-based slot, and empty slots are ignored. Tapping the chosen item
		// again unselects it; otherwise all others are switched off first. Only the digits are
		// kept, so "item3" gives "3".
		string strItemName = GC_ItemManager.strArrItemHave[int.Parse(strArrArg[0]) - 1];
		if (string.IsNullOrEmpty(strItemName)) return;
		AudioManager.instance._Play("button");
		if (GC_ItemManager.chkTargetItemChoice(strItemName)) {
			GC_ItemManager.setItemChoiceOnOff(strArrArg, false);
			strSelectItemName = string.Empty;
			GC_GameManager.bItemSelect = false;
			return;
		}
		GC_ItemManager.setOtherItemChoiceoff(strItemName);
		GC_ItemManager.setItemChoiceOnOff(strArrArg, true);
		strSelectItemName = strItemName.Replace("item", "");
		GC_GameManager.bItemSelect = true;
	}

	//拡大ボタン：選択中のアイテムを拡大、拡大中なら閉じる
	void ctrlZmItem () {
		// The tap button toggles: while an item is zoomed it closes the zoom and restores the
		// footer. Otherwise it zooms the selected item, whose tap then calls setItemGousei with
		// the item's digits.
		if (GC_GameManager.bZmItemSelect) {
			GC_ItemManager.execZmItemOut();
			GC_GameManager.bZmItemSelect = false;
			GC_GameManager.goOverRay.SetActive(false);
			GC_GameManager.goTap.GetComponent<UISprite>().spriteName = "play_zoom";
			setFooterBtnOn();
			return;
		}
		if (!GC_GameManager.bItemSelect || strSelectItemName == string.Empty) return;
		string strItemName = "item" + strSelectItemName;
		GC_ItemManager.setZmItem(strItemName);
		MyMethod.setBm(ref GC_ItemManager.goZmItem, "setItemGousei", MyDT.EnumBtnTarget.SceneManager, new string[]{ strSelectItemName });
		GC_GameManager.goZmItemBg.SetActive(true);
		GC_GameManager.bZmItem = true;
		chkLookItem();
		setItemTalkCommon(strItemName);
	}

	protected virtual void chkLookItem () {}
	protected virtual void setItemTalkCommon (string strItemName) {}
	protected virtual void setItemGousei (string[] strArrArgs) {}

	protected void ctrlGetItem (string[] strArrArg) {
		// Every object tagged Item in the scene is removed. The name is added even if already
		// held, and the box is rebuilt.
		MyMethod.setDestroyTag("Item");
		AudioManager.instance._Play("itemget");
		listStrItem.Add(strArrArg[0]);
		setItemGetFlg(strArrArg[0]);
		setItemBox();
	}

	//隠しアイテム：KakusiItemのN-20桁目
	protected void ctrlGetKakusiItem (string strItemName) {
		// The saved string is padded with '0' to 6 characters, so item20 to item25 map to indexes
		// 0 to 5. For example, nothing saved plus item22 gives "001000".
		char[] cArrKakusi = PlayerPrefs.GetString("KakusiItem").PadRight(6, '0').ToCharArray();
		cArrKakusi[int.Parse(strItemName.Replace("item", "")) - 20] = '1';
		PlayerPrefs.SetString("KakusiItem", new string(cArrKakusi));
		PlayerPrefs.Save();
		setItemGetFlg(strItemName);
		setItemTalkCommon(strItemName);
	}

	void setItemGetFlg (string strItemName) {
		// The field is looked up as public on the actual stage type. A name without a matching
		// field, such as item12, is skipped without error.
		System.Reflection.FieldInfo fi = GetType().GetField("bItem" + strItemName.Replace("item", "") + "Get");
		if (fi != null) fi.SetValue(this, true);
	}

#endregion

#region 質問・演出・遷移

	protected virtual void showQuestion (string strQuestionNum) {
		setBottomObj("Question/Question" + strQuestionNum, ref goQuestion);
	}
	protected virtual void setQuestionAns (string[] strArrArgs) {}

	//画面の揺れ
	protected void startVibe (float fInterval, float fTime) {
		StartCoroutine(scVibe(fInterval, fTime));
	}

	IEnumerator scVibe (float fInterval, float fTime) {
		Vector3 v3Pos = GC_GameManager.goMiddleObj.transform.localPosition;
		// fInterval must be above zero. For example, 0.05 and 0.5 give 10 shakes of up to 10 units
		// each way, after which the saved position is put back.
		for (float f = 0; f < fTime; f += fInterval) {
			GC_GameManager.goMiddleObj.transform.localPosition = new Vector3(v3Pos.x + Random.Range(-10f, 10f), v3Pos.y + Random.Range(-10f, 10f), v3Pos.z);
			yield return new WaitForSeconds(fInterval);
		}
		GC_GameManager.goMiddleObj.transform.localPosition = v3Pos;
	}

	//クリア：到達ステージを保存してリザルトへ
	IEnumerator scGoToResult () {
		// The saved clear only ever rises: with stage 3 cleared, finishing stage 2 leaves it at 3.
		if (PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum) {
			PPManager.instance.setPP("ClearStgNum", AppManager.instance.iChallengeStgNum);
		}
		yield return StartCoroutine(scFadeIn("Result"));
	}

	protected void startGameOver () {
		StartCoroutine(scFadeIn("GameOver"));
	}

	protected IEnumerator scGoToEnding (string strEndingFlg, int iEndingNum) {
		PlayerPrefs.SetString("EndingFlg", strEndingFlg);
		PlayerPrefs.Save();
		AppManager.instance.bEndingFlg = true;
		// iEndingNum is what setEDCsvData turns into Csv/ED{n} once the Game scene reloads.
		AppManager.instance.iEndingNum = iEndingNum;
		yield return StartCoroutine(scFadeIn("Game"));
	}

	IEnumerator scFadeIn (string strNextScene) {
		// Input is locked, a fade-out prefab is placed, and the last BGM is faded out over 1
		// second. After 2 seconds the target goes into strLoadScene and the Load scene opens.
		GC_GameManager.goAllNotActive.SetActive(true);
		setBottomObj("Fade/FadeOut");
		AudioManager.instance._StopEffect(strBeforBGMName, 1f);
		yield return new WaitForSeconds(2.0f);
		AppManager.instance.strLoadScene = strNextScene;
		AppManager.instance.setMoveScene("Load");
	}

#endregion
}
