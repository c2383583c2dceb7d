/*
 * Runs one stage of a point-and-click room game as overrides of StgBase hooks: it plays the
 * opening title, then answers taps on scene colliders by zooming, sliding doors, giving items or
 * starting numbered talks. Shared boolean flags hold the stage's progress: bKurayami for darkness,
 * bBlakerSwitchOn for the switch, bQuestionYes/bQuestionNo for the choice, and bPingPongTalk,
 * bOnnaTalk and bOnnaTalkAfter for the later talks. The background setters, footer wiring and
 * collider switch all read these flags, so a flag change takes effect when the next of them runs.
 * Progress runs in order: switch on, answer the question at bg 5, then either Yes leads to results
 * at bg 11 or No opens the talk chain that ends in game over.
 */
using System.Collections;
using UnityEngine;

public class Stg4 : StgBase
{
    /// <summary>
    /// True while fusuma1 is slid open; together with bFusuma2 it stops a second door opening until
    /// scFusumaReverth closes the first.
    /// </summary>
    private bool bFusuma1;
    private bool bFusuma2;
    /// <summary>
    /// True once fusuma1's TweenPosition has been enabled since the last resetFusuma; later opens
    /// call PlayForward instead.
    /// </summary>
    private bool bFirstFusuma1;
    private bool bFirstFusuma2;

    private bool bMorisioTalk;
    /// <summary>
    /// Darkness flag, set by talk 13 or the end of talk 16 and cleared by the switch; while true,
    /// most colliders answer with talk 30 instead of acting.
    /// </summary>
    private bool bKurayami;
    /// <summary>
    /// Set once by the "blakerSwitch" tap and never cleared here; every setObjOpteBg method shows
    /// haikei2 while it is true.
    /// </summary>
    private bool bBlakerSwitchOn;
    /// <summary>
    /// Set when the question is answered No; it also marks item8 as taken so item08 stays hidden at
    /// bg 5.
    /// </summary>
    private bool bQuestionNo;
    private bool bQuestionYes;
    /// <summary>
    /// Set when talk 25 starts on returning to bg 2, so that talk plays only once and genkanCol can
    /// move on to talk 44.
    /// </summary>
    private bool bPingPongTalk;
    private bool bOnnaTalk;
    /// <summary>
    /// Set after talk 49 at the zoomed genkan; resetBgZmOpt then starts scShowOnna when the zoom
    /// closes on bg 5.
    /// </summary>
    private bool bOnnaTalkAfter;

