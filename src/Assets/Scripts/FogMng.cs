/*
 * Drifts a fog sprite sideways with an NGUI TweenPosition, randomizing its start, direction and
 * speed on each pass. Awake keeps the inspector's from and to points. Start runs the first pass
 * from a random X, and TweenPosSetEvent picks a new height and replays from the kept start X.
 */
using UnityEngine;

public class FogMng : MonoBehaviour {

	private float FromPositionX;
	private float FromPositionY;
	private float ToPositionX;
	private float ToPositionY;
	private bool RivaseFlg;
	public TweenPosition Twp;

	// Use this for initialization
	void Awake () {
		FromPositionX = Twp.from.x;
		FromPositionY = Twp.from.y;
		ToPositionX = Twp.to.x;
		ToPositionY = Twp.to.y;
	}
	
	void Start () {
		FastPostion ();
	}

	void FastPostion(){
		float RandomPositionX = Random.Range (-400 , 380);
		// Random.Range(1, 7) returns 1 to 6, so 2, 4 or 6 (half the cases) mirror the path by
		// negating both X values.
		if (Random.Range (1 , 7) %2 ==0){
			RivaseFlg = true;
		}else{
			RivaseFlg = false;
		}
		
		if (!RivaseFlg){
			Twp.from.x = RandomPositionX;
			Twp.from.y = FromPositionY;
			Twp.to.x = ToPositionX;
			Twp.to.y = ToPositionY;
		}else{
			Twp.from.x = -1*RandomPositionX;
			Twp.from.y = FromPositionY;
			Twp.to.x = -1*ToPositionX;
			Twp.to.y = ToPositionY;
		}
		creatNewSpeed();
		Twp.PlayForward();
	}

	void creatNewtweenPosition(){
		if (Random.Range (1 , 7) %2 ==0){
			RivaseFlg = true;
		}else{
			RivaseFlg = false;
		}
		
		if (!RivaseFlg){
			Twp.from.x = FromPositionX;
			Twp.from.y = FromPositionY;
			Twp.to.x = ToPositionX;
			Twp.to.y = ToPositionY;
		}else{
			Twp.from.x = -1*FromPositionX;
			Twp.from.y = FromPositionY;
			Twp.to.x = -1*ToPositionX;
			Twp.to.y = ToPositionY;
		}
		creatNewSpeed();
		Twp.ResetToBeginning();
		Twp.PlayForward();
	}

	void creatNewSpeed(){
		// The int overload gives a whole-second duration from 15 to 19.
		Twp.duration = Random.Range(15,20);
	}

	public void TweenPosSetEvent(){
		FromPositionY = Random.Range(-200 , 200);
		ToPositionY = FromPositionY;

		creatNewtweenPosition();
	}
}
