/*
 * Runs the title screen. Start applies the saved purchases to the ad and skip flags and resets the
 * sounds. It then plays a timed reveal of the title parts and seeds the hidden-item preference.
 * The menu, help, shop and consent panels are built from prefabs under goBottomObj and are
 * destroyed again when closed, with goOverRay shown while one is open. nextScene fades out and
 * moves through the Load scene, first setting the stage to challenge to the one after the last
 * cleared stage.
 */
using UnityEngine;
using System.Collections;

using MyLib;

public class TitleManager : MonoBehaviour {

	public GameObject	goMiddleObj;
	public GameObject	goBottomObj;

	GameObject			goMenu;
	GameObject			goHelp;

	public GameObject	goFadeIn;
	public GameObject goAllNonActive;
	public GameObject goTitlePanel;
	public GameObject goBtnSet;
	public GameObject goBtnSet2;

	public GameObject goKiri1;
	public GameObject goKiri2;
	public GameObject goKiri3;
	public GameObject goKiri4;

	public GameObject	goOverRay;
	public GameObject	goShop;

	GameObject goKojinDoui;

	void Start () {

		// The allactive purchase sets both the no-ad and the skip flag, while skipactive and
		// noadactive each set only their own flag.
		if( PPManager.instance.getPPPurchase( "allactive" ) == "1" ) {
			AppManager.instance.bkakinNoAd = true;
			AppManager.instance.bkakinSkipBtn = true;
		}
		if( PPManager.instance.getPPPurchase( "skipactive" ) == "1" ) {
			AppManager.instance.bkakinSkipBtn = true;
		}
		if( PPManager.instance.getPPPurchase( "noadactive" ) == "1" ) {
			AppManager.instance.bkakinNoAd = true;
		}
		if( AppManager.instance.bkakinNoAd == false ) {
        	AdsManager.instance.ctrlShowBanner((int)AdsManager.enumBanner.BANNER_COLOR, false);
			AdsManager.instance.ctrlShowBanner((int)AdsManager.enumBanner.BANNER_BLACK, true);
		}

		// Every registered BGM and SE entry is dropped before the title sounds are registered
		// again, so sounds from an earlier scene do not carry over.
		AudioManager.instance._Destroy( enumSoundType.BGM, true );
		AudioManager.instance._Destroy( enumSoundType.SE, true );
		AudioManager.instance._SetData( "top",				enumSoundType.BGM,	false,1f,	true );

		AudioManager.instance._SetData( "button",			enumSoundType.SE, 	false, 0.5f, false );
		AudioManager.instance._SetData("start_button", enumSoundType.SE, false, 0.5f, false);
		AudioManager.instance._Play     ( "top" );

		StartCoroutine ("scTitleEffect");

		initPrefs ();

	}
	
	public void nextScene( string[] strArry ) {

		goAllNonActive.SetActive (true);


		// Only the Game destination plays start_button; every other destination plays the plain
		// button sound.
		if (strArry [0] == "Game") {
			AudioManager.instance._Play( "start_button" );
		} else {
			AudioManager.instance._Play( "button" );

		}

		StartCoroutine( "scFadeIn", strArry[0] );

	}

	void initPrefs(){
		// PlayerPrefs.GetString returns an empty string for a missing key, so a first run also
		// seeds the six-character value.
		if (PlayerPrefs.GetString ("KakusiItem") == string.Empty || PlayerPrefs.GetString ("KakusiItem") == null) {
			PlayerPrefs.SetString ("KakusiItem", "000000");
		}
	}
			
	
	IEnumerator scFadeIn ( string nextSceneName ){

		// fade
		if (nextSceneName == "Game") {
			// Only the Game path stops the title music here; other destinations keep it playing
			// through the fade.
			AudioManager.instance._StopEffect( "top" , 1f);
			

		}
		goFadeIn.SetActive( true );
		yield return new WaitForSeconds( 2.5f );
		
		// The cleared count is reloaded before it is read, and the stage to challenge is the next
		// one: with 2 stages cleared, stage 3 is challenged.
		PPManager.instance.getPP("ClearStgNum");
		AppManager.instance.iChallengeStgNum=PPManager.instance.iClearStgNum+1;
		AppManager.instance.strLoadScene	= nextSceneName;
		AppManager.instance.setMoveScene("Load");
		
	}

	IEnumerator scTitleEffect(){
		
		// From Start, the four goKiri objects appear at 3.0, 3.3, 3.6 and 3.9 seconds, the title
		// panel at 4.2, goBtnSet at 5.2 and goBtnSet2 at 6.2.
		yield return new WaitForSeconds( 3f );

		goKiri1.SetActive (true);
		yield return new WaitForSeconds( 0.3f);

		goKiri2.SetActive (true);
		yield return new WaitForSeconds( 0.3f);

		goKiri3.SetActive (true);
		yield return new WaitForSeconds( 0.3f);

		goKiri4.SetActive (true);
		yield return new WaitForSeconds( 0.3f);
		
		goTitlePanel.SetActive( true );

		yield return new WaitForSeconds( 1f );

		goBtnSet.SetActive (true);
		
		yield return new WaitForSeconds( 1f );

		goBtnSet2.SetActive (true);


	}
	
	void showMenu(){
		
		AudioManager.instance._Play( "button" );
		
		// The Off and On children of BGMBack are set from bSound, so the toggle matches the
		// current sound state when the menu opens.
		setBottomObj( "Common/Menu",  ref goMenu );
		if (AppManager.instance.bSound) {
			goMenu.transform.FindChild ("BGMBack/Off").gameObject.SetActive (false);
			goMenu.transform.FindChild ("BGMBack/On").gameObject.SetActive (true);
		} else {
			goMenu.transform.FindChild ("BGMBack/Off").gameObject.SetActive (true);
			goMenu.transform.FindChild ("BGMBack/On").gameObject.SetActive (false);
		}

		goOverRay.SetActive (true);

	}
	