    protected override void AwakeStg()
    {
    }
    // Use this for initialization
    protected override void StartStg()
    {
        // Set before setFooterBtnParamOpt below, so the footer arrows are wired for bg 2 from the
        // start.
        iNowBg = 2;

        // sound
        AudioManager.instance._SetData("phone_call", enumSoundType.SE, false, 1.0f, false);
        // Registers the sound effects that later _Play calls name by key; every entry uses the
        // same flags and volume 1.0.
        AudioManager.instance._SetData("noise", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("tv_on", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("tv_noise", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("intercom", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("breaker", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("husuma", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("breaker", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("door_close", enumSoundType.SE, false, 1.0f, false);

        // talk set
        setCsvData();

        GC_GameManager.goHeader.SetActive(false);

        setFooterBtnParamOpt();

        // The title coroutine gets 6 s of display time and the title number "04", which becomes
        // sprite "stagetitle04".
        StartCoroutine(scShowTitle(6.0f, "04"));

        // bNormalEndClear gates the hidden-item combine in setItemGousei; it is true only when the
        // saved "EndingFlg" is exactly "NormalEnd".
        if (PlayerPrefs.GetString("EndingFlg") == "NormalEnd") { bNormalEndClear = true; }
    }

    /// <summary>
    /// Runs the timed opening: 2 s wait, title shown for fInterval, background and fade-in, then 6
    /// s more before input and BGM. With fInterval 6 the stage opens about 14 s in with talk 6.
    /// </summary>
    protected override IEnumerator scShowTitle(float fInterval, string strStgTitleNum)
    {
        yield return new WaitForSeconds(2.0f);

        AudioManager.instance._Play("stage_title");

        GC_GameManager.goStgTitle.SetActive(true);
        GC_GameManager.goStgTitle.GetComponent<UISprite>().spriteName = "stagetitle" + strStgTitleNum;

        yield return new WaitForSeconds(fInterval);

        GC_GameManager.goStgTitle.SetActive(false);
        GC_GameManager.goHeader.SetActive(true);

        // Set again right before setObjBg so the first drawn background is bg 2.
        iNowBg = 2;
        setObjBg();

        GC_GameManager.goFadeIn.GetComponent<TweenAlpha>().enabled = true;

        yield return new WaitForSeconds(6.0f);

        // The native ad is shown only when AppManager's bkakinNoAd is false.
        if (!AppManager.instance.bkakinNoAd) GC_GameManager.goNativeAd.SetActive(true);
        // Turned off only after the fade wait, so the scene opens to taps at the same moment the
        // BGM and talk 6 start.
        GC_GameManager.goAllNotActive.SetActive(false);

        AudioManager.instance._Play("stage_BGM");

        ctrlTalk(6, true);
    }

    /// <summary>
    /// Starts talk 1 with the same true flag after a fixed 6 s wait.
    /// </summary>
    IEnumerator scFirstAction()
    {
        yield return new WaitForSeconds(6.0f);

        ctrlTalk(1, true);
    }

    /// <summary>
    /// Closing any popup on this stage starts talk 1.
    /// </summary>
    protected override void closePopUpOpt()
    {
        ctrlTalk(1);
    }

    protected override void setObjOpteBg1()
    {
    }

    /// <summary>
    /// Bgs 2, 3, 5 and 6 layer haikei2 for the switch and haikei3 for darkness; both can be active
    /// at once.
    /// </summary>
    protected override void setObjOpteBg2()
    {
        if (bBlakerSwitchOn) { goBg.transform.FindChild("haikei2").gameObject.SetActive(true); }
        if (bKurayami) { goBg.transform.FindChild("haikei3").gameObject.SetActive(true); }
    }

    protected override void setObjOpteBg3()
    {
        if (bBlakerSwitchOn) { goBg.transform.FindChild("haikei2").gameObject.SetActive(true); }
        if (bKurayami) { goBg.transform.FindChild("haikei3").gameObject.SetActive(true); }
    }

    /// <summary>
    /// 座敷
    /// </summary>
    protected override void setObjOpteBg4()
    {
        // Bg 4 always shows Morisio/item3 and picks its sprite by darkness: "bg_washitsu3_3" when
        // dark, "bg_washitsu2_3" when lit.
        if (bBlakerSwitchOn) { goBg.transform.FindChild("haikei2").gameObject.SetActive(true); }
        goBg.transform.FindChild("Morisio/item3").gameObject.SetActive(true);

        if (bKurayami)
        {
            goBg.transform.FindChild("haikei3").gameObject.SetActive(true);
            goBg.transform.FindChild("Morisio/item3").gameObject.GetComponent<UISprite>().spriteName = "bg_washitsu3_3";
        }
        else
        {
            goBg.transform.FindChild("Morisio/item3").gameObject.GetComponent<UISprite>().spriteName = "bg_washitsu2_3";
        }

        // Entering bg 4 clears the door flags, so the next open of either door enables its tween
        // again instead of calling PlayForward.
        resetFusuma();
    }

    protected override void setObjOpteBg5()
    {
        if (bBlakerSwitchOn) { goBg.transform.FindChild("haikei2").gameObject.SetActive(true); }
        if (bKurayami) { goBg.transform.FindChild("haikei3").gameObject.SetActive(true); }

        // item08 appears only after the switch is on and while item8 is neither taken nor
        // declined; answering No sets bItem8Get, which hides it.
        if (bBlakerSwitchOn && !bItem8Get && !bQuestionNo)
        {
            goBg.transform.FindChild("item08").gameObject.SetActive(true);
        }
    }

    protected override void setObjOpteBg6()
    {
        if (bBlakerSwitchOn) { goBg.transform.FindChild("haikei2").gameObject.SetActive(true); }
        if (bKurayami) { goBg.transform.FindChild("haikei3").gameObject.SetActive(true); }

        // item07 shows only after the switch is on and until item7 is taken; the switch tap also
        // shows it at once on the current background.
        if (bBlakerSwitchOn && !bItem7Get)
        {
            goBg.transform.FindChild("item07").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Bgs 7 to 10 react only to the switch and have no darkness layer here.
    /// </summary>
    protected override void setObjOpteBg7()
    {
        if (bBlakerSwitchOn) { goBg.transform.FindChild("haikei2").gameObject.SetActive(true); }
    }

    protected override void setObjOpteBg8()
    {
        if (bBlakerSwitchOn) { goBg.transform.FindChild("haikei2").gameObject.SetActive(true); }
    }

    protected override void setObjOpteBg9()
    {
        if (bBlakerSwitchOn) { goBg.transform.FindChild("haikei2").gameObject.SetActive(true); }
    }
    protected override void setObjOpteBg10()
    {
        if (bBlakerSwitchOn) { goBg.transform.FindChild("haikei2").gameObject.SetActive(true); }
    }

    /// <summary>
    /// Clears all four door flags; called on entering bg 4 and on every zoom reset, so the doors
    /// start from their first-open path each time the zoom is rebuilt.
    /// </summary>
    private void resetFusuma()
    {
        bFusuma1 = false;
        bFusuma2 = false;
        bFirstFusuma1 = false;
        bFirstFusuma2 = false;
    }

    /// <summary>
    /// Runs when a talk ends; strArrArg[0] holds the talk id as a string, and the auto-fade
    /// coroutine is started by name with the whole array before the id-specific steps.
    /// </summary>
    protected override void setEndTalkOption(string[] strArrArg)
    {
        StartCoroutine("scAutoFadeMoveTalk", strArrArg);

        switch (strArrArg[0])
        {
            case "16":
                // The guard makes the end of talk 16 turn on darkness only once; if talk 13
                // already set bKurayami, haikei3 is already shown.
                if (!bKurayami)
                {
                    bKurayami = true;
                    goBg.transform.FindChild("haikei3").gameObject.SetActive(true);
                }
                break;
            // Talk 53 is the one scShowOnna starts; ending it locks the footer for good and calls
            // startGameOver.
            case "53":
                bEndFooterMenuLock = true;
                startGameOver();
                break;

            case "77":
                GC_GameManager.goOverRay.SetActive(false);
                break;
        }

        // Any still image or full-body sprite shown for the talk is removed once it ends, whatever
        // the id.
        if (goStill != null)
        {
            Destroy(goStill);
            goStill = null;
        }
        if (GC_GameManager.goFullBody.activeSelf)
        {
            GC_GameManager.goFullBody.SetActive(false);
        }
    }

    /// <summary>
    /// Runs per talk step with the step id in iTalkNo[0]: "11" spawns the sand effect into
    /// goEffect, "12" destroys it, and "13" turns on darkness without the guard used for talk 16.
    /// </summary>
    protected override void setNextTalkOpt(string[] iTalkNo)
    {
        switch (iTalkNo[0])
        {
            case "11":
                setBottomObj("Effect/effectSuna", ref goEffect);
                break;
            case "12":
                Destroy(goEffect);
                goEffect = null;
                break;
            case "13":
                goBg.transform.FindChild("haikei3").gameObject.SetActive(true);
                bKurayami = true;
                break;
        }
    }

    /// <summary>
    /// Waits 1 s, then fades the still's "op2" child from alpha 1 to 0 over 12 s; ResetToBeginning
    /// restarts the tween from 1 even if it ran before. Nothing happens if no still exists.
    /// </summary>
    IEnumerator scStartCharaEffect()
    {
        yield return new WaitForSeconds(1);

        if (goStill != null)
        {
            twaTmp = goStill.transform.FindChild("op2").GetComponent<TweenAlpha>();
            twaTmp.from = 1;
            twaTmp.to = 0;
            twaTmp.duration = 12.0f;
            twaTmp.ResetToBeginning();
            twaTmp.enabled = true;
        }
    }

    /// <summary>
    /// On closing a zoom while at bg 5 after talk 49, the footer is hidden and scShowOnna starts;
    /// the door flags are cleared in every case.
    /// </summary>
    protected override void resetBgZmOpt()
    {
        if (iNowBg == 5 && bOnnaTalkAfter)
        {
            GC_GameManager.goParrent.SetActive(false);
            StartCoroutine("scShowOnna");
        }
        resetFusuma();
    }

    /// <summary>
    /// Turns on goAllNotActive, shows the "Still_Onna" still, and after 1 s starts talk 53, whose
    /// end triggers game over.
    /// </summary>
    IEnumerator scShowOnna()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        setStill("Still_Onna");

        yield return new WaitForSeconds(1.0f);

        ctrlTalk(53, true); GC_GameManager.goParrent.SetActive(false);
    }

    /// <summary>
    /// Dispatches a tapped collider by its name in strArrArgs[0]; names with no case, or the empty
    /// "BgZmZm04_syasin" and "hikidasiCol" cases, do nothing.
    /// </summary>
    protected override void setBgCollider(string[] strArrArgs)
    {
        switch (strArrArgs[0])
        {
            case "ZmReizouko":
                if (bKurayami)
                {
                    AudioManager.instance._Play("button");
                    ctrlTalk(30);
                }
                else
                {
                    // While lit, the fridge opens the BgZm03 zoom; in the dark it gives talk 30
                    // like the other guarded colliders.
                    AudioManager.instance._Play("oepn_refrigerator");
                    setBgZm("BgZm03");
                }
                break;
            case "tanaCol":
                if (bKurayami)
                {
                    AudioManager.instance._Play("button");
                    ctrlTalk(30);
                }
                else
                {
                    AudioManager.instance._Play("button");
                    setBgZm("BgZm02_tana");
                }
                break;
            case "SyasinCol":
                AudioManager.instance._Play("button");
                setBgZmZm("BgZmZm02_syasin");
                break;
            case "BgZmZm04_syasin":
                break;
            case "item04":
                ctrlGetItem(new string[] { "item4" });
                break;
            case "hikidasiCol":
                break;

            // Morisio never zooms: it gives talk 30 in the dark and talk 84 when lit.
            case "Morisio":
                AudioManager.instance._Play("button");
                if (bKurayami)
                {
                    ctrlTalk(30);
                }
                else
                {
                    ctrlTalk(84);
                }
                break;
            case "ZmOsiire":
                if (bKurayami)
                {
                    AudioManager.instance._Play("button");
                    ctrlTalk(30);
                }
                else
                {
                    AudioManager.instance._Play("button");
                    setBgZm("BgZm04_osiire");
                    // The cupboard zoom prefab comes with item05 visible, so it is hidden again
                    // once item5 has been taken.
                    if (bItem5Get) {
                        goZmBg.transform.FindChild("item05").gameObject.SetActive(false);
                    }
                }
                break;
            case "fusuma1":
                // Only one door may be open: a tap on either door returns at once while either
                // flag is set, so no sound or coroutine starts.
                if (bFusuma1 || bFusuma2) {
                    return;
                }
                AudioManager.instance._Play("husuma");
                StartCoroutine("scFusumaOpen1");
                break;
            case "fusuma2":
                if (bFusuma1 || bFusuma2) {
                    return;
                }
                AudioManager.instance._Play("husuma");
                StartCoroutine("scFusumaOpen2");
                break;
            case "ReverthCol":
                StartCoroutine("scFusumaReverth");
                break;
            case "item05":
                // Tapping item05 starts talk 115 and passes the "ItemZm" tag to setDestroyTag.
                ctrlTalk(115); 
                MyLib.MyMethod.setDestroyTag("ItemZm");
                break;
            case "water":
                StartCoroutine("YokusouWater");
                break;
            case "key" :
                ctrlGetItem(new string[] { "item6" });
                break;
            case "ToRyousin":
                moveViewDoor(new string[] { "9" });
                break;
            // The upstairs door leads to bg 8 only while lit; in the dark it gives talk 30.
            case "ToNikai":
                if (bKurayami)
                {
                    AudioManager.instance._Play("button");
                    ctrlTalk(30);
                }
                else
                {
                    moveViewDoor(new string[] { "8" });
                }
                break;
            case "ToOtouto":
                AudioManager.instance._Play("door_close");
                ctrlTalk(2);
                break;
            // Opens the switch zoom and, if the switch is already on, swaps in the "switch2" child
            // so the zoom matches the saved state.
            case "blakerCol":
                AudioManager.instance._Play("button");
                setBgZm("BgZm06_blakerSwitch");
                if (bBlakerSwitchOn) {
                    goZmBg.transform.FindChild("switch").gameObject.SetActive(false);
                    goZmBg.transform.FindChild("switch2").gameObject.SetActive(true);
                }
                break;
            case "blakerSwitch":
                // The switch works once: later taps return before any sound or talk.
                if (bBlakerSwitchOn) { return; }
                AudioManager.instance._Play("breaker");
                ctrlTalk(34);
                // Turning the switch on clears darkness and swaps haikei3 for haikei2 in the
                // current view, so the room lights up without a redraw; item07 is shown here
                // because setObjOpteBg6 only runs on a redraw.
                bKurayami = false;
                goBg.transform.FindChild("haikei3").gameObject.SetActive(false);
                goBg.transform.FindChild("haikei2").gameObject.SetActive(true);
                goZmBg.transform.FindChild("switch").gameObject.SetActive(false);
                goZmBg.transform.FindChild("switch2").gameObject.SetActive(true);
                bBlakerSwitchOn = true;
                goBg.transform.FindChild("item07").gameObject.SetActive(true);
                
                break;
            case "item07":
                ctrlGetItem(new string[] { "item7" });
                break;
            case "item08":
                // After a No answer, item08 ignores taps, so the question cannot be asked again.
                if (bQuestionNo) { return; }
                AudioManager.instance._Play("choice");
                showQuestion("3");
                break;
            case "genkanCol":
                if (bKurayami)
                {
                    AudioManager.instance._Play("button");
                    ctrlTalk(30);
                }
                else
                {
                    // At the entrance, once the question was answered No and talk 25 has played,
                    // the first tap gives talk 44 and sets bOnnaTalk; later taps, or taps before
                    // those steps, open the genkan zoom.
                    if (bQuestionNo && bPingPongTalk && !bOnnaTalk)
                    {
                        AudioManager.instance._Play("button");
                        ctrlTalk(44);
                        bOnnaTalk = true;
                    }
                    else
                    {
                        AudioManager.instance._Play("button");
                        setBgZm("BgZm05_genkan");
                    }
                }
                break;
            // Inside the genkan zoom a tap does something only after talk 44: it starts talk 49
            // and sets bOnnaTalkAfter, which scShowOnna needs when the zoom closes.
            case "BgZm05_genkan":
                if (bOnnaTalk)
                {
                    AudioManager.instance._Play("button");
                    ctrlTalk(49);
                    bOnnaTalkAfter = true;
                }
                break;
        }
    }

    /// <summary>
    /// Returns true with talk 30 when a move to bg 7 is tried in the dark; every other move returns
    /// false.
    /// </summary>
    protected override bool moveLockTalk(int iMoveBg)
    {
        if (iMoveBg == 7 && bKurayami)
        {
            ctrlTalk(30);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Removes the question prefab and any open zoom before acting on the answer; the answer counts
    /// only while on bg 5, where item08 lives.
    /// </summary>
    protected override void setQuestionAns(string[] strArrArgs)
    {
        Destroy(goQuestion); goQuestion = null;

        GC_GameManager.goHeaderOff.SetActive(true);

        if (goZmBg != null)
        {
            Destroy(goZmBg); goZmBg = null;
        }
        AudioManager.instance._Play("button");

        if (iNowBg == 5)
        {
            if (strArrArgs[0] == "Yes")
            {
                // Yes gives item8 and sets bQuestionYes, which later lets bg 11 start
                // scGoToResult.
                ctrlGetItem(new string[] { "item8" });
                bQuestionYes = true;
            }
            else
            {
                // No marks item8 as taken without adding it, and brings back the footer that
                // showQuestion hid.
                bQuestionNo = true;
                bItem8Get = true;
                GC_GameManager.goParrent.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides the footer, shows goHeaderOff and spawns the "Question/Question" prefab plus the
    /// number into goQuestion; "3" gives Question3.
    /// </summary>
    protected override void showQuestion(string strQuestionNum)
    {
        GC_GameManager.goParrent.SetActive(false);

        GC_GameManager.goHeaderOff.SetActive(true);

        setBottomObj("Question/Question" + strQuestionNum, ref goQuestion);
    }

    /// <summary>
    /// Starts the item's talk on pickup with autoHideBase false and autoTalkHide true: item7 gives
    /// 69, item8 gives 72 and the combined item22 gives 76.
    /// </summary>
    protected override void setItemTalkCommon(string strItemName)
    {
        switch (strItemName)
        {
            case "item7":
                ctrlTalk(69, autoHideBase: false, autoTalkHide: true);
                break;
            case "item8":
                ctrlTalk(72, autoHideBase: false, autoTalkHide: true);
                break;
            case "item22":
                ctrlTalk(76, autoHideBase: false, autoTalkHide: true);
                break;
        }
    }

    /// <summary>
    /// Wires the footer arrows for the current bg to "moveView" with the target bg as a string. The
    /// shown graph is 3 and 4 beside 2, then 4 to 5, 6 and 7 in a row; 8 returns to 5 by the center
    /// button, 9 to 11 return to 8 and 12 returns to 11.
    /// </summary>
    protected override void setFooterBtnParamOpt()
    {
        switch (iNowBg)
        {
            case 2:
                MyLib.MyMethod.setBm(ref GC_GameManager.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "3"});
                MyLib.MyMethod.setBm(ref GC_GameManager.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "4"});
                break;
            case 3:
                MyLib.MyMethod.setBm(ref GC_GameManager.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "2"});
                break;
            case 4:
                MyLib.MyMethod.setBm(ref GC_GameManager.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "2"});
                MyLib.MyMethod.setBm(ref GC_GameManager.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "5"});
                break;
            case 5:
                MyLib.MyMethod.setBm(ref GC_GameManager.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "4"});
                MyLib.MyMethod.setBm(ref GC_GameManager.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "6"});
                break;
            case 6:
                MyLib.MyMethod.setBm(ref GC_GameManager.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "5"});
                MyLib.MyMethod.setBm(ref GC_GameManager.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "7"});
                break;
            case 7:
                MyLib.MyMethod.setBm(ref GC_GameManager.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "6"});
                break;
            case 8:
                MyLib.MyMethod.setBm(ref GC_GameManager.goCenter, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "5"});
                MyLib.MyMethod.setBm(ref GC_GameManager.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "11"});
                break;
            case 9:
                MyLib.MyMethod.setBm(ref GC_GameManager.goCenter, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "8" });
                break;
            case 10:
                MyLib.MyMethod.setBm(ref GC_GameManager.goCenter, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "8" });
                break;
            case 11:
                MyLib.MyMethod.setBm(ref GC_GameManager.goCenter, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "8" });
                break;
            case 12:
                MyLib.MyMethod.setBm(ref GC_GameManager.goCenter, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "11" });
                break;
        }
    }

    /// <summary>
    /// Shows the footer and the arrows that setFooterBtnParamOpt wired for the current bg:
    /// left/right for bgs 2 to 7, only the center button for 8 to 12. The game-over lock and an
    /// open zoom selection both hide the whole footer first.
    /// </summary>
    protected override void  setFooterBtnOn()
    {
        if (bEndFooterMenuLock)
        {
            GC_GameManager.goParrent.SetActive(false);
            return;
        }

        if (GC_GameManager.bZmBgSelect) { GC_GameManager.goParrent.SetActive(false); return; }
        GC_GameManager.goParrent.SetActive(true);

        switch (iNowBg)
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
    /// Combines item7 and item8 into the hidden item22 in either order. The combine runs only after
    /// a normal-end clear, while the third character of the saved "KakusiItem" string is not "1",
    /// and while an item is selected. Example: with "8" selected, tapping item7 gives "item7", the
    /// selection matches, both items are removed and item22 is granted.
    /// </summary>
    protected override void setItemGousei(string[] strArrArgs)
    {
        string strKakusiItem = PlayerPrefs.GetString("KakusiItem");

        if (!bNormalEndClear) { return; }

        if (strKakusiItem.Substring(2, 1) == "1") { return; }

        if (strSelectItemName == null || strSelectItemName == string.Empty) { return; }
        // The selection marker is hidden as soon as a selection exists, even when the pair does
        // not match.
        GameObject.Find("select").SetActive(false);

        switch ("item" + strArrArgs[0])
        {
            case "item7":
                if (strSelectItemName == "8")
                {
                    AudioManager.instance._Play("itemget");
                    Destroy(GameObject.Find("ZmItem_item7(Clone)"));

                    listStrItem.Remove("item7");
                    listStrItem.Remove("item8");

                    setItemBox();
                    ctrlGetKakusiItem("item22");

                    strSelectItemName = string.Empty;
                }
                break;
            case "item8":
                if (strSelectItemName == "7")
                {
                    AudioManager.instance._Play("itemget");
                    Destroy(GameObject.Find("ZmItem_item8(Clone)"));

                    listStrItem.Remove("item7");
                    listStrItem.Remove("item8");

                    setItemBox();
                    ctrlGetKakusiItem("item22");

                    strSelectItemName = string.Empty;
                }
                break;
        }
        // The selection is cleared after any attempt, so a failed pairing needs a fresh selection.
        strSelectItemName = string.Empty;
    }

    /// <summary>
    /// Checked after each view move; returns true when it started a stage sequence. On bg 2 after a
    /// No answer, talk 25 plays once after a 1 s lag; on bg 11 after a Yes answer with the switch
    /// on, the results coroutine starts.
    /// </summary>
    protected override bool moveViewEndOption()
    {
        if (iNowBg == 2 && bBlakerSwitchOn && bQuestionNo && !bPingPongTalk)
        {
            StartCoroutine("scTimeLagTalk", 25);
            bPingPongTalk = true;
            return true;
        }
        if (iNowBg == 11 && bBlakerSwitchOn && bQuestionYes)
        {
            StartCoroutine("scGoToResult");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Turns on goAllNotActive, waits 1 s, then starts the given talk.
    /// </summary>
    IEnumerator scTimeLagTalk(int iTalkNo)
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        yield return new WaitForSeconds(1.0f);

        ctrlTalk(iTalkNo, true);
    }

    /// <summary>
    /// Opens fusuma1 like scFusumaOpen1 but plays the sound itself, hides the "Onnanoko" child
    /// first, and ends with talk 66 instead of turning goAllNotActive off.
    /// </summary>
    IEnumerator scFusumaOpen1OnnanokoInai()
    {
        AudioManager.instance._Play("husuma");
        GC_GameManager.goAllNotActive.SetActive(true);

        goZmBg.transform.FindChild("Onnanoko").gameObject.SetActive(false);

        if (!bFirstFusuma1 && !bFusuma2)
        {
            goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().enabled = true;
            bFirstFusuma1 = true;
        }
        else
        {
            goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().PlayForward();
        }
        bFusuma1 = true;

        yield return new WaitForSeconds(1.0f);
        ctrlTalk(66);
    }

    IEnumerator scFusumaOpen1()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        
        // The first open since resetFusuma enables the tween, which starts it from its start;
        // later opens call PlayForward so the door slides from where the reverse left it.
        if (!bFirstFusuma1 && !bFusuma2)
        {
            goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().enabled = true;
            bFirstFusuma1 = true;
        }
        else
        {
            goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().PlayForward();
        }
        bFusuma1 = true;
        
        // goAllNotActive stays on for the 1 s slide, then is turned off again.
        yield return new WaitForSeconds(1.0f);
        GC_GameManager.goAllNotActive.SetActive(false);
    }

    IEnumerator scFusumaOpen2()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        // Same first-open or PlayForward choice as fusuma1, keyed only on bFirstFusuma2.
        if (!bFirstFusuma2)
        {
            goZmBg.transform.FindChild("fusuma2").gameObject.GetComponent<TweenPosition>().enabled = true;
            bFirstFusuma2 = true;
        }
        else
        {
            goZmBg.transform.FindChild("fusuma2").gameObject.GetComponent<TweenPosition>().PlayForward();
        }
        bFusuma2 = true; 
      
        yield return new WaitForSeconds(1.0f);
        GC_GameManager.goAllNotActive.SetActive(false);
    }

    /// <summary>
    /// Closes the open door by reversing its tween; if fusuma1 is not open, fusuma2 is the one
    /// reversed and its flag cleared, then goAllNotActive is turned off after 1 s.
    /// </summary>
    IEnumerator scFusumaReverth()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        
        if (bFusuma1)
        {
            AudioManager.instance._Play("husuma");
            goZmBg.transform.FindChild("fusuma1").gameObject.GetComponent<TweenPosition>().PlayReverse();
            bFusuma1 = false;
        }
        else
        {
            AudioManager.instance._Play("husuma");
            goZmBg.transform.FindChild("fusuma2").gameObject.GetComponent<TweenPosition>().PlayReverse();
            bFusuma2 = false;
        }

        yield return new WaitForSeconds(1.0f);
        GC_GameManager.goAllNotActive.SetActive(false);
    }
}
