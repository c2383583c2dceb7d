/*
 * Runs the game-over screen. Start swaps in the gameover BGM and the button SE, hides the colour
 * banner and starts scGameOverEffect, which shows the panel after 3 seconds and the buttons 1
 * second later. nextScene is reached from a button with the scene name as its first argument. It
 * activates goAllNonActive and plays the button sound, then fades for 2 seconds and passes the
 * name to AppManager before moving to Load, where LoadManager loads it.
 */
using UnityEngine;
using System.Collections;
public class GameOverManager : MonoBehaviour {
	public GameObject goTitleBtn;
	public GameObject goFadeIn;
	
	public GameObject goAllNonActive;
	
	public GameObject goGameOverPanel;
	
	public GameObject goBtnSet;
	
	void Start () {
        AudioManager.instance._Destroy(enumSoundType.BGM      , true);
        AudioManager.instance._Destroy(enumSoundType.SE        , true);
        AudioManager.instance._SetData("gameover", enumSoundType.BGM   , false, 1.0f, false);
        AudioManager.instance._SetData("button",   enumSoundType.SE    , false, 0.5f, false);

        AdsManager.instance.ctrlShowBanner((int)AdsManager.enumBanner.BANNER_COLOR, false);
        
        StartCoroutine("scGameOverEffect");
	}
    /// <summary>
    /// strArry must have at least one element; an empty array throws before the fade starts.
    /// </summary>
    public void nextScene(string[] strArry)
    {
        goAllNonActive.SetActive(true);
        AudioManager.instance._Play("button");
        StartCoroutine("scFadeIn", strArry[0]);
    }



    IEnumerator scFadeIn(string nextSceneName)
    {
        goFadeIn.SetActive(true);
        yield return new WaitForSeconds(2.0f);

        // While bkakinNoAd is set, no banner is changed.
        if (!AppManager.instance.bkakinNoAd)
        {
            AdsManager.instance.ctrlShowBanner((int)AdsManager.enumBanner.BANNER_BLACK, false);
            AdsManager.instance.ctrlShowBanner((int)AdsManager.enumBanner.BANNER_COLOR, true);
        }

        // Must be set before setMoveScene, because LoadManager.Start reads strLoadScene to choose
        // the scene to load.
        AppManager.instance.strLoadScene = nextSceneName;
        AppManager.instance.setMoveScene("Load");
    }
	
	
	
	IEnumerator scGameOverEffect() {
		yield return new WaitForSeconds (3.0f);
		AudioManager.instance._Play("gameover");
		goGameOverPanel.SetActive(true);
        if (!AppManager.instance.bkakinNoAd)
        {
            AdsManager.instance.ctrlShowBanner((int)AdsManager.enumBanner.BANNER_BLACK, true);
        }
		yield return new WaitForSeconds (1.0f);;
		goBtnSet.SetActive(true);
	}

}
