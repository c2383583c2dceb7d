/*
 * Runs the stage-clear screen. Unless bkakinNoAd is set, Start swaps the colour banner for the
 * black one; it then loads the stage_clear BGM and the button SE and starts scResultEffect. That
 * coroutine shows the result panel after 3 seconds and the buttons 1 second later. nextScene
 * advances AppManager.iChallengeStgNum by one and restores the colour banner. After a 2-second
 * fade, scFadeIn passes the first argument to AppManager as the scene name and moves to Load.
 */
using UnityEngine;
using System.Collections;

public class ResultManager : MonoBehaviour {


    public GameObject goNextBtn;
    public GameObject goFadeIn;

    public GameObject goAllNonActive;

    public GameObject goResultPanel;

    public GameObject goBtnSet;

    void Start () {

		if(AppManager.instance.bkakinNoAd == false)
		{ 
            AdsManager.instance.ctrlShowBanner((int)AdsManager.enumBanner.BANNER_COLOR, false);
            AdsManager.instance.ctrlShowBanner((int)AdsManager.enumBanner.BANNER_BLACK, true);
		}

        AudioManager.instance._Destroy(enumSoundType.BGM, true);
        AudioManager.instance._Destroy(enumSoundType.SE, true);
        AudioManager.instance._SetData("stage_clear", enumSoundType.BGM, false, 1.0f, false);
        AudioManager.instance._SetData("button", enumSoundType.SE, false, 0.5f, false);


        StartCoroutine("scResultEffect");
    }

    /// <summary>
    /// strArry[0] is the scene name that LoadManager will load; an empty array throws.
    /// </summary>
    public void nextScene(string[] strArry)
    {
        goAllNonActive.SetActive(true);
        if (!AppManager.instance.bkakinNoAd)        // ノーマルバージョンは広告表示
        {
            AdsManager.instance.ctrlShowBanner((int)AdsManager.enumBanner.BANNER_COLOR, true);
            AdsManager.instance.ctrlShowBanner((int)AdsManager.enumBanner.BANNER_BLACK, false);
        }
        // The increment happens at once, before the 2-second fade begins.
        AppManager.instance.iChallengeStgNum++;
        AudioManager.instance._Play("button");
        StartCoroutine("scFadeIn", strArry[0]);
    }



    /// <summary>
    /// The scene name arrives as the string parameter of StartCoroutine.
    /// </summary>
    IEnumerator scFadeIn(string nextSceneName)
    {
        goFadeIn.SetActive(true);
        yield return new WaitForSeconds(2.0f);

        // Must be set before setMoveScene, because LoadManager.Start reads it.
        AppManager.instance.strLoadScene = nextSceneName;
        AppManager.instance.setMoveScene("Load");

    }


    IEnumerator scResultEffect()
    {
        yield return new WaitForSeconds(3.0f);
        AudioManager.instance._Play("stage_clear");
        goResultPanel.SetActive(true);
        yield return new WaitForSeconds(1.0f); ;
        goBtnSet.SetActive(true);
    }

}
