/*
 * Runs one stage of a room-exploration game by filling in StgBase's hooks: startup and title
 * sequence, clicks on background and zoom colliders, item touches, question answers, footer
 * navigation and what happens when a talk ends. Progress lives in private flags and counters here
 * (sliding doors, air-conditioner setting, dial digits, one-shot talks) together with inherited
 * item flags such as bItem9Get. Clicks on colliders arrive through setBgCollider, which opens zoom
 * layers, plays sounds, changes those flags and starts talks by number. setEndTalkOption and
 * moveViewEndOption then read the same flags to give items, chain talks or go to the result scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLib;

/// <summary>
/// Derives from StgBase and only overrides its hooks; fields and helpers it uses but does not
/// declare (goZmBg, goZmZmBg, goStill, iNowBg, the dial counters, ctrlTalk) are inherited.
/// </summary>
public class Stg5 : StgBase
{
    /*==========　private宣言　==========*/

    /*==========　ギミック系　==========*/
    //ふすま
    private bool bFusuma1; //開いているとtrue
    /// <summary>
    /// At most one of bFusuma1 and bFusuma2 is true at a time, because setBgCollider ignores a door
    /// click while either door is open.
    /// </summary>
    private bool bFusuma2; //開いているとtrue
    /// <summary>
    /// While false, the next opening enables the door's TweenPosition component; once true,
    /// openings call PlayForward instead. resetFusuma clears it.
    /// </summary>
    private bool bFirstFusuma1; //1を過去に開いたことあるとtrue
    private bool bFirstFusuma2; //2を過去に開いたことあるとtrue

    //会話フラグ
    private bool bMorisioTalk;  //森塩クリック劇の会話は一回だけ
    /// <summary>
    /// Set by moveViewEndOption on the first move that ends in view 2, and required before the
    /// air-conditioner event can count.
    /// </summary>
    private bool bLivingTalk;   //会話は一回だけ
    /// <summary>
    /// Air-conditioner digit from 0 to 9, wrapped by ctrlEakonUp and ctrlEakonDown, and shown
    /// through the sprite name "bg_zm_living3_" plus this digit.
    /// </summary>
    private int iEakonNum;    //エアコン温度
    /// <summary>
    /// Set once the temperature event talk has been started, so moveViewEndOption stops counting.
    /// </summary>
    private bool bKooriEvent;   //エアコン温度アップイベント
    /// <summary>
    /// Counts view moves that end while item9 is held, the living talk is done and iEakonNum is 5
    /// or more; the event fires on the fourth.
    /// </summary>
    private int iKooriEventNum; //エアコンの温度変化数

    //部屋
    private bool bOtoutoRoomOpen;   //鍵つき部屋を開いたか
    /// <summary>
    /// Makes talk 45 play only on the first arrival in view 10.
    /// </summary>
    private bool bOtoutoRoomTalk;   //会話は一回だけ

    //机の引き出し
    private bool bOtoutoDeskOpen;

    //ピンポンフラグ
    private bool bObachanTalk;
    /// <summary>
    /// Set when the zoomed poster is clicked, and one of the conditions for showing hidden item23
    /// in the open drawer.
    /// </summary>
    private bool bPosutaTalk;
    /// <summary>
    /// Lets talk 38 be chained only the first time talk 98 ends.
    /// </summary>
    private bool bPingPongTalk;

    /**************************************************
    * Awake
    **************************************************/
    protected override void AwakeStg()
    {
    }

    /**************************************************
    * Start
    **************************************************/
    protected override void StartStg()
    {
        //最初のbgの設定
        iNowBg = 2;

        //サウンドの用意
        AudioManager.instance._SetData("intercom", enumSoundType.SE, false, 1.0f, false);
        // Each sound effect used in this stage is registered with AudioManager before any _Play
        // call names it.
        AudioManager.instance._SetData("husuma", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("door_close", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("door_open", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("system_button", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("desk_button", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("desk_answer", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("desk_open", enumSoundType.SE, false, 1.0f, false);
        //csvdata取得
        setCsvData();
        // The header stays hidden until scShowTitle has finished showing the stage title.
        GC_GameManager.goHeader.SetActive(false);
        setFooterBtnParamOpt();
        // A 6-second title display for stage "05"; together with the 2-second lead-in and the
        // 6-second fade wait, the first talk starts about 14 seconds after start.
        StartCoroutine(scShowTitle(6f, "05"));

        // A saved "NormalEnd" ending enables the hidden-item path (item23) and changes how talk 86
        // ends.
        if(PlayerPrefs.GetString("EndingFlg") == "NormalEnd")
        {
            bNormalEndClear = true;
        }
    }

    /**************************************************
    * ステージタイトル表示
    **************************************************/
    protected override IEnumerator scShowTitle(float fInterval, string strStgTitleNum)
    {
        // Waits before the title jingle so the stage can finish setting up.
        yield return new WaitForSeconds(2f);
        AudioManager.instance._Play("stage_title");

        GC_GameManager.goStgTitle.SetActive(true);
        // The sprite name is built from the stage number, so "05" gives "stagetitle05".
        GC_GameManager.goStgTitle.GetComponent<UISprite>().spriteName = "stagetitle" + strStgTitleNum;

        yield return new WaitForSeconds(fInterval);

        GC_GameManager.goStgTitle.SetActive(false);

        //ローディングを解除し会話を開始
        GC_GameManager.goHeader.SetActive(true);
        // The view is set to 2 again before setObjBg so the first background shown is the
        // living-room view that setFooterBtnParamOpt was configured for.
        iNowBg = 2;

        setObjBg();
        // Enabling the TweenAlpha starts the fade-in from the tween's configured values.
        GC_GameManager.goFadeIn.GetComponent<TweenAlpha>().enabled = true;
        // Waits for the fade to finish before input is unblocked and talk 5 starts.
        yield return new WaitForSeconds(6.0f);



        //広告表示
        if (!AppManager.instance.bkakinNoAd)
        {
            // The ad is shown only when the ad-removal purchase flag is false.
            GC_GameManager.goNativeAd.SetActive(true);
        }

        // goAllNotActive blocks input while active; turning it off here returns control to the
        // player.
        GC_GameManager.goAllNotActive.SetActive(false);
        AudioManager.instance._Play("stage_BGM");
        ctrlTalk(5, true, true);
    }


    /// <summary>
    /// Waits 6 seconds and then starts talk 1 with the same flags used elsewhere in this class.
    /// </summary>
    IEnumerator scFirstAction()
    {
        yield return new WaitForSeconds(6.0f);
        ctrlTalk(1, true, true);

    }


    /**************************************************
    * 説明ウィンドウをとじる
    **************************************************/
    protected override void closePopUpOpt()
    {
        // Closing the explanation window always continues with talk 1.
        ctrlTalk(1, true, true);
    }

    /**************************************************
    * BG個別制御
    **************************************************/
    protected override void setObjOpteBg1()
    {
    }
    protected override void setObjOpteBg2()
    {
    }
    protected override void setObjOpteBg3()
    {

    }
    protected override void setObjOpteBg4()
    {
        // Shows the item3 sprite on the Morisio object of view 4 and fixes its sprite name
        // whenever this background is set up.
        goBg.transform.FindChild("Morisio/item3").gameObject.SetActive(true);
        goBg.transform.FindChild("Morisio/item3").gameObject.GetComponent<UISprite>().spriteName = "bg_washitsu1_3";
        // Clears the door flags so the first opening in this view goes through the tween-enabling
        // path again.
        resetFusuma();
    }

    /**************************************************
    * ふすま初期化
    **************************************************/
    void resetFusuma()
    {
        // Both doors are marked closed and never opened, matching the state of a view that has
        // just been set up.
        bFusuma1 = false;
        bFusuma2 = false;
        bFirstFusuma1 = false;
        bFirstFusuma2 = false;

    }
    /// <summary>
    /// Returns all four drawer dials to 0, which is the state ctrlOtoutoHikidasiDown counts down
    /// from.
    /// </summary>
    void resetDaiyaru()
    {
        iDaiyaruCounterOne = 0;
        iDaiyaruCounterTwo = 0;
        iDaiyaruCounterThree = 0;
        iDaiyaruCounterFour = 0;
    }

    protected override void setObjOpteBg5()
    {
    }
    protected override void setObjOpteBg6()
    {
    }
    protected override void setObjOpteBg7()
    {
    }

    /**************************************************
    * 会話終了時のオプション
    **************************************************/
    protected override void setEndTalkOption(string[] strArrArg)
    {
        //トーク終了時も遅延させる
        StartCoroutine("scAutoFadeMoveTalk", strArrArg);

        // Dispatches on the number of the talk that has just ended (first argument); talks not
        // listed only get the still and full-body cleanup below.
        switch (strArrArg[0])
        {
            case "16":
                break;
            // Ending talk 34 swaps item9 for item10, redraws the item box to show it, and locks
            // the footer menu through bEndFooterMenuLock.
            case "34":
                listStrItem.Remove("item9");
                ctrlGetItem(new string[] { "item10" });
                setItemBox();
                bEndFooterMenuLock = true;
                break;
            case "58":
                ctrlGetItem(new string[] { "item9" });
                break;
            case "86":
                // The hidden-item progress string is read from PlayerPrefs; the fourth character
                // is compared with "1".
                string strKakusiItem = PlayerPrefs.GetString("KakusiItem");

                // After a normal-end clear, the result scene starts only when the fourth character
                // is "1"; otherwise the method returns before the still and full-body cleanup.
                if (bNormalEndClear)
                {
                    // The saved string must be at least four characters long here, because
                    // Substring(3, 1) reads the fourth character.
                    if (strKakusiItem.Substring(3, 1) != "1")
                    {
                        return;
                    }
                }
                    
                StartCoroutine("scGoToResult");
                break;
            case "98":
                // The first time talk 98 (the item10 touch) ends, talk 38 is chained and the
                // method returns before the cleanup; later endings fall through to it.
                if (!bPingPongTalk)
                {
                    bEndFooterMenuLock = true;
                    ctrlTalk(38, true, true);
                    bPingPongTalk = true;
                    return;
                }
                break;
            case "101":
                // Talk 101 comes from touching item23 and always leads to the result scene.
                StartCoroutine("scGoToResult");
                break;
        }
        // Removes any still picture left by the talk and clears the reference so later code sees
        // no still.
        if (goStill != null)
        {
            Destroy(goStill);
            goStill = null;
        }
        // The full-body picture is hidden only if it is still active.
        if (GC_GameManager.goFullBody.activeSelf)
        {
            GC_GameManager.goFullBody.SetActive(false);
        }
    }


    /**************************************************
    * Charaエフェクト初期化
    **************************************************/
    IEnumerator scStartCharaEffect()
    {
        // Waits one second after the still appears before fading out its op2 overlay.
        yield return new WaitForSeconds(1.0f);

        if (goStill != null)
        {
            // Sets the op2 tween to fade from opaque to transparent over 12 seconds.
            twaTmp = goStill.transform.FindChild("op2").GetComponent<TweenAlpha>();
            twaTmp.from = 1.0f;
            twaTmp.to = 0.0f;
            twaTmp.duration = 12.0f;
            // ResetToBeginning restarts the tween from its start value even if it already ran
            // once.
            twaTmp.ResetToBeginning();
            twaTmp.enabled = true;
        }
    }

    /**************************************************
    * ZmBgリセット時のオプション
    **************************************************/
    protected override void resetBgZmOpt()
    {
        // When the zoom is reset, the door flags are cleared in view 4 and the dials are set back
        // to 0000 in view 10, so the player has to enter the dial code again from 0.
        if(iNowBg == 4)
        {
            resetFusuma();
        }else if(iNowBg == 10)
        {
            resetDaiyaru();
        }
    }

    /**************************************************
    * イベント系会話開始
    **************************************************/
    IEnumerator scShowOnna()
    {
        // Input is blocked while the still loads and during the 2-second wait.
        GC_GameManager.goAllNotActive.SetActive(true);

        // The still prefab is placed into goStill by reference, so setEndTalkOption can destroy it
        // when the talk ends.
        setBottomObj("Still/Still_Onna", ref goStill);

        yield return new WaitForSeconds(2.0f);

        ctrlTalk(53, true, true);
        // The footer is hidden after talk 53 starts.
        GC_GameManager.goParrent.SetActive(false);
    }


    /**************************************************
    * BGコライダー処理
    **************************************************/
    protected override void setBgCollider(string[] strArrArgs)
    {
        // Dispatches on the name of the clicked collider; names without a case are ignored.
        switch (strArrArgs[0])
        {
            // The fridge zoom shows item09 only until item9 has been obtained.
            case "ZmReizouko":
                AudioManager.instance._Play("oepn_refrigerator");
                setBgZm("BgZm03");
                if(!bItem9Get)
                {
                    goZmBg.transform.FindChild("item09").gameObject.SetActive(true);
                }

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
            case "Morisio":
                AudioManager.instance._Play("button");
                ctrlTalk(105,true,true);
                break;
            case "ZmOsiire":
                AudioManager.instance._Play("button");
                setBgZm("BgZm04_osiire");
                break;
            case "fusuma1":
                // A door click is ignored while either door is open, so only one door can be open
                // at a time and ReverthCol closes that one.
                if (bFusuma1 || bFusuma2)
                {
                    return;
                }
                AudioManager.instance._Play("husuma");
                StartCoroutine("scFusumaOpen1");
                break;
            case "fusuma2":
                if (bFusuma1 || bFusuma2)
                {
                    return;
                }
                AudioManager.instance._Play("husuma");
                StartCoroutine("scFusumaOpen2");
                break;
            case "ReverthCol":
                StartCoroutine("scFusumaReverth");
                break;
            case "item05":
                // Starts talk 115 and destroys every object tagged ItemZm.
                ctrlTalk(115, true, true);
                MyMethod.setDestroyTag("ItemZm");
                break;
            case "key":
                ctrlGetItem(new string[] { "item6" });
                break;
            case "ToRyousin":
                moveViewDoor(new string[] { "9" });
                break;
            case "ToNikai":
                moveView(new string[] { "8" });
                break;
            // With the room open, the door simply moves to view 10. Otherwise it opens only when
            // item "10" is the selected item; any other selection gives the locked-door sound and
            // talk 2.
            case "ToOtouto":
                if (bOtoutoRoomOpen)
                {
                    moveViewDoor(new string[] { "10" });
                }
                else
                {
                    if (strSelectItemName == "10" && !bOtoutoRoomOpen)
                    {
                        AudioManager.instance._Play("door_open");
                        ctrlTalk(3, true, true);
                        bOtoutoRoomOpen = true;
                        // After the key is used, the selection highlight is hidden, the selection
                        // is cleared and item10 is removed from the inventory and item box.
                        GameObject.Find("select").gameObject.SetActive(false);
                        GC_GameManager.bItemSelect = false;
                        strSelectItemName = string.Empty;
                        listStrItem.Remove("item10");
                        setItemBox();
                    }
                    else
                    {
                        AudioManager.instance._Play("door_close");
                        ctrlTalk(2, true, true);
                    }
                }
                break;
            case "blakerCol":
                AudioManager.instance._Play("button");
                setBgZm("BgZm06_blakerSwitch");
                break;
            case "genkanCol":
                // The first entrance click after item10 has been obtained starts talk 61 instead
                // of the entrance zoom; later clicks open the zoom.
                if (!bObachanTalk && bItem10Get)
                {
                    AudioManager.instance._Play("button");
                    ctrlTalk(61, true, true);
                    bObachanTalk = true;
                    return;
                }
                else
                {
                    AudioManager.instance._Play("button");
                    setBgZm("BgZm05_genkan");
                }
                break;
            case "BgZm05_genkan":
                break;
            case "item09":
                ctrlTalk(57, true, true);
                break;
            case "eakon":
                // The air-conditioner panel opens only after item9 has been obtained.
                if (!bItem9Get)
                {
                    return;
                }
                AudioManager.instance._Play("button");
                setBgZm("BgZm02_eakon");
                // Sets the display to the stored iEakonNum, so the panel shows the last chosen
                // setting each time it is opened.
                goZmBg.transform.FindChild("ondo").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_living3_" + iEakonNum.ToString();
                break;
            case "eakon_Up":
                ctrlEakonUp();
                break;
            case "eakon_Down":
                ctrlEakonDown();
                break;
            case "OtoutoHikidasiCol":
                AudioManager.instance._Play("button");
                // With the desk unlocked, the drawer zoom opens with hikidasiOpen showing; with it
                // locked, only the setBgZm call after this block runs.
                if (bOtoutoDeskOpen)
                {
                    AudioManager.instance._Play("desk_open");
                    setBgZm("BgZm10_hikidasi");
                    goZmBg.transform.FindChild("hikidasiOpen").gameObject.SetActive(true);

                    string strKakusiItem = PlayerPrefs.GetString("KakusiItem");
                    // Hidden item23 appears in place of the poster only when all four hold: normal
                    // end cleared, poster talk seen, fourth character of the saved string not "1",
                    // and item23 not yet obtained.
                    if (bNormalEndClear && bPosutaTalk)
                    {
                        if (strKakusiItem.Substring(3, 1) != "1")
                        {
                            if (!bItem23Get)
                            {
                                goZmBg.transform.FindChild("hikidasiOpen/item23").gameObject.SetActive(true);
                                goZmBg.transform.FindChild("hikidasiOpen/Posuta").gameObject.SetActive(false);
                            }


                        }
                    }
                }
                // For a locked desk this is the only zoom opened, with the drawer left shut.
                setBgZm("BgZm10_hikidasi");
                break;
            case "hikidasi_lock":
                // After the desk is unlocked, the dial lock zoom cannot be opened again.
                if (bOtoutoDeskOpen)
                {
                    return;
                }
                AudioManager.instance._Play("button");
                setBgZmZm("BgZmZm10_Lock");
                break;
            // All four dial buttons share one handler, which is passed the button name.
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
                AudioManager.instance._Play("button");
                // Clicking the zoomed poster sets the flag that, after a normal-end clear, lets
                // item23 appear in the drawer.
                bPosutaTalk = true;
                ctrlTalk(82, true, true);
                break;
            case "note":
                AudioManager.instance._Play("button");
                setBgZm("BgZm10_note");
                break;
            case "item23":
                AudioManager.instance._Play("itemget");
                ctrlGetKakusiItem("item23");
                break;
        }
    }


    /**************************************************
    * 引き出しのダイヤル制御
    **************************************************/
    void ctrlOtoutoHikidasiDown(string strTargetDaiyaru)
    {
        // Each press turns one dial down by one and wraps from 0 to 9, updating its sprite
        // "bg_zm_brother2_" plus the digit.
        switch (strTargetDaiyaru)
        {
            case "Num1":
                // The wrap to 9 returns before the code check, which cannot match with a 9 in any
                // case.
                if (iDaiyaruCounterOne == 0)
                {
                    iDaiyaruCounterOne = 9;
                    goZmZmBg.transform.FindChild("num1").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_" + iDaiyaruCounterOne.ToString();
                    return;
                }
                else
                {
                    iDaiyaruCounterOne--;
                    goZmZmBg.transform.FindChild("num1").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_" + iDaiyaruCounterOne.ToString();
                }
                break;
            case "Num2":
                if (iDaiyaruCounterTwo == 0)
                {
                    iDaiyaruCounterTwo = 9;
                    goZmZmBg.transform.FindChild("num2").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_" + iDaiyaruCounterTwo.ToString();
                    return;
                }
                else
                {
                    iDaiyaruCounterTwo--;
                    goZmZmBg.transform.FindChild("num2").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_" + iDaiyaruCounterTwo.ToString();
                }
                break;
            case "Num3":
                if (iDaiyaruCounterThree == 0)
                {
                    iDaiyaruCounterThree = 9;
                    goZmZmBg.transform.FindChild("num3").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_" + iDaiyaruCounterThree.ToString();
                    return;
                }
                else
                {
                    iDaiyaruCounterThree--;
                    goZmZmBg.transform.FindChild("num3").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_" + iDaiyaruCounterThree.ToString();
                }
                break;
            case "Num4":
                if (iDaiyaruCounterFour == 0)
                {
                    iDaiyaruCounterFour = 9;
                    goZmZmBg.transform.FindChild("num4").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_" + iDaiyaruCounterFour.ToString();
                    return;
                }
                else
                {
                    iDaiyaruCounterFour--;
                    goZmZmBg.transform.FindChild("num4").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_brother2_" + iDaiyaruCounterFour.ToString();
                }
                break;
            default:
                break;
        }

        // The code is 1-0-1-0. From a reset state of 0000, nine presses on Num1 (0→9→8…→1) and
        // nine on Num3 open the drawer, with Num2 and Num4 left at 0.
        if (iDaiyaruCounterOne == 1 && iDaiyaruCounterTwo == 0 && iDaiyaruCounterThree == 1 && iDaiyaruCounterFour == 0)
        {
            StartCoroutine("scOtoutoDeskOpen");
        }

    }

    /**************************************************
    * 引き出しを開ける
    **************************************************/
    IEnumerator scOtoutoDeskOpen()
    {
        // Input is blocked for the one-second wait before the drawer opens.
        GC_GameManager.goAllNotActive.SetActive(true);
        // The flag is set before the wait, so the lock and drawer clicks already see the desk as
        // unlocked.
        bOtoutoDeskOpen = true;
        yield return new WaitForSeconds(1f);
        // The dial zoom layer is destroyed and its selection flag cleared, which returns to the
        // desk zoom underneath.
        Destroy(goZmZmBg);
        goZmZmBg = null;
        GC_GameManager.bZmZmBgSelect = false;

        AudioManager.instance._Play("desk_answer");
        // Shows the open drawer on the desk zoom, which stays in place under the dial layer.
        goZmBg.transform.FindChild("hikidasiOpen").gameObject.SetActive(true);

        // Uses talk 3, the same talk started when the locked room is opened.
        ctrlTalk(3, true, true);
    }

    /**************************************************
    * エアコンの温度制御
    **************************************************/
    private void ctrlEakonUp()
    {
        AudioManager.instance._Play("system_button");
        // Raises the setting by one and wraps 9 to 0; for example 9 becomes 0, which then stops
        // counting toward the event because it is below 5.
        if (iEakonNum < 9)
        {
            iEakonNum += 1;
        }
        else
        {
            iEakonNum = 0;
        }
        goZmBg.transform.FindChild("ondo").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_living3_" + iEakonNum.ToString();

    }
    /// <summary>
    /// Lowers the setting by one and wraps 0 to 9, so going down from 0 gives 9.
    /// </summary>
    private void ctrlEakonDown()
    {
        AudioManager.instance._Play("system_button");
        if (iEakonNum > 0)
        {
            iEakonNum--;
        }
        else
        {
            iEakonNum = 9;
        }
        goZmBg.transform.FindChild("ondo").gameObject.GetComponent<UISprite>().spriteName = "bg_zm_living3_" + iEakonNum.ToString();

    }


    /**************************************************
    * Question回答
    **************************************************/
    protected override void setQuestionAns(string[] strArrArgs)
    {
        //Question系を消す
        Destroy(goQuestion);
        // Clears the reference so other code no longer sees a question as open.
        goQuestion = null;

        // The question panel and any zoom are removed before the answer is handled.
        GC_GameManager.goHeaderOff.SetActive(true);

        //ZmBgを消す
        if (goZmBg != null)
        {
            Destroy(goZmBg);
            goZmBg = null;
        }

        AudioManager.instance._Play("button");
        // Only view 5 has a question with an effect here; answers in other views get the cleanup
        // above and nothing else.
        switch (iNowBg)
        {
            case 5:
                switch (strArrArgs[0])
                {
                    // "Yes" obtains item8 through ctrlGetItem.
                    case "Yes":
                        ctrlGetItem(new string[] { "item8" });
                        break;
                    default:
                        // Any other answer sets bItem8Get without adding the item and shows the
                        // footer again.
                        bItem8Get = true;
                        GC_GameManager.goParrent.SetActive(true);
                        break;
                }
                break;
        }
    }


    /**************************************************
    * Question表示
    **************************************************/
    protected override void showQuestion(string strQuestionNum)
    {
        // Hides the footer, shows the header-off object and loads the prefab by number, so "3"
        // loads "Question/Question3" into goQuestion.
        GC_GameManager.goParrent.SetActive(false);
        GC_GameManager.goHeaderOff.SetActive(true);

        setBottomObj("Question/Question" + strQuestionNum, ref goQuestion);
    }

    /**************************************************
    * アイテムタッチイベント
    **************************************************/
    protected override void setItemTalkCommon(string strItemName)
    {
        // Only item9, item10 and item23 start a talk when touched; talks 98 and 101 are then
        // handled by setEndTalkOption.
        switch (strItemName)
        {
            case "item9":
                ctrlTalk(94, false, true);
                break;
            case "item10":
                ctrlTalk(98, false, true);
                break;
            case "item23":
                ctrlTalk(101, false, true);
                break;
        }

    }
    /**************************************************
    * BG移動オプション
    **************************************************/
    protected override void setFooterBtnParamOpt()
    {
        // Binds the footer buttons for the current view: views 2 to 7 form a left-right row
        // (3-2-4-5-6-7), view 8 leads back to 5 and right to 11, views 9, 10 and 11 return to 8,
        // and 12 returns to 11.
        switch (iNowBg)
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
            // Views 8 to 12 use the centre button to go back; views 9 and 10 are entered through
            // doors from setBgCollider rather than from this table.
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


    /**************************************************
    * BG移動ボタンを閉じるor開くオプション
    **************************************************/
    protected override void setFooterBtnOn()
    {
        // A locked footer or an open zoom hides the whole footer before any per-view buttons are
        // set.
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


        // Shows only the buttons each view needs; views 3 and 7 are the ends of the row and get
        // one side button, and views 8 to 12 show only the centre button.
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

    /**************************************************
    * BG移動終了時のオプション
    **************************************************/
    protected override bool moveViewEndOption()
    {
        // Checks run in order and the first match wins: the first arrival in view 2 gives talk 12,
        // then the air-conditioner count, then the first arrival in view 10 gives talk 45.
        if (iNowBg == 2 && !bLivingTalk)
        {
            //会話開始時間を遅延させる
            StartCoroutine("scTimeLagTalk", 12);
            bLivingTalk = true;
            return true;
        }
        else if (bItem9Get && bLivingTalk && iEakonNum >= 5 && !bKooriEvent)
        {
            // While the condition holds, every move adds one, wherever it ends. With the setting
            // at 5 or more, the fourth move starts talk 31. Until then, a move into view 10 is
            // counted here and does not start talk 45.
            iKooriEventNum++;
            // The counter is compared with exactly 4, and bKooriEvent stops it from being checked
            // again after the event.
            if (iKooriEventNum == 4)
            {
                bKooriEvent = true;

                //会話開始時間を遅延させる
                StartCoroutine("scTimeLagTalk", 31);
                return true;
            }
        }
        else if (iNowBg == 10 && !bOtoutoRoomTalk)
        {
            //会話開始時間を遅延させる
            StartCoroutine("scTimeLagTalk", 45);
            bOtoutoRoomTalk = true;
            return true;
        }
        // Returns true only when a delayed talk has been started.
        return false;
    }

    /**************************************************
    * 会話開始時間を遅延させる
    **************************************************/
    IEnumerator scTimeLagTalk(int iTalkNo)
    {

        // Input stays blocked from the end of the move until the talk starts one second later.
        GC_GameManager.goAllNotActive.SetActive(true);
        yield return new WaitForSeconds(1.0f); //1秒待つ

        ctrlTalk(iTalkNo, true, true);
    }

    /**************************************************
    * ふすまアニメーション開く
    **************************************************/
    //居る状態→居ない状態用
    IEnumerator scFusumaOpen1OnnanokoInai()
    {
        // Plays the door sound itself, unlike scFusumaOpen1, whose caller plays it.
        AudioManager.instance._Play("husuma");
        GC_GameManager.goAllNotActive.SetActive(true);
        // Hides the Onnanoko object before the door opens.
        goZmBg.transform.FindChild("Onnanoko").gameObject.SetActive(false);

        // Opens door 1 like scFusumaOpen1, but ends by starting talk 66 after one second instead
        // of unblocking input.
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
        ctrlTalk(66, true, true);

    }
    /// <summary>
    /// Opens door 1, marks it open and unblocks input after the one-second animation time.
    /// </summary>
    IEnumerator scFusumaOpen1()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        // The first opening enables the TweenPosition so it runs from its configured start; later
        // openings call PlayForward after PlayReverse has closed it.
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
        GC_GameManager.goAllNotActive.SetActive(false);
    }
    /// <summary>
    /// Same steps as scFusumaOpen1 but for door 2, with only the door's own first-opening flag
    /// checked.
    /// </summary>
    IEnumerator scFusumaOpen2()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        // Only the first opening of door 2 enables its tween; after that PlayForward is used.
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

    /**************************************************
    * ふすまアニメーションがえす
    **************************************************/
    IEnumerator scFusumaReverth()
    {
        // Input is blocked while a door slides shut.
        GC_GameManager.goAllNotActive.SetActive(true);
        // Closes door 1 if it is open, otherwise plays door 2 in reverse, and clears that door's
        // open flag.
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


        // Waits for the tween's one-second run before input is allowed again.
        yield return new WaitForSeconds(1.0f);
        GC_GameManager.goAllNotActive.SetActive(false);
    }
}
