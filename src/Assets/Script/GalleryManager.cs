/*
 * Handles the gallery scene's buttons. A hint button stores the hint item number and asks
 * AdsManager for a video, and a profile button stores the profile number and opens the Game scene.
 * Every scene change locks input, shows the fade and, after 2 seconds, loads the Load scene with
 * the target kept in AppManager.strLoadScene.
 */
using UnityEngine;
using System.Collections;

/********************
 * ギャラリー：ヒント動画とプロフィールの選択
 ********************/
public class GalleryManager : MonoBehaviour {

	public GameObject goFadeIn;
	public GameObject goAllNonActive;

	void Start () {
		AudioManager.instance._SetData("button", enumSoundType.SE, false, 0.5f, false);
		AudioManager.instance._SetData("cancel", enumSoundType.SE, false, 0.5f, false);
	}

	//ヒント動画を見る（見終わるとshowAfterMovie）
	public void showHintMovie (string[] strArry) {
		AudioManager.instance._Play("button");
		AppManager.instance.iHintItemNo = int.Parse(strArry[0]);
		AdsManager.instance.ctrlShowVideo();
	}

	public void showAfterMovie () {
		AppManager.instance.finishedMovieAD();
	}

	//プロフィールを見る（終わるとギャラリーに戻る）
	public void showProfile (string[] strArry) {
		AppManager.instance.bProfileFlg = true;
		// The profile number, for example 2, becomes Csv/Profile2 in StgBase.setProfileCsvData
		// once the Game scene is up. int.Parse throws if the argument is not a number.
		AppManager.instance.iProfileNum = int.Parse(strArry[0]);
		nextScene(new string[]{ "Game" });
	}

	public void nextScene (string[] strArry) {
		goAllNonActive.SetActive(true);
		AudioManager.instance._Play("button");
		StartCoroutine("scFadeIn", strArry[0]);
	}

	IEnumerator scFadeIn (string nextSceneName) {
		goFadeIn.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		AppManager.instance.strLoadScene = nextSceneName;
		AppManager.instance.setMoveScene("Load");
	}
}
