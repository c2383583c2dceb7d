/*
 * A plain holder, not a component, for the GameObject, UISprite and UILabel references of one talk
 * display: a full-body sprite pair with its label and a face-icon sprite pair with its label, all
 * null until assigned.
 */
using UnityEngine;

public class TalkObj {
	public GameObject goParrent = null;
	public GameObject goFullLabel = null;
	
	public GameObject goFullBodyBase = null;
	public UISprite uisFullBodyBase = null;
	public GameObject goFullBodyFace = null;
	public UISprite uisFullBodyFace	 = null;
	
	public GameObject goFaceLabel = null;
	public UILabel uilFaceLabel = null;
	
	public GameObject goFaceIconBase = null;
	public UISprite uisFaceIconBase = null;
	public GameObject goFaceIconFace = null;
	public UISprite uisFaceIconFace = null;
	
	public TalkObj ()
	{
	}
}
