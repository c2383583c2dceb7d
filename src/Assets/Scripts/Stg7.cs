/*
 * Runs one stage of a point-and-click game on top of StgBase. At start it registers sounds and CSV
 * data and shows the stage title, then answers the base class's hooks for background setup,
 * collider taps, item combining, question answers, footer navigation and the end of each talk.
 * Private bool fields record which one-time talks have played and which puzzle items were spent.
 * The setObjOpteBg methods read these together with the base class's item-got flags to decide what
 * each view shows. Several coroutines set goAllNotActive while they wait, then clear it or hand
 * control to a talk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MyLib;
using static MyLib.MyDT;

public class Stg7 : StgBase
{
    /// <summary>
    /// True while the matching panel inside goZmBg is tweened open. setBgCollider ignores taps on
    /// either panel while one of these is set, and scFusumaReverth closes whichever one is set.
    /// </summary>
    private bool bFusuma1;
    private bool bFusuma2;
    /// <summary>
    /// Record whether each panel's TweenPosition has been enabled once. The first open enables the
    /// component so it starts playing; later opens call PlayForward on the already enabled tween.
    /// </summary>
    private bool bFirstFusuma1;
    private bool bFirstFusuma2;
    /// <summary>
    /// One-shot talk flags. moveViewEndOption and moveLockTalk set a flag when its talk starts, so
    /// each guarded talk plays once for the life of this object.
    /// </summary>
    private bool bMorisioTalk;
    private bool bKurayami;
    private bool bSenmenjyoTalk;
    private bool bGenkanTalk;
    private bool bLivingTalk;
    /// <summary>
    /// Set together with bLivingTalk when talk 42 starts in view 2. setObjOpteBg3 reads it to let
    /// item18 appear in view 3.
    /// </summary>
    private bool bKinTalk;
    private bool bJisituTalk;
    private bool bYaneuraTalk;
    private bool bYaneuraIkumaeTalk;

    /// <summary>
    /// Set when item17 is spent on ToYaneura. After that, ToYaneura moves straight to view 12 and
    /// setObjOpteBg11 keeps ToTenjyou shown while tenjyouCol stays hidden.
    /// </summary>
    private bool bItem17Use;
    /// <summary>
    /// Set when item16 is spent on OkuZmCol. It turns later OkuZmCol taps into the BgZm12_attic
    /// zoom and is one of the conditions for showing item25 in view 12.
    /// </summary>
    private bool bItem16Use;

    /// <summary>
    /// Holds the object that setBottomObj builds from "Common/Fogs" in StartStg.
    /// </summary>
    private GameObject goFogs;

    protected override void AwakeStg()
    {
    }

    /// <summary>
    /// iNowBg is set to 7 before setFooterBtnParamOpt runs, so the footer is bound for view 7 from
    /// the start: only goRight is bound there, and it leads to view 6.
    /// </summary>
    protected override void StartStg()
    {
        iNowBg = 7;
        AudioManager.instance._SetData("intercom", enumSoundType.SE);
        AudioManager.instance._SetData("husuma", enumSoundType.SE);
        AudioManager.instance._SetData("door_close", enumSoundType.SE);
        AudioManager.instance._SetData("door_open", enumSoundType.SE);
        AudioManager.instance._SetData("sword", enumSoundType.SE);
        AudioManager.instance._SetData("switch", enumSoundType.SE);
        AudioManager.instance._SetData("desk_open", enumSoundType.SE);
        // The BGM is registered here but only played by scShowTitle once the title sequence ends.
        AudioManager.instance._SetData("stage_BGM_dead", enumSoundType.BGM, false, 1f, true);

        setCsvData();

        // The header stays hidden during the title; scShowTitle turns it back on once the title
        // sprite is removed.
        GC_GameManager.goHeader.SetActive(false);

        setFooterBtnParamOpt();
        setBottomObj("Common/Fogs", ref goFogs);

        // Shows the title sprite "stagetitle07" for 6 seconds. StartStg continues at once and does
        // not wait for the coroutine.
        StartCoroutine(scShowTitle(6f, "07"));
        // bNormalEndClear gates item25 in setObjOpteBg12 and in the OkuZmCol tap.
        if (PlayerPrefs.GetString("EndingFlg") == "NormalEnd")
        {
            bNormalEndClear = true;
        }
    }

    /// <summary>
    /// Title timeline: wait 2 s, show the title for fInterval seconds (6 s from StartStg), restore
    /// the header, build view 7 and start the fade-in, then wait 6 s more. Only then is input
    /// unblocked, the BGM started and talk 5 begun, about 14 s after the stage starts.
    /// </summary>
    protected override IEnumerator scShowTitle(float fInterval, string strStgTitleNum)
    {
        yield return new WaitForSeconds(2f);
        AudioManager.instance._Play("stage_title");
        GC_GameManager.goStgTitle.SetActive(true);
        GC_GameManager.goStgTitle.GetComponent<UISprite>().spriteName = "stagetitle" + strStgTitleNum;
        yield return new WaitForSeconds(fInterval);
        GC_GameManager.goStgTitle.SetActive(false);
        GC_GameManager.goHeader.SetActive(true);
        // iNowBg is set to 7 again just before setObjBg, so the background built here is view 7
        // whatever iNowBg held during the wait.
        iNowBg = 7;
        setObjBg();
        GC_GameManager.goFadeIn.GetComponent<TweenAlpha>().enabled = true;

        yield return new WaitForSeconds(6f);
        // The native ad is shown only when bkakinNoAd is false.
        if (!AppManager.instance.bkakinNoAd)
        {
            GC_GameManager.goNativeAd.SetActive(true);
        }
        GC_GameManager.goAllNotActive.SetActive(false);
        AudioManager.instance._Play("stage_BGM_dead");
        ctrlTalk(5, true, true);
    }

    /// <summary>
    /// Waits 6 s, then starts talk 1.
    /// </summary>
    private IEnumerator scFirstAction()
    {
        yield return new WaitForSeconds(6f);
        ctrlTalk(1, true, true);
    }

    /// <summary>
    /// Closing a popup starts talk 1.
    /// </summary>
    protected override void closePopUpOpt()
    {
        ctrlTalk(1, true, true);
    }

    /// <summary>
    /// Per-view hooks: each setObjOpteBgN changes the children of goBg for view N. Most of them
    /// turn on haikei4 and hide or swap colliders; some also reveal an item until it has been got.
    /// </summary>
    protected override void setObjOpteBg1()
    {
    }
    protected override void setObjOpteBg2()
    {
        goBg.transform.FindChild("haikei4").gameObject.SetActive(true);
        goBg.transform.FindChild("tanaCol").gameObject.SetActive(false);
        goBg.transform.FindChild("eakon").gameObject.SetActive(false);
    }
    protected override void setObjOpteBg3()
    {
        goBg.transform.FindChild("haikei4").gameObject.SetActive(true);
        goBg.transform.FindChild("ZmReizouko").gameObject.SetActive(false);
        // item18 appears in view 3 only after talk 42 has set bKinTalk, and only until item18 has
        // been got.
        if (bKinTalk && (!bItem18Get))
        {
            goBg.transform.FindChild("item18").gameObject.SetActive(true);
        }
    }
    protected override void setObjOpteBg4()
    {
        goBg.transform.FindChild("haikei4").gameObject.SetActive(true);
        goBg.transform.FindChild("ZmOsiire").gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears all four panel flags. The next open of each panel then enables its tween again
    /// instead of calling PlayForward.
    /// </summary>
    private void resetFusuma()
    {
        bFusuma1 = false;
        bFusuma2 = false;
        bFirstFusuma1 = false;
        bFirstFusuma2 = false;
    }

    /// <summary>
    /// Swaps the ToNikai collider for its ToNikai4 variant and hides genkanCol.
    /// </summary>
    protected override void setObjOpteBg5()
    {
        goBg.transform.FindChild("haikei4").gameObject.SetActive(true);
        goBg.transform.FindChild("ToNikai").gameObject.SetActive(false);
        goBg.transform.FindChild("genkanCol").gameObject.SetActive(false);
        goBg.transform.FindChild("ToNikai4").gameObject.SetActive(true);
    }
    protected override void setObjOpteBg6()
    {
        goBg.transform.FindChild("haikei4").gameObject.SetActive(true);
        goBg.transform.FindChild("blakerCol").gameObject.SetActive(false);
    }
    protected override void setObjOpteBg7()
    {
        goBg.transform.FindChild("haikei4").gameObject.SetActive(true);
    }
    /// <summary>
    /// Swaps the ToRyousin, ToOtouto and ToJisitu colliders for their "4" variants.
    /// </summary>
    protected override void setObjOpteBg8()
    {
        goBg.transform.FindChild("haikei4").gameObject.SetActive(true);
        goBg.transform.FindChild("ToRyousin").gameObject.SetActive(false);
        goBg.transform.FindChild("ToOtouto").gameObject.SetActive(false);
        goBg.transform.FindChild("ToRyousin4").gameObject.SetActive(true);
        goBg.transform.FindChild("ToOtouto4").gameObject.SetActive(true);
        goBg.transform.FindChild("ToJisitu").gameObject.SetActive(false);
        goBg.transform.FindChild("ToJisitul4").gameObject.SetActive(true);
    }
    protected override void setObjOpteBg9()
    {
        goBg.transform.FindChild("haikei4").gameObject.SetActive(true);
        // item14 stays visible in view 9 until it has been got.
        if (!bItem14Get)
        {
            goBg.transform.FindChild("item14").gameObject.SetActive(true);
        }
    }
    protected override void setObjOpteBg10()
    {
        goBg.transform.FindChild("haikei4").gameObject.SetActive(true);
        // item15 stays visible in view 10 until it has been got; the note and OtoutoHikidasiCol
        // are hidden.
        if (!bItem15Get)
        {
            goBg.transform.FindChild("item15").gameObject.SetActive(true);
        }
        goBg.transform.FindChild("note").gameObject.SetActive(false);
        goBg.transform.FindChild("OtoutoHikidasiCol").gameObject.SetActive(false);
    }
    protected override void setObjOpteBg11()
    {
        goBg.transform.FindChild("haikei4").gameObject.SetActive(true);
        // item17 shows only after item16, made by combining item14 and item15, has been got, and
        // only until item17 itself is got.
        if ((bItem16Get) && (!bItem17Get))
        {
            goBg.transform.FindChild("item17").gameObject.SetActive(true);
        }
        // With item17 and item18 both got, tenjyou is hidden and tenjyouCol and ToTenjyou are
        // shown.
        if ((bItem17Get) && (bItem18Get))
        {
            goBg.transform.FindChild("haikei4/tenjyou").gameObject.SetActive(false);
            goBg.transform.FindChild("haikei4/tenjyouCol").gameObject.SetActive(true);
            goBg.transform.FindChild("haikei4/ToTenjyou").gameObject.SetActive(true);
        }

        // After item17 is used, tenjyouCol is hidden again. For example, with 17 and 18 got and 17
        // used, the result is tenjyou off, tenjyouCol off and ToTenjyou on.
        if (bItem17Use)
        {
            goBg.transform.FindChild("haikei4/ToTenjyou").gameObject.SetActive(true);
            goBg.transform.FindChild("haikei4/tenjyouCol").gameObject.SetActive(false);
        }
    }
    protected override void setObjOpteBg12()
    {
        // Substring(5, 1) reads the sixth character of the saved string. With "111110" that
        // character is "0", so item25 can show; with "111111" it cannot.
        string strKakusiItem = PlayerPrefs.GetString("KakusiItem");
        if ((bNormalEndClear) && (strKakusiItem.Substring(5, 1) != "1") && (!bItem25Get) && (bItem16Use))
        {
            goBg.transform.FindChild("item25").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Runs when a talk ends. scAutoFadeMoveTalk is started by name with the same arguments for
    /// every talk, then the talk number in strArrArgs[0] picks any extra action.
    /// </summary>
    protected override void setEndTalkOption(string[] strArrArg)
    {
        StartCoroutine("scAutoFadeMoveTalk", strArrArg);

        switch (strArrArg[0])
        {
            case "75":
                bEndFooterMenuLock = true;
                // The true ending is chosen only when the saved string is exactly "111111"; any
                // other value, including an empty one, leads to the normal ending.
                if (PlayerPrefs.GetString("KakusiItem") == "111111")
                {
                    StartCoroutine(scGoToEnding("TrueEnd", 2));
                }
                else
                {
                    StartCoroutine(scGoToEnding("NormalEnd", 1));
                }
                break;

            // Locks the footer and moves to view 12.
            case "56":
                bEndFooterMenuLock = true;
                moveView(new string[] { "12" });
                break;

        }

        // Every talk end removes any still image and hides the full-body image, whichever talk
        // ran.
        if (goStill != null)
        {
            UnityEngine.Object.Destroy(goStill);
            goStill = null;
        }
        if (GC_GameManager.goFullBody.activeSelf)
        {
            GC_GameManager.goFullBody.SetActive(false);
        }
    }

    protected override void resetBgZmOpt()
    {
    }

    /// <summary>
    /// Blocks input, builds the Still_Onna still, waits 2 s, starts talk 53 and hides the footer.
    /// setEndTalkOption removes the still when a talk ends.
    /// </summary>
    private IEnumerator scShowOnna()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        setBottomObj("Still/Still_Onna", ref goStill);
        yield return new WaitForSeconds(2f);
        ctrlTalk(53, true, true);
        GC_GameManager.goParrent.SetActive(false);
    }

    /// <summary>
    /// Dispatches on the tapped collider's name. Names with no case do nothing, and
    /// "BgZmZm04_syasin" and "hikidasiCol" are matched but do nothing.
    /// </summary>
    protected override void setBgCollider(string[] strArrArgs)
    {
        switch (strArrArgs[0])
        {
            case "ZmReizouko":
                AudioManager.instance._Play("oepn_refrigerator");
                setBgZm("BgZm03");
                break;
            case "tanaCol":
                AudioManager.instance._Play("button");
                setBgZm("BgZm02_tana");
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
            case "ZmOsiire":
                AudioManager.instance._Play("button");
                setBgZm("BgZm04_osiire");
                break;
            // A panel opens only when neither panel is open, so at most one is open at a time.
            // ReverthCol must close it before another tap opens a panel.
            case "fusuma1":
                if ((this.bFusuma1) || (this.bFusuma2))
                {
                    return;
                }
                AudioManager.instance._Play("husuma");
                StartCoroutine("scFusumaOpen1");
                break;
            case "fusuma2":
                if ((this.bFusuma1) || (this.bFusuma2))
                {
                    return;
                }
                AudioManager.instance._Play("husuma");
                StartCoroutine("scFusumaOpen2");
                break;
            case "ReverthCol":
                StartCoroutine("scFusumaReverth");
                break;
            case "key":
                ctrlGetItem(new string[] { "item6" });
                break;
            // The side rooms use moveViewDoor, while ToNikai uses moveView.
            case "ToRyousin":
                moveViewDoor(new string[] { "9" });
                break;

            case "ToNikai":
                moveView(new string[] { "8" });
                break;

            case "ToOtouto":
                moveViewDoor(new string[] { "10" });
                break;

            case "item14":
                ctrlGetItem(new string[] { "item14" });
                break;

            case "item15":
                ctrlGetItem(new string[] { "item15" });
                break;

            case "item17":
                ctrlGetItem(new string[] { "item17" });
                break;
            // item18 is handled here rather than through ctrlGetItem: Item-tagged objects are
            // destroyed, item18 is added to listStrItem and flagged, talk 88 starts, and the item
            // box is rebuilt.
            case "item18":
                MyLib.MyMethod.setDestroyTag("Item");
                AudioManager.instance._Play("itemget");
                listStrItem.Add("item18");
                bItem18Get = true;
                ctrlTalk(88, true, true);
                setItemBox();
                break;

            // The first entry needs item17 selected. It is removed from the inventory, the
            // selection is cleared and bItem17Use is set, so later taps skip the check. Without
            // it, talk 103 plays.
            case "ToYaneura":
                if (bItem17Use)
                {
                    moveView(new string[] { "12" });
                }
                else
                {
                    if (strSelectItemName == "17")
                    {
                        MyLib.MyMethod.setDestroyTag("ItemIcon");
                        listStrItem.Remove("item17");
                        GC_GameManager.bItemSelect = false;
                        setItemBox();
                        strSelectItemName = string.Empty;
                        bItem17Use = true;
                        moveView(new string[] { "12" });
                    }
                    else
                    {
                        AudioManager.instance._Play("button");
                        ctrlTalk(103, true, true);
                    }
                }
                break;
            case "tenjyouCol":
                AudioManager.instance._Play("button");
                ctrlTalk(103, true, true);
                break;
            // With item16 selected, it is spent and talk 65 starts. item25 is revealed under the
            // same preference checks as setObjOpteBg12, but without the bItem25Get check. Later
            // taps open the BgZm12_attic zoom; before item16 is used, talk 105 plays.
            case "OkuZmCol":
                if (strSelectItemName == "16")
                {
                    ctrlTalk(65, true, true);
                    MyLib.MyMethod.setDestroyTag("ItemIcon");
                    listStrItem.Remove("item16");
                    GC_GameManager.bItemSelect = false;
                    setItemBox();
                    strSelectItemName = string.Empty;
                    bItem16Use = true;
                    string strKakusiItem = PlayerPrefs.GetString("KakusiItem");
                    if ((bNormalEndClear) && (strKakusiItem.Substring(5, 1) != "1"))
                    {
                        goBg.transform.FindChild("item25").gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (bItem16Use)
                    {
                        AudioManager.instance._Play("button");
                        setBgZm("BgZm12_attic");
                    }
                    else if (!bItem16Use)
                    {
                        ctrlTalk(105, true, true);
                    }
                }
                break;

            case "BgZm12_attic":
                AudioManager.instance._Play("button");
                ctrlTalk(69, true, true);
                break;

            case "item25":
                AudioManager.instance._Play("itemget");
                ctrlGetKakusiItem("item25");
                break;
        }
    }

    /// <summary>
    /// Turns one of four dials down by one, wrapping 0 to 9, and sets its sprite to
    /// "bg_zm_brother2_" plus the digit. For example, a dial at 3 goes to 2 and a dial at 0 goes to
    /// 9. After every step the code checks the dials for 1,0,1,0 and starts scOtoutoDeskOpen on a
    /// match; unknown names only run that check.
    /// </summary>
    private void ctrlOtoutoHikidasiDown(string strTargetDaiyaru)
    {
        switch (strTargetDaiyaru)
        {
            case "Num1":
                if (iDaiyaruCounterOne == 0)
                {
                    iDaiyaruCounterOne = 9;
                    goZmZmBg.transform.FindChild("num1").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_" + iDaiyaruCounterOne;
                }
                else
                {
                    iDaiyaruCounterOne--;
                    goZmZmBg.transform.FindChild("num1").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_" + iDaiyaruCounterOne;
                }
                break;
            case "Num2":
                if (iDaiyaruCounterTwo == 0)
                {
                    iDaiyaruCounterTwo = 9;
                    goZmZmBg.transform.FindChild("num2").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_" + iDaiyaruCounterTwo;
                }
                else
                {
                    iDaiyaruCounterTwo--;
                    goZmZmBg.transform.FindChild("num2").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_" + iDaiyaruCounterTwo;
                }
                break;
            case "Num3":
                if (iDaiyaruCounterThree == 0)
                {
                    iDaiyaruCounterThree = 9;
                    goZmZmBg.transform.FindChild("num3").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_" + iDaiyaruCounterThree;
                }
                else
                {
                    iDaiyaruCounterThree--;
                    goZmZmBg.transform.FindChild("num3").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_" + iDaiyaruCounterThree;
                }
                break;
            case "Num4":
                if (iDaiyaruCounterFour == 0)
                {
                    iDaiyaruCounterFour = 9;
                    goZmZmBg.transform.FindChild("num4").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_" + iDaiyaruCounterFour;
                }
                else
                {
                    iDaiyaruCounterFour--;
                    goZmZmBg.transform.FindChild("num4").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_" + iDaiyaruCounterFour;
                }
                break;
            default:
                break;
        }
        if (iDaiyaruCounterOne == 1 && iDaiyaruCounterTwo == 0 && iDaiyaruCounterThree == 1 && iDaiyaruCounterFour == 0)
        {
            StartCoroutine("scOtoutoDeskOpen");
        }
    }

    /// <summary>
    /// The first attempt to enter view 12 starts talk 53, sets bYaneuraIkumaeTalk and returns true.
    /// Later attempts, and other views, return false.
    /// </summary>
    protected override bool moveLockTalk(int iMoveBg)
    {
        if ((iMoveBg == 12) && (!bYaneuraIkumaeTalk))
        {
            bYaneuraIkumaeTalk = true;
            ctrlTalk(53, true, true);
            return true;
        }
        return false;
    }

    protected override void setQuestionAns(string[] strArrArgs)
    {
        // The question and any zoom view are destroyed before the answer is handled, so both are
        // gone whatever the answer.
        UnityEngine.Object.Destroy(goQuestion);
        goQuestion = null;
        GC_GameManager.goHeaderOff.SetActive(true);

        if (goZmBg != null)
        {
            UnityEngine.Object.Destroy(goZmBg);
            goZmBg = null;
        }

        AudioManager.instance._Play("button");

        // Answers only have an effect in view 5. "Yes" gets item8; any other answer sets bItem8Get
        // without adding item8 and shows the footer again.
        if (iNowBg == 5)
        {
            if (strArrArgs[0] == "Yes")
            {
                ctrlGetItem(new string[] { "item8" });
            }
            else
            {
                bItem8Get = true;
                GC_GameManager.goParrent.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides the footer, then builds the prefab "Question/Question" plus the given number.
    /// </summary>
    protected override void showQuestion(string strQuestionNum)
    {
        GC_GameManager.goParrent.SetActive(false);
        GC_GameManager.goHeaderOff.SetActive(true);
        setBottomObj("Question/Question" + strQuestionNum, ref goQuestion);
    }

    /// <summary>
    /// Maps an item name to the talk that describes it. Names not listed start no talk. These calls
    /// pass false as the second argument, while the other talks in this class pass true.
    /// </summary>
    protected override void setItemTalkCommon(string strItemName)
    {
        switch (strItemName)
        {
            case "item14":
                ctrlTalk(80, false, true);
                break;
            case "item15":
                ctrlTalk(82, false, true);
                break;
            case "item16":
                ctrlTalk(84, false, true);
                break;
            case "item17":
                ctrlTalk(86, false, true);
                break;
            case "item18":
                ctrlTalk(98, false, true);
                break;
            case "item19":
                ctrlTalk(101, false, true);
                break;
            case "item25":
                ctrlTalk(95, false, true);
                break;
        }
    }

    /// <summary>
    /// Binds footer buttons to moveView targets for the current view. Views 2 to 7 form a
    /// left/right chain, 3-2-4-5-6-7, where going left from 2 reaches 4 and going right from 2
    /// reaches 3. In views 8 to 12, goCenter leads back: 9, 10 and 11 lead to 8, 12 leads to 11,
    /// and 8 leads to 5. Views with no case keep whatever bindings they already had.
    /// </summary>
    protected override void setFooterBtnParamOpt()
    {
        switch (iNowBg)
        {
            case 2:
                MyMethod.setBm(ref GC_GameManager.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "4" });
                MyMethod.setBm(ref GC_GameManager.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "3" });
                break;

            case 3:
                MyMethod.setBm(ref GC_GameManager.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "2" });
                break;

            case 4:
                MyMethod.setBm(ref GC_GameManager.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "5" });
                MyMethod.setBm(ref GC_GameManager.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "2" });
                break;

            case 5:
                MyMethod.setBm(ref GC_GameManager.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "6" });
                MyMethod.setBm(ref GC_GameManager.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "4" });
                break;

            case 6:
                MyMethod.setBm(ref GC_GameManager.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "7" });
                MyMethod.setBm(ref GC_GameManager.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "5" });
                break;

            case 7:
                MyMethod.setBm(ref GC_GameManager.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "6" });
                break;

            case 8:
                MyMethod.setBm(ref GC_GameManager.goCenter, "moveView", EnumBtnTarget.SceneManager, new string[] { "5" });
                MyMethod.setBm(ref GC_GameManager.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "11" });
                break;

            case 9:
                MyMethod.setBm(ref GC_GameManager.goCenter, "moveView", EnumBtnTarget.SceneManager, new string[] { "8" });
                break;

            case 10:
                MyMethod.setBm(ref GC_GameManager.goCenter, "moveView", EnumBtnTarget.SceneManager, new string[] { "8" });
                break;

            case 11:
                MyMethod.setBm(ref GC_GameManager.goCenter, "moveView", EnumBtnTarget.SceneManager, new string[] { "8" });
                break;
            case 12:
                MyMethod.setBm(ref GC_GameManager.goCenter, "moveView", EnumBtnTarget.SceneManager, new string[] { "11" });
                break;
        }

    }

    /// <summary>
    /// The whole footer is hidden while bEndFooterMenuLock is set or a zoom view is selected.
    /// Otherwise, which buttons show follows the bindings above. Views with no case leave the
    /// buttons as they were.
    /// </summary>
    protected override void setFooterBtnOn()
    {
        if (bEndFooterMenuLock)
        {
            GC_GameManager.goParrent.SetActive(false);
            return;
        }
        if (GC_GameManager.bZmBgSelect)
        {
            GC_GameManager.goParrent.SetActive(false);
            return;
        }
        else
        {
            GC_GameManager.goParrent.SetActive(true);
        }
        switch (iNowBg)
        {
            case 2:
                GC_GameManager.goLeft.SetActive(true);
                GC_GameManager.goRight.SetActive(true);
                GC_GameManager.goCenter.SetActive(false);
                break;

            case 3:
                GC_GameManager.goLeft.SetActive(true);
                GC_GameManager.goRight.SetActive(false);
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
                GC_GameManager.goLeft.SetActive(false);
                GC_GameManager.goRight.SetActive(true);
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
    /// Combining needs an item already selected; with none selected it returns before changing
    /// anything. strArrArgs[0] is the number of the zoomed item that was tapped. item14 and item15
    /// combine into item16 in either order. For example, with "15" selected, tapping item14 matches
    /// the "item14" case. Any other pair combines nothing, but the select marker is still hidden
    /// and the selection cleared.
    /// </summary>
    protected override void setItemGousei(string[] strArrArgs)
    {
        if (strSelectItemName == null || strSelectItemName == string.Empty)
        { return; }
        GameObject.Find("select").SetActive(false);
        switch ("item" + strArrArgs[0])
        {
            case "item14":
                if (strSelectItemName == "15")
                {
                    AudioManager.instance._Play("itemget");

                    MyLib.MyMethod.setDestroyTag("ItemIcon");

                    UnityEngine.Object.Destroy(GameObject.Find("ZmItem_item14(Clone)"));

                    // Both items are removed and item16 is added, then item16 replaces the old
                    // item in the zoom view and its talk starts.
                    listStrItem.Add("item16");
                    listStrItem.Remove("item14");
                    listStrItem.Remove("item15");

                    setItem("item16", 0);
                    GC_GameManager.bZmItemSelect = false;
                    GC_ItemManager.setZmItem("item16");

                    setItemTalkCommon("item16");
                    bItem16Get = true;
                }
                break;
            case "item15":
                if (strSelectItemName == "14")
                {
                    AudioManager.instance._Play("itemget");

                    MyLib.MyMethod.setDestroyTag("ItemIcon");

                    UnityEngine.Object.Destroy(GameObject.Find("ZmItem_item15(Clone)"));

                    listStrItem.Add("item16");
                    listStrItem.Remove("item14");
                    listStrItem.Remove("item15");

                    setItem("item16", 0);
                    GC_GameManager.bZmItemSelect = false;
                    GC_ItemManager.setZmItem("item16");

                    setItemTalkCommon("item16");
                    bItem16Get = true;
                }
                break;
        }
        // The overlay is turned back on, and the selection cleared, for every call that gets past
        // the guard, whether or not a combination happened.
        if (!(GC_GameManager.goOverRay.activeSelf))
        {
            GC_GameManager.goOverRay.SetActive(true);
        }
        strSelectItemName = string.Empty;
    }

    /// <summary>
    /// After a view change, the first matching one-time talk starts 1 s later through scTimeLagTalk
    /// and the method returns true; with no match it returns false. Checks run in order and at most
    /// one talk starts per move.
    /// </summary>
    protected override bool moveViewEndOption()
    {
        if ((iNowBg == 6) && (!bSenmenjyoTalk))
        {
            StartCoroutine("scTimeLagTalk", 13);
            bSenmenjyoTalk = true;
            return true;
        }
        if ((iNowBg == 5) && (!bGenkanTalk))
        {
            StartCoroutine("scTimeLagTalk", 32);
            bGenkanTalk = true;
            return true;
        }
        // In view 2 this talk waits for item17; it also sets bKinTalk, which lets item18 appear in
        // view 3.
        if ((iNowBg == 2) && (bItem17Get) && (!bLivingTalk))
        {
            StartCoroutine("scTimeLagTalk", 42);
            bLivingTalk = true;
            bKinTalk = true;
            return true;
        }
        if ((iNowBg == 11) && (bItem17Get) && (bItem18Get) && (!bJisituTalk))
        {
            StartCoroutine("scTimeLagTalk", 48);
            bJisituTalk = true;
            return true;
        }
        if ((iNowBg == 12) && (!bYaneuraTalk))
        {
            StartCoroutine("scTimeLagTalk", 60);
            bYaneuraTalk = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Records that item12 or item13 has been viewed in the zoom view; other items change nothing.
    /// </summary>
    protected override void chkLookItem()
    {
        if (GC_ItemManager.strNowZmItemName == "item12")
        {
            bItem12Look = true;
        }
        else if (GC_ItemManager.strNowZmItemName == "item13")
        {
            bItem13Look = true;
        }
    }

    /// <summary>
    /// Blocks input, waits 1 s, then starts the given talk. This coroutine does not unblock input
    /// itself.
    /// </summary>
    private IEnumerator scTimeLagTalk(int iTalkNo)
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        yield return new WaitForSeconds(1f);
        ctrlTalk(iTalkNo, true, true);
    }

    /// <summary>
    /// Works like scFusumaOpen1, but plays the sound itself, hides Onnanoko, and ends by starting
    /// talk 66 instead of unblocking input.
    /// </summary>
    private IEnumerator scFusumaOpen1OnnanokoInai()
    {
        AudioManager.instance._Play("husuma");

        GC_GameManager.goAllNotActive.SetActive(true);
        goZmBg.transform.FindChild("Onnanoko").gameObject.SetActive(false);
        if ((!this.bFirstFusuma1) && (!this.bFusuma2))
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
        ctrlTalk(66, true, true);
    }

    /// <summary>
    /// Blocks input for the 1 s the panel slides, then unblocks it. The tween is enabled on the
    /// first open and played forward after that.
    /// </summary>
    private IEnumerator scFusumaOpen1()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        if ((!this.bFirstFusuma1) && (!this.bFusuma2))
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
    /// Unlike panel 1, the first-open check here does not look at the other panel's flag.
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
    /// Closes panel 1 if it is open, otherwise panel 2. With neither flag set it still takes the
    /// second branch and reverses fusuma2. Input is blocked for 1 s.
    /// </summary>
    private IEnumerator scFusumaReverth()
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
        yield return new WaitForSeconds(1f);
        GC_GameManager.goAllNotActive.SetActive(false);
    }
}
