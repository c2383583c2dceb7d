/*
 * Turns a click into a SendMessage call on a chosen target object. OnClick finds goTarget from
 * BtnTarget (by tag, by name, itself or its parent) and then calls strFuncName on it, passing
 * strArrArg when it has entries. When bWait is set, the scOnClick coroutine sends the call
 * fWaitSecond seconds later, and bBtnActCommonFlg blocks further clicks until that call has run.
 */
using UnityEngine;
using System.Collections;
using MyLib;

public class BtnMng : MonoBehaviour {
	
	
	[SerializeField]
	private float fWaitSecond = 0.5f;
	/// <summary>
	/// When true, the message is sent after fWaitSecond through scOnClick instead of at once.
	/// </summary>
	public bool bWait = false;
	
	public bool bGameMode = false;
	public bool bAppMode = false;
	/// <summary>
	/// Set while a delayed call is pending; OnClick returns early, so clicks made during the wait
	/// are dropped.
	/// </summary>
	bool bBtnActCommonFlg = false;
	
	public MyLib.MyDT.EnumBtnTarget BtnTarget= global::MyLib.MyDT.EnumBtnTarget.None;
	public string strTOName = null;
	public string strFuncName  = null;
	/// <summary>
	/// Sent as a single string[] parameter; receivers such as GameOverManager.nextScene and
	/// ResultManager.nextScene read element 0 as a scene name.
	/// </summary>
	public string[] strArrArg = new string[]{};
	
	private bool bIsHover;
	
	private GameObject goTarget;
	private GameObject test;
	
	void OnClick() {
		// Runs before the early returns, so every click calls startAdCount(0), including a dropped
		// one.
		TimeManager.instance.startAdCount(0);
		if ( bBtnActCommonFlg == true ) return;
		if ( string.Empty == strFuncName ) return;
		
		// For a BtnTarget with no case here, goTarget keeps the object found by an earlier click,
		// or stays null on the first click, so the null check below returns.
		switch ( BtnTarget ) {
		case MyDT.EnumBtnTarget.AppManager:
			goTarget = GameObject.FindGameObjectWithTag("AppManager");
			break;
		case MyDT.EnumBtnTarget.SceneManager:
			goTarget = GameObject.FindGameObjectWithTag("SceneManager");
			break;

		case MyDT.EnumBtnTarget.SocialManager:
			goTarget = GameObject.FindGameObjectWithTag("SocialManager");
			break;
		case MyDT.EnumBtnTarget.Other:
			goTarget = GameObject.Find(strTOName);
			break;
		case MyDT.EnumBtnTarget.Self:
			goTarget = gameObject;
			break;
		case MyDT.EnumBtnTarget.Parrent:
			goTarget = gameObject.transform.parent.gameObject;
			break;
		case MyDT.EnumBtnTarget.BgScript:
			goTarget = GameObject.FindGameObjectWithTag("BgScript");
			break;
			
			
		}
		
		// A tag or name lookup that finds nothing gives null, and the click then does nothing.
		if ( null == goTarget ) return;
		
		if ( bWait == true ) {
			bBtnActCommonFlg = true;
			// The coroutine reads goTarget, strFuncName and strArrArg when the wait ends, not at
			// click time.
			StartCoroutine( "scOnClick" );
		}
		else {
			
			if ( 0 < strArrArg.Length ) {
				goTarget.SendMessage( strFuncName, strArrArg );
			}
			else {
				
				
				goTarget.SendMessage( strFuncName );
			}
		}
		
	}
	
	IEnumerator scOnClick() {
		yield return new WaitForSeconds(fWaitSecond);
		
		if ( 0 < strArrArg.Length ) {
			goTarget.SendMessage( strFuncName, strArrArg );
		}
		else {
			goTarget.SendMessage( strFuncName );
		}
		// Cleared only after the message is sent, which lets clicks through again.
		bBtnActCommonFlg = false;
		
	}

}
