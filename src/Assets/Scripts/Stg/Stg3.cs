/*
 * Runs stage 3 as a StgBase subclass by filling in its hooks. StartStg registers sound effects,
 * restores two flags from PlayerPrefs and starts scShowTitle, which ends by starting talk 1. Taps
 * come into setBgCollider by collider name and lead to zoom views, talks, item pickups or
 * coroutines that tween the "fusuma1" and "fusuma2" objects. Talk ends and talk advances come back
 * through setEndTalkOption and setNextTalkOpt, keyed by the talk number as a string. The private
 * bool fields carry the puzzle order between these hooks, and most coroutines activate
 * GC_GameManager.goAllNotActive while they animate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MyLib;

public class Stg3 : StgBase
{
    /// <summary>
    /// True while "fusuma1" has been tweened forward and not yet reversed; the tap cases for
    /// fusuma1 and fusuma2 only act when both this and bFusuma2 are false.
    /// </summary>
    private bool bFusuma1 = false;
    private bool bFusuma2 = false;
    /// <summary>
    /// Records whether the fusuma1 TweenPosition has already been enabled once in the current zoom,
    /// so later opens call PlayForward instead; resetFusuma clears it.
    /// </summary>
    private bool bFirstFusuma1 = false;
    private bool bFirstFusuma2 = false;
    /// <summary>
    /// Set by any answer other than "Yes" to the bg 4 question; moveViewEndOption uses it once, on
    /// the next arrival at bg 6.
    /// </summary>
    private bool bOfudaGimikClear = false;
    /// <summary>
    /// Armed at bg 6 together with bYokusouTapPossible and cleared when talk 37 starts on arrival
    /// at bg 7.
    /// </summary>
    private bool bSenmenjyoTalk = false;
    /// <summary>
    /// Keeps the "water" object from being shown again on later visits to bg 7, after YokusouWater
    /// has hidden it.
    /// </summary>
    private bool bYokusouTap = false;
    /// <summary>
    /// Mirrors the PlayerPrefs key "MorisioTalk", so talk 91 plays only once across sessions and
    /// talk 44 plays after that.
    /// </summary>
    private bool bMorisioTalk = false;
    private bool bYokusouTapPossible = false;
    private bool bFirstItem6GetTalk = false;
    /// <summary>
    /// Steps of the fusuma1 sequence after the door is open: bFusumaOpenTalk (talk 55), then
    /// bScFusumaOpen1Onnanoko (talk 60), then bScFusumaOpen1OnnanokoInai (talk 66).
    /// </summary>
    private bool bFusumaOpenTalk = false;
    private bool bScFusumaOpen1Onnanoko = false;
    private bool bScFusumaOpen1OnnanokoInai = false;
    /// <summary>
    /// Set only by using item "6" on the ToRyousin collider; it changes how ToRyousin, ZmOsiire and
    /// fusuma1 respond.
    /// </summary>
    private bool bRyousinSinsituOpen = false;

	protected override void AwakeStg()
	{
	}

	/// <summary>
	/// Sets up the stage before the title sequence: starting background, sounds, CSV data and
	/// footer buttons.
	/// </summary>
	protected override void StartStg()
    {
        // Must be set before setFooterBtnParamOpt below, which binds the footer buttons according
        // to iNowBg.
        this.iNowBg = 2;
        // Registers by name the sound effects that later _Play calls in this class use, such as
        // "husuma", "door_open" and "drain_water".
        AudioManager.instance._SetData("dota_dota", enumSoundType.SE, false, 1f, true);
        AudioManager.instance._SetData("drawer_open", enumSoundType.SE, false, 1f, true);
        AudioManager.instance._SetData("drain_water", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("door_open", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("door_close", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("girl_appear", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("husuma", enumSoundType.SE, false, 1f, false);

        this.setCsvData();

        // The header stays hidden during the title; scShowTitle turns it back on.
        GC_GameManager.goHeader.SetActive(false);
        this.setFooterBtnParamOpt();

        // GetString returns an empty string for a missing key, so on a first run both flags keep
        // their default false.
        if (PlayerPrefs.GetString("MorisioTalk") == "1")
        {
            this.bMorisioTalk = true;
        }

        if (PlayerPrefs.GetString("EndingFlg") == "NormalEnd")
        {
            this.bNormalEndClear = true;
        }

        // Shows the title for 6 s. Together with the 2 s and 6 s waits inside the coroutine, talk
        // 1 starts about 14 s after StartStg.
        base.StartCoroutine(scShowTitle(6f, "03"));
    }

    /// <summary>
    /// Plays the stage intro: waits, shows the title sprite for fInterval seconds, restores header
    /// and background, fades in, then unblocks input, starts the BGM and starts talk 1.
    /// </summary>
    protected override IEnumerator scShowTitle(float fInterval, string strStgTitleNum)
    {
        yield return new WaitForSeconds(2.0f);
        AudioManager.instance._Play("stage_title");
        GC_GameManager.goStgTitle.SetActive(true);
        // With strStgTitleNum "03" this picks the sprite "stagetitle03".
        GC_GameManager.goStgTitle.GetComponent<UISprite>().spriteName = "stagetitle" + strStgTitleNum;
        yield return new WaitForSeconds(fInterval);
        GC_GameManager.goStgTitle.SetActive(false);
        GC_GameManager.goHeader.SetActive(true);
        this.iNowBg = 2;
        this.setObjBg();
        GC_GameManager.goFadeIn.GetComponent<TweenAlpha>().enabled = true;
        yield return new WaitForSeconds(6.0f);

        if (!AppManager.instance.bkakinNoAd)
        {
            GC_GameManager.goNativeAd.SetActive(true);
        }

        // Input stays blocked until the whole intro is finished.
        GC_GameManager.goAllNotActive.SetActive(false);
        AudioManager.instance._Play("stage_BGM");
        this.ctrlTalk(1, true, true);
    }

    /// <summary>
    /// Waits 6 s and then starts talk 1, the same ending as scShowTitle but without the title.
    /// </summary>
    private IEnumerator scFirstAction()
    {
        yield return new WaitForSeconds(6.0f);
        this.ctrlTalk(1, true, true);
    }

    /// <summary>
    /// Closing any pop-up in this stage starts talk 1 again.
    /// </summary>
    protected override void closePopUpOpt()
    {
        this.ctrlTalk(1, true, true);
    }

    protected override void setObjOpteBg1()
    {
    }

    protected override void setObjOpteBg2()
    {
    }

    protected override void setObjOpteBg3()
    {
    }

    /// <summary>
    /// On bg 4 the Morisio item3 sprite is shown, and the fusuma flags are cleared so the next open
    /// takes the first-play branch, which enables the tween.
    /// </summary>
    protected override void setObjOpteBg4()
    {
        goBg.transform.FindChild("Morisio/item3").gameObject.SetActive(true);
        goBg.transform.FindChild("Morisio/item3").gameObject.GetComponent<UISprite>().spriteName = "bg_washitsu1_3";
        this.resetFusuma();
    }

    private void resetFusuma()
    {
        this.bFusuma1 = false;
        this.bFusuma2 = false;
        this.bFirstFusuma1 = false;
        this.bFirstFusuma2 = false;
    }

    protected override void setObjOpteBg5()
    {
    }

    protected override void setObjOpteBg6()
    {
    }

    /// <summary>
    /// Shows bg 7 objects once the sequence at bg 6 has set bYokusouTapPossible. Example: on the
    /// first visit after that, both water and Key appear; on later visits only Key appears, and
    /// only until item6 is picked up.
    /// </summary>
    protected override void setObjOpteBg7()
    {
        if (!this.bYokusouTap && this.bYokusouTapPossible)
        {
            goBg.transform.FindChild("water").gameObject.SetActive(true);
            this.bYokusouTap = true;
        }

        if (this.bYokusouTapPossible && !this.bItem6Get)
        {
            goBg.transform.FindChild("Key").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reacts to the end of a talk by its number in strArrArg[0]. scAutoFadeMoveTalk starts for
    /// every talk, before the switch.
    /// </summary>
    protected override void setEndTalkOption(string[] strArrArg)
    {
        base.StartCoroutine("scAutoFadeMoveTalk", strArrArg);

        switch (strArrArg[0])
        {
            // Talk 15 ends in game over, and the footer stays locked.
            case "15":
                this.startGameOver();
                this.bEndFooterMenuLock = true;
                break;

            // Talk 115 is started by tapping item05; when it ends, question 2 opens with the
            // footer locked until setQuestionAns unlocks it.
            case "115":
                this.showQuestion("2");
                GC_GameManager.goOverRay.SetActive(false);
                GC_GameManager.goZmBgCancel.SetActive(false);
                this.bEndFooterMenuLock = true;
                break;

            // Ending the item6 pickup talk (118) chains talk 49 only on bg 7 and only once.
            case "118":
                if (this.bItem6Get && (this.iNowBg == 7) && !this.bFirstItem6GetTalk)
                {
                    this.ctrlTalk(49, true, true);
                    this.bFirstItem6GetTalk = true;
                    this.bEndFooterMenuLock = true;
                }
                break;

            // With a normal ending already cleared, the result screen needs the second character
            // of the stored hidden-item string to be "1". Example: "01" passes, "00" returns
            // early. Substring(1, 1) needs the stored string to be at least two characters long.
            case "84":
                string strKakusiItem = PlayerPrefs.GetString("KakusiItem");

                if (this.bNormalEndClear)
                {
                    if (strKakusiItem.Substring(1, 1) != "1")
                    {
                        // This early return also skips the still-image and full-body cleanup
                        // below.
                        return;
                    }
                }

                base.StartCoroutine("scGoToResult");
                break;

            // Talk 127 is the talk setItemTalkCommon assigns to item21; it leads to the result
            // screen.
            case "127":
                base.StartCoroutine("scGoToResult");
                break;
        }

        // For every talk end that does not return early, any still image is destroyed and the
        // full-body image is hidden.
        if (this.goStill != null)
        {
            GameObject.Destroy(this.goStill);
            this.goStill = null;
        }

        if (GC_GameManager.goFullBody.activeSelf)
        {
            GC_GameManager.goFullBody.SetActive(false);
        }
    }

    /// <summary>
    /// Runs on each talk advance. Talk 13 reveals haikei3, and talk 113 calls startVibe with 0.02f
    /// and 0.5f.
    /// </summary>
    protected override void setNextTalkOpt(string[] iTalkNo)
    {
        switch (iTalkNo[0])
        {
            case "13":
                goBg.transform.FindChild("haikei3").gameObject.SetActive(true);
                break;

            case "113":
                this.startVibe(0.02f, 0.5f);
                break;
        }
    }

    /// <summary>
    /// After 1 s, fades the "op2" child of the still from alpha 1 to 0 over 12 s. ResetToBeginning
    /// makes a replayed fade start again from 1.
    /// </summary>
    private IEnumerator scStartCharaEffect()
    {
        yield return new WaitForSeconds(1f);

        // goStill can be destroyed by setEndTalkOption during the wait, so it is checked after the
        // delay.
        if (this.goStill != null)
        {
            this.twaTmp = this.goStill.transform.FindChild("op2").GetComponent<TweenAlpha>();
            this.twaTmp.from = 1f;
            this.twaTmp.to = 0f;
            this.twaTmp.duration = 12f;
            this.twaTmp.ResetToBeginning();
            this.twaTmp.enabled = true;
        }
    }

    /// <summary>
    /// Clears any fusuma state when a zoom closes on bg 4, so a later zoom starts with both objects
    /// treated as closed and unplayed.
    /// </summary>
    protected override void resetBgZmOpt()
    {
        if (this.iNowBg == 4)
        {
            if (this.bFusuma1 || this.bFusuma2 || this.bFirstFusuma1 || this.bFirstFusuma2)
            {
                this.resetFusuma();
            }
        }
    }

    /// <summary>
    /// Dispatches a tap by the collider name in strArrArgs[0]; names that match no case do nothing.
    /// </summary>
    protected override void setBgCollider(string[] strArrArgs)
    {
        switch (strArrArgs[0])
        {
            case "ZmReizouko":
                AudioManager.instance._Play("oepn_refrigerator");
                this.setBgZm("BgZm03");
                break;

            case "tanaCol":
                AudioManager.instance._Play("button");
                this.setBgZm("BgZm02_tana");
                break;

            case "SyasinCol":
                AudioManager.instance._Play("button");
                this.setBgZmZm("BgZmZm02_syasin");
                break;

            case "BgZmZm04_syasin":
                this.resetBgZm();
                this.ctrlTalk(110, true, true);
                break;

            case "item04":
                this.ctrlGetItem(new string[] { "item4" });
                break;

            // Matched on purpose so this collider does nothing.
            case "hikidasiCol":
                break;

            // The first tap, across sessions, plays talk 91 and saves the flag; every later tap
            // plays talk 44.
            case "Morisio":
                if (!this.bMorisioTalk)
                {
                    this.ctrlTalk(91, true, true);
                    this.bMorisioTalk = true;
                    PlayerPrefs.SetString("MorisioTalk", "1");
                }
                else
                {
                    this.ctrlTalk(44, true, true);
                }
                break;

            // Opens the BgZm04_osiire zoom and sets up its children from the current flags.
            case "ZmOsiire":
                AudioManager.instance._Play("button");
                this.setBgZm("BgZm04_osiire");

                // bItem5Get is set by setQuestionAns, so item05 disappears once the question has
                // been answered with anything but "Yes".
                if (this.bItem5Get)
                {
                    goZmBg.transform.FindChild("item05").gameObject.SetActive(false);
                }
                else
                {
                    goZmBg.transform.FindChild("item05").gameObject.SetActive(true);
                }

                // After the door opens, fusuma1 is moved to x 51.19 and the tween's from.x is set
                // to match, so the tween starts from, and reverses back to, that offset and does
                // not jump to its old start.
                if (this.bRyousinSinsituOpen)
                {
                    goZmBg.transform.FindChild("fusuma1").localPosition = new Vector3(51.19f, 0f, 0f);
                    goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().from.x = 51.19f;
                }

                string strKakusiItem = PlayerPrefs.GetString("KakusiItem");

                // item21 appears only when a normal ending is cleared, its hidden-item flag is not
                // yet "1", and the OnnanokoInai step has run.
                if (this.bNormalEndClear)
                {
                    if (strKakusiItem.Substring(1, 1) != "1" && this.bScFusumaOpen1OnnanokoInai)
                    {
                        goZmBg.transform.FindChild("item21").gameObject.SetActive(true);
                    }
                }

                break;

            // Only one of the two objects can be open at a time. After the door opens, successive
            // taps run: talk 55 (needs item5), then scFusumaOpen1Onnanoko, then
            // scFusumaOpen1OnnanokoInai, and after that the plain open below.
            case "fusuma1":
                if (!this.bFusuma1 && !this.bFusuma2)
                {
                    if (this.bRyousinSinsituOpen)
                    {
                        if (this.bItem5Get && !this.bFusumaOpenTalk)
                        {
                            this.ctrlTalk(55, true, true);
                            this.bFusumaOpenTalk = true;
                            // This break leaves the switch, so the plain open and its sound are
                            // skipped for these steps.
                            break;
                        }
                        else if (this.bFusumaOpenTalk && !this.bScFusumaOpen1Onnanoko)
                        {
                            base.StartCoroutine("scFusumaOpen1Onnanoko");
                            break;
                        }
                        else if (this.bFusumaOpenTalk && this.bScFusumaOpen1Onnanoko && !this.bScFusumaOpen1OnnanokoInai)
                        {
                            base.StartCoroutine("scFusumaOpen1OnnanokoInai");
                            break;
                        }
                    }

                    AudioManager.instance._Play("husuma");
                    base.StartCoroutine("scFusumaOpen1");
                }
                break;

            case "fusuma2":
                if (!this.bFusuma1 && !this.bFusuma2)
                {
                    AudioManager.instance._Play("husuma");
                    base.StartCoroutine("scFusumaOpen2");
                }
                break;

            // Closes whichever object is open, trying fusuma1 first.
            case "ReverthCol":
                base.StartCoroutine("scFusumaReverth");
                break;

            // Talk 115's end opens question 2. Objects tagged ItemZm are destroyed at once.
            case "item05":
                this.ctrlTalk(115, true, true);
                MyMethod.setDestroyTag("ItemZm");
                break;

            case "water":
                base.StartCoroutine("YokusouWater");
                break;

            // Picking up item6 leads to talk 118 through setItemTalkCommon, and that talk's end
            // may chain talk 49.
            case "key":
                this.ctrlGetItem(new string[] { "item6" });
                break;

            // Once open, this collider only moves to view 9. Before that, it opens only when item
            // "6" is selected; opening uses up item6 from listStrItem and clears the selection and
            // the select marker.
            case "ToRyousin":
                if (this.bRyousinSinsituOpen)
                {
                    this.moveViewDoor(new string[] { "9" });
                }
                else
                {
                    if ((this.strSelectItemName == "6") && !this.bRyousinSinsituOpen)
                    {
                        AudioManager.instance._Play("door_open");
                        this.bRyousinSinsituOpen = true;
                        this.ctrlTalk(123, true, true);
                        // The item is removed from listStrItem before setItemBox redraws the item
                        // box, so item6 no longer shows.
                        GameObject.Find("select").gameObject.SetActive(false);
                        GC_GameManager.bItemSelect = false;
                        this.strSelectItemName = string.Empty;
                        this.listStrItem.Remove("item6");
                        this.setItemBox();
                    }
                    else
                    {
                        AudioManager.instance._Play("door_close");
                        this.ctrlTalk(122, true, true);
                    }
                }
                break;

            case "ToNikai":
                this.moveView(new string[] { "8" });
                break;

            // This door never opens: it always plays the closed-door sound and talk 122.
            case "ToOtouto":
                AudioManager.instance._Play("door_close");
                this.ctrlTalk(122, true, true);
                break;

            case "item21":
                AudioManager.instance._Play("itemget");
                this.ctrlGetKakusiItem("item21");
                break;

            case "genkanCol":
                AudioManager.instance._Play("button");
                this.setBgZm("BgZm05_genkan");
                break;
        }
    }

    /// <summary>
    /// Animates draining over about 2.5 s: two sprite swaps 0.5 s apart, an alpha tween, then it
    /// hides the object and restores input.
    /// </summary>
    private IEnumerator YokusouWater()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        AudioManager.instance._Play("drain_water");
        yield return new WaitForSeconds(0.5f);
        goBg.transform.FindChild("water").gameObject.GetComponent<UISprite>().spriteName = "bg_bathroom1_water2";
        yield return new WaitForSeconds(0.5f);
        goBg.transform.FindChild("water").gameObject.GetComponent<UISprite>().spriteName = "bg_bathroom1_water3";
        yield return new WaitForSeconds(0.5f);
        goBg.transform.FindChild("water").gameObject.GetComponent<TweenAlpha>().enabled = true;
        yield return new WaitForSeconds(1f);
        goBg.transform.FindChild("water").gameObject.SetActive(false);
        GC_GameManager.goAllNotActive.SetActive(false);
    }

    /// <summary>
    /// Handles a question answer. The question and any zoom are destroyed first, so the branches
    /// below run with no zoom open.
    /// </summary>
    protected override void setQuestionAns(string[] strArrArgs)
    {
        GameObject.Destroy(this.goQuestion);
        this.goQuestion = null;
        GC_GameManager.goHeaderOff.SetActive(true);

        if (this.goZmBg != null)
        {
            GameObject.Destroy(this.goZmBg);
            this.goZmBg = null;
        }

        AudioManager.instance._Play("button");

        if (this.iNowBg == 4)
        {
            // Only the exact string "Yes" replays talk 11; any other answer clears the gimmick and
            // prepares the bg 6 talk in moveViewEndOption.
            if (strArrArgs[0] == "Yes")
            {
                this.ctrlTalk(11, true, true);
            }
            else
            {
                this.ctrlTalk(21, true, true);
                this.bOfudaGimikClear = true;
                // Marks item5 as obtained directly, which hides item05 in ZmOsiire and enables
                // talk 55 on fusuma1.
                this.bItem5Get = true;
                // Releases the footer lock that the end of talk 115 set.
                this.bEndFooterMenuLock = false;
                GC_GameManager.bZmBgSelect = false;
                this.resetFusuma();
            }
        }
    }

    /// <summary>
    /// Hides the footer and loads the prefab "Question/Question" + number into goQuestion. Example:
    /// "2" loads "Question/Question2".
    /// </summary>
    protected override void showQuestion(string strQuestionNum)
    {
        GC_GameManager.goParrent.SetActive(false);
        GC_GameManager.goHeaderOff.SetActive(true);
        this.setBottomObj("Question/Question" + strQuestionNum, ref this.goQuestion);
    }

    /// <summary>
    /// Maps an obtained item to its talk. Names with no case, such as "item3" from setItemGousei,
    /// play no talk.
    /// </summary>
    protected override void setItemTalkCommon(string strItemName)
    {
        switch (strItemName)
        {
            case "item21":
                this.ctrlTalk(127, false, true);
                break;

            case "item4":
                this.ctrlTalk(57, false, true);
                break;

            case "item6":
                this.ctrlTalk(118, false, true);
                break;
        }
    }

    /// <summary>
    /// Binds the footer buttons to moveView targets for the current view. Bg 2 leads left to 3 and
    /// right to 4, bgs 4 to 7 form a left-right chain, and 8 to 12 use only the center button.
    /// Buttons left unbound here are hidden by setFooterBtnOn.
    /// </summary>
    protected override void setFooterBtnParamOpt()
    {
        switch (this.iNowBg)
        {
            case 2:
                MyMethod.setBm(ref GC_GameManager.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "3" }, false);
                MyMethod.setBm(ref GC_GameManager.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "4" }, false);
                break;

            case 3:
                MyMethod.setBm(ref GC_GameManager.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "2" }, false);
                break;

            case 4:
                MyMethod.setBm(ref GC_GameManager.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "2" }, false);
                MyMethod.setBm(ref GC_GameManager.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "5" }, false);
                break;

            case 5:
                MyMethod.setBm(ref GC_GameManager.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "4" }, false);
                MyMethod.setBm(ref GC_GameManager.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "6" }, false);
                break;

            case 6:
                MyMethod.setBm(ref GC_GameManager.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "5" }, false);
                MyMethod.setBm(ref GC_GameManager.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "7" }, false);
                break;

            case 7:
                MyMethod.setBm(ref GC_GameManager.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "6" }, false);
                break;

            case 8:
                MyMethod.setBm(ref GC_GameManager.goCenter, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "5" }, false);
                MyMethod.setBm(ref GC_GameManager.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "11" }, false);
                break;

            case 9:
                MyMethod.setBm(ref GC_GameManager.goCenter, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "8" }, false);
                break;

            case 10:
                MyMethod.setBm(ref GC_GameManager.goCenter, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "8" }, false);
                break;

            case 11:
                MyMethod.setBm(ref GC_GameManager.goCenter, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "8" }, false);
                break;

            case 12:
                MyMethod.setBm(ref GC_GameManager.goCenter, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[] { "11" }, false);
                break;
        }
    }

    /// <summary>
    /// Hides the whole footer while locked or while a zoom is selected. Otherwise it shows exactly
    /// the buttons that setFooterBtnParamOpt bound for this view.
    /// </summary>
    protected override void setFooterBtnOn()
    {
        if (this.bEndFooterMenuLock)
        {
            GC_GameManager.goParrent.SetActive(false);
            return;
        }
        else if (GC_GameManager.bZmBgSelect)
        {
            GC_GameManager.goParrent.SetActive(false);
            return;
        }
        else
        {
            GC_GameManager.goParrent.SetActive(true);
        }

        switch (this.iNowBg)
        {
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

    /// <summary>
    /// Combines the selected item with the tapped one. Only item1 with item2, in either order,
    /// gives item3. Example: selected "2" and tapped "1" make strItemName "item1", which matches.
    /// </summary>
    protected override void setItemGousei(string[] strArrArgs)
    {
        // With nothing selected it returns before the select marker is hidden.
        if (this.strSelectItemName == null || this.strSelectItemName == string.Empty)
        {
            return;
        }

        GameObject.Find("select").SetActive(false);

        string strItemName = "item" + strArrArgs[0];

        switch (strItemName)
        {
            case "item1":
                if (this.strSelectItemName == "2")
                {
                    AudioManager.instance._Play("itemget");
                    MyMethod.setDestroyTag("ItemIcon");
                    // Removes the zoomed view of the tapped item, then swaps the two ingredients
                    // for item3 in listStrItem.
                    GameObject.Destroy(GameObject.Find("ZmItem_item1(Clone)"));
                    this.listStrItem.Add("item3");
                    this.listStrItem.Remove("item1");
                    this.listStrItem.Remove("item2");
                    this.setItem("item3", 0);
                    GC_GameManager.bZmItemSelect = false;
                    GC_ItemManager.setZmItem("item3");
                    this.setItemTalkCommon("item3");
                    this.bItem3Get = true;
                }
                break;

            case "item2":
                if (this.strSelectItemName == "1")
                {
                    AudioManager.instance._Play("itemget");
                    MyMethod.setDestroyTag("ItemIcon");
                    GameObject.Destroy(GameObject.Find("ZmItem_item2(Clone)"));
                    this.listStrItem.Add("item3");
                    this.listStrItem.Remove("item1");
                    this.listStrItem.Remove("item2");
                    this.setItem("item3", 0);
                    GC_GameManager.bZmItemSelect = false;
                    GC_ItemManager.setZmItem("item3");
                    this.setItemTalkCommon("item3");
                    this.bItem3Get = true;
                }
                break;
        }

        // The selection is cleared whether or not a combination matched.
        this.strSelectItemName = string.Empty;
    }

    /// <summary>
    /// Starts a delayed talk on arrival at certain views and returns true when it does, false
    /// otherwise. The chain runs: the answer clears the gimmick, arrival at bg 6 gives talk 32 and
    /// arms bg 7, then arrival at bg 7 gives talk 37.
    /// </summary>
    protected override bool moveViewEndOption()
    {
        if (this.bOfudaGimikClear && this.iNowBg == 6)
        {
            base.StartCoroutine("scTimeLagTalk", 32);
            this.bSenmenjyoTalk = true;
            this.bYokusouTapPossible = true;
            this.bOfudaGimikClear = false;
            return true;
        }
        else if (this.bSenmenjyoTalk && this.iNowBg == 7)
        {
            base.StartCoroutine("scTimeLagTalk", 37);
            this.bSenmenjyoTalk = false;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Blocks input and starts the given talk after 1 s. It is started by name, so its int argument
    /// is passed as an object.
    /// </summary>
    private IEnumerator scTimeLagTalk(int iTalkNo)
    {
        GC_GameManager.goAllNotActive.SetActive(true);

        yield return new WaitForSeconds(1f);
        this.ctrlTalk(iTalkNo, true, true);
    }

    /// <summary>
    /// Final step of the fusuma1 sequence: hides Onnanoko, opens fusuma1, and 1 s later starts talk
    /// 66 and marks the step done. Input is not unblocked here.
    /// </summary>
    private IEnumerator scFusumaOpen1OnnanokoInai()
    {
        AudioManager.instance._Play("husuma");
        GC_GameManager.goAllNotActive.SetActive(true);

        goZmBg.transform.FindChild("Onnanoko").gameObject.SetActive(false);

        // Enabling the tween for the first time plays it from its start; after that PlayForward
        // replays it. This applies only while fusuma2 is not open.
        if (!this.bFirstFusuma1 && !this.bFusuma2)
        {
            goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().enabled = true;
            this.bFirstFusuma1 = true;
        }
        else
        {
            goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().PlayForward();
        }

        this.bFusuma1 = true;
        yield return new WaitForSeconds(1f);
        this.ctrlTalk(66, true, true);
        this.bScFusumaOpen1OnnanokoInai = true;
    }

    /// <summary>
    /// Second step: shows Onnanoko while fusuma1 opens, then after 1 s closes the zoom with
    /// resetBgZm and starts talk 60.
    /// </summary>
    private IEnumerator scFusumaOpen1Onnanoko()
    {
        AudioManager.instance._Play("husuma");
        GC_GameManager.goAllNotActive.SetActive(true);

        goZmBg.transform.FindChild("Onnanoko").gameObject.SetActive(true);

        if (!this.bFirstFusuma1 && !this.bFusuma2)
        {
            goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().enabled = true;
            this.bFirstFusuma1 = true;
        }
        else
        {
            goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().PlayForward();
        }

        this.bFusuma1 = true;
        yield return new WaitForSeconds(1f);
        // resetBgZm runs resetBgZmOpt, which on bg 4 clears the fusuma flags that were just set.
        this.resetBgZm();
        this.ctrlTalk(60, true, true);
        this.bScFusumaOpen1Onnanoko = true;
    }

    /// <summary>
    /// Plain open of fusuma1, with input blocked for 1 s while the tween runs.
    /// </summary>
    private IEnumerator scFusumaOpen1()
    {
        GC_GameManager.goAllNotActive.SetActive(true);

        if (!this.bFirstFusuma1 && !this.bFusuma2)
        {
            goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().enabled = true;
            this.bFirstFusuma1 = true;
        }
        else
        {
            goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().PlayForward();
        }

        this.bFusuma1 = true;
        yield return new WaitForSeconds(1f);
        GC_GameManager.goAllNotActive.SetActive(false);
    }

    /// <summary>
    /// Opens fusuma2 the same way. The first-play check here looks only at bFirstFusuma2.
    /// </summary>
    private IEnumerator scFusumaOpen2()
    {
        GC_GameManager.goAllNotActive.SetActive(true);

        if (!this.bFirstFusuma2)
        {
            goZmBg.transform.FindChild("fusuma2").gameObject.GetComponent<TweenPosition>().enabled = true;
            this.bFirstFusuma2 = true;
        }
        else
        {
            goZmBg.transform.FindChild("fusuma2").gameObject.GetComponent<TweenPosition>().PlayForward();
        }

        this.bFusuma2 = true;
        yield return new WaitForSeconds(1f);
        GC_GameManager.goAllNotActive.SetActive(false);
    }

    /// <summary>
    /// Reverses fusuma1 if it is flagged open; otherwise it reverses fusuma2 and clears bFusuma2,
    /// even when that flag was not set.
    /// </summary>
    private IEnumerator scFusumaReverth()
    {
        GC_GameManager.goAllNotActive.SetActive(true);

        if (this.bFusuma1)
        {
            AudioManager.instance._Play("husuma");
            goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().PlayReverse();
            this.bFusuma1 = false;
        }
        else
        {
            AudioManager.instance._Play("husuma");
            goZmBg.transform.FindChild("fusuma2").gameObject.GetComponent<TweenPosition>().PlayReverse();
            this.bFusuma2 = false;
        }

        yield return new WaitForSeconds(1f);
        GC_GameManager.goAllNotActive.SetActive(false);
    }
}
