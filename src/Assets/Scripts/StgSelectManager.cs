/*
 * Unlocks stage buttons according to saved progress and sends the player either to a chosen stage
 * or back, through a fade. Start registers the two button sounds and runs setStgSelect. Each
 * button handler switches goAllNonActive on, plays a sound and starts scFadeIn. After the fade,
 * scFadeIn hands the target scene name to AppManager and moves to the Load scene.
 */
using UnityEngine;
using System.Collections;

using MyLib;

public class StgSelectManager : MonoBehaviour {

	public GameObject	goFadeIn;

	public GameObject goAllNonActive;
	public GameObject goBtnSet;
	public GameObject goBtnSet2;

	public GameObject goStg1Btn;
	public GameObject goStg2Btn;
	public GameObject goStg3Btn;
	public GameObject goStg4Btn;
	public GameObject goStg5Btn;
	public GameObject goStg6Btn;
	public GameObject goStg7Btn;

	/// <summary>
	/// Lets the lock-clearing switch in setStgSelect run only once for this component; later calls
	/// still switch goAllNonActive off.
	/// </summary>
	bool bBtnActFlg = true;


	void Start () {
		AudioManager.instance._SetData( "button",			enumSoundType.SE, false, 0.5f, false );
		AudioManager.instance._SetData("start_button", enumSoundType.SE, false, 0.5f, false);

		setStgSelect ();
	}
	
	/// <summary>
	/// strArry[0] is the scene to load and strArry[1] is the stage number to challenge. int.Parse
	/// throws if strArry[1] is not an integer, and by then goAllNonActive is already on but no
	/// sound or fade has started.
	/// </summary>
	public void nextScene( string[] strArry ) {
		goAllNonActive.SetActive (true);

		AppManager.instance.iChallengeStgNum = int.Parse (strArry [1]);
		AudioManager.instance._Play( "start_button" );
		StartCoroutine( "scFadeIn", strArry[0] );

	}

	/// <summary>
	/// Only strArry[0] is read here, so the stage to challenge is left as it was.
	/// </summary>
	public void nextSceneBack( string[] strArry ) {
		goAllNonActive.SetActive (true);

		AudioManager.instance._Play( "button" );
		StartCoroutine( "scFadeIn", strArry[0] );

	}

	/// <summary>
	/// The 2.5 second wait gives the fade object time to play before the move to the Load scene,
	/// which receives the real destination through strLoadScene.
	/// </summary>
	IEnumerator scFadeIn ( string nextSceneName ){
		
		goFadeIn.SetActive( true );
		yield return new WaitForSeconds( 2.5f );

		AppManager.instance.strLoadScene	= nextSceneName;
		AppManager.instance.setMoveScene("Load");
		
	}

	public void setStgSelect	(){

		// This undoes the goAllNonActive switch that nextScene and nextSceneBack turn on.
		goAllNonActive.SetActive (false);

		if (bBtnActFlg == true) {
			bBtnActFlg = false;

			// The case number is the count of stages cleared plus one, and that many lock sprites
			// are hidden, counting up from stage 1. With iClearStgNum 3 the case is 4, so stages 1
			// to 4 show as unlocked. Any value outside 1 to 7 reaches default, which hides no
			// lock. Each button needs a child named Lock that holds a UISprite, or the line
			// throws.
			switch (PPManager.instance.iClearStgNum + 1) {
			
			case 1:

					goStg1Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;

					break;

				case 2:

					goStg1Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg2Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;

					break;

				case 3:

					goStg1Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg2Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg3Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;

					break;

				case 4:

					goStg1Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg2Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg3Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg4Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;

					break;

				case 5:

					goStg1Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg2Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg3Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg4Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg5Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					

					break;

				case 6:

					goStg1Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg2Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg3Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg4Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg5Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg6Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					
					break;

				case 7:

					goStg1Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg2Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg3Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg4Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg5Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg6Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					goStg7Btn.transform.FindChild ("Lock").gameObject.GetComponent<UISprite> ().enabled = false;
					
					break;

				default:
					break;

			}
		}
	}

}