	void closeMenu(){

		AudioManager.instance._Play( "button" );

		Destroy( goMenu );
		goMenu = null;

		goOverRay.SetActive (false);
	}
	
	void showHelp(){
		
		AudioManager.instance._Play( "button" );
		
		// Help replaces the menu, and closeHelp builds a new menu. The overlay stays on through
		// both steps.
		Destroy( goMenu );
		goMenu = null;
		
		setBottomObj( "Common/Help", ref goHelp  );

		goOverRay.SetActive (true);
	}
	
	void closeHelp(){
		
		AudioManager.instance._Play( "button" );

		Destroy( goHelp );
		goHelp = null;
		
		setBottomObj( "Common/Menu", ref goMenu  );

		goOverRay.SetActive (true);
	}
	
	void showShop(){
		
		AudioManager.instance._Play( "button" );

		// goShop is overwritten with the new instance, and closeShop destroys whatever it holds.
		setBottomObj( "Common/Shop",  ref goShop );

		goShop.transform.FindChild ("Btn/puratinaBtn/price").gameObject.GetComponent<UILabel> ().text = AppManager.instance.strItem1Price;
		goShop.transform.FindChild ("Btn/skipBtn/price").gameObject.GetComponent<UILabel> ().text = AppManager.instance.strItem2Price;
		goShop.transform.FindChild ("Btn/noadBtn/price").gameObject.GetComponent<UILabel> ().text = AppManager.instance.strItem3Price;

		if ( PPManager.instance.getPPPurchase( "skipactive" ) == "1" ) {						
			goShop.transform.FindChild ("Btn/skipBtn/Lock").gameObject.SetActive (true);
		}
		if (PPManager.instance.getPPPurchase ("noadactive") == "1") {
			goShop.transform.FindChild ("Btn/noadBtn/Lock").gameObject.SetActive (true);
		}
		// The set button's Lock is shown only when both skipactive and noadactive are set.
		if (PPManager.instance.getPPPurchase ("skipactive") == "1" && PPManager.instance.getPPPurchase ("noadactive") == "1") {
			goShop.transform.FindChild ("Btn/puratinaBtn/Lock").gameObject.SetActive (true);
		}

		goOverRay.SetActive (true);
	}
	
	void closeShop(){
		
		AudioManager.instance._Play( "button" );

		Destroy( goShop );
		goShop = null;

		goOverRay.SetActive (false);
	}

	protected GameObject setMiddleObj( string strPrefabPath, ref GameObject goObj ) {
		goObj	= MyMethod.setInstantiate( strPrefabPath );
		MyMethod.setParrent( ref goObj, ref goMiddleObj );
		return goObj;
	}

	/// <summary>
	/// The new instance is written through the ref argument into the caller's field and is also
	/// returned. It is parented under goBottomObj, while setMiddleObj parents under goMiddleObj
	/// instead.
	/// </summary>
	protected GameObject setBottomObj( string strPrefabPath, ref GameObject goObj ) {
		goObj	= MyMethod.setInstantiate( strPrefabPath );
		MyMethod.setParrent( ref goObj, ref goBottomObj );
		return goObj;

	}

	void debugGalClear(){

		AudioManager.instance._Play( "button" );

		// This wipes every PlayerPrefs key, including KakusiItem, which initPrefs seeds again only
		// on the next Start.
		PlayerPrefs.DeleteAll ();
	}

	void debugNormalEnd(){

		AudioManager.instance._Play( "button" );

		// With ClearStgNum at 6, the next trip through scFadeIn challenges stage 7.
		PPManager.instance.setPP ("ClearStgNum", 6);
		PlayerPrefs.SetString ("EndingFlg", "NormalEnd");
	}

	void debugKakusiComp(){
		
		AudioManager.instance._Play( "button" );
		PlayerPrefs.SetString( "KakusiItem", "111111" );
	}

	void setSEOnOff(){

		if ( AppManager.instance.bSound ) {
			// Volume 0 silences all audio through AudioListener, so the button sound is played
			// only on the way back on. Both branches read the toggle children of goMenu, so the
			// menu must be open.
			AudioListener.volume = 0;
			goMenu.transform.FindChild ("BGMBack/Off").gameObject.SetActive (true);
			goMenu.transform.FindChild ("BGMBack/On").gameObject.SetActive (false);
			AppManager.instance.bSound = false;

		} else {
			AudioListener.volume = 1;
			goMenu.transform.FindChild ("BGMBack/Off").gameObject.SetActive (false);
			goMenu.transform.FindChild ("BGMBack/On").gameObject.SetActive (true);
			AudioManager.instance._Play( "button" );
			AppManager.instance.bSound = true;

		}
	}

	/// <summary>
	/// The consent panel replaces the menu, and closeDouiText builds a new menu before destroying
	/// the panel. goOverRay is left as it was.
	/// </summary>
	void showDouiText() {
		Destroy( goMenu );
		goMenu 		= null;

		AudioManager.instance._Play( "button" );
		setBottomObj( "Common/KojinDoui",  ref goKojinDoui );
	}
	
	void closeDouiText() {
		setBottomObj( "Common/Menu", ref goMenu  );
		AudioManager.instance._Play( "button" );
		
		Destroy( goKojinDoui );
		goKojinDoui 	= null;
	}
	
}
