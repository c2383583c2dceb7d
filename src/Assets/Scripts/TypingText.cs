/*
 * Reveals strMessageText one character at a time into GameManager's full label, with textshow
 * rescheduling itself through Invoke. An @ becomes a line break and a % inserts
 * GameManager.strChoiceName. When the text runs out, the state is reset and the loop stops at the
 * next call. Awake needs an object named SceneManager that holds a GameManager.
 */
using UnityEngine;

public class TypingText : MonoBehaviour {

	//アニメ問われ
	private float	fSumTimeQ		= 0f;
	public float	fIntervalQ;

	//速度
	public float	fFastSpeedText;
	public float	fHighSpeedText;
	public float	fNormalSpeedText;
	public float	fLowSpeedText;

	//番号
	public int		iTextQLen;

	//文章
	public string	strMessageText;
	public string	strViewText;

	//文章入れ替え終了後表示するか？
	public bool		bAnimeStatusFirstLoad	= true;

	//アニメーション再生開始・継続判定
	public bool		bAnimeStart;
	public bool		bAnimeStatus;

	public bool		bLowSpeed;
	public bool		bHighSpeed;
	public bool		bNormalSpeed;
	public bool		bStgEnd;

	public bool		bWaitTalk;

	
	private GameManager GC_GameManager;

//-------------------------------------------------------------------

	void Awake () {
		GC_GameManager 	= GameObject.Find("SceneManager").GetComponent<GameManager>();
	}
	
	public void textshow() {

		//メッセージウィンドウ表示なしの場合、抜ける
		if ( bWaitTalk == true )			return;
		// Both early returns skip the Invoke at the end, so the loop ends and only a new call to
		// textshow restarts it.
		if ( strMessageText == string.Empty )	return;

		bAnimeStart		= true;
		// Only one frame's deltaTime is added per call. With fIntervalQ 0.05 and frames of 0.016,
		// four calls are needed before the sum passes 0.05, so a character appears about every 0.2
		// seconds.
		fSumTimeQ 		+= Time.deltaTime;

		if ( bAnimeStart == true && fSumTimeQ > fIntervalQ ) {

			if ( strMessageText.Length > iTextQLen ) {

				if ( strMessageText.Substring( iTextQLen, 1 ) == "@" ) {
					strViewText += "\n";

				} else if ( strMessageText.Substring( iTextQLen, 1 ) == "%" ) {
					strViewText += GC_GameManager.strChoiceName;

				} else {
					strViewText += strMessageText.Substring( iTextQLen, 1 );
				}

				iTextQLen++;
				GC_GameManager.uilFullLabel.text 	= strViewText;
				fSumTimeQ 		= 0;

				bAnimeStatus	= true;

			} else {
				//グローバル変数初期化
				strMessageText			= string.Empty;
				strViewText				= string.Empty;
				iTextQLen 				= 0;

				bAnimeStatus			= false;
				bAnimeStatusFirstLoad	= false;

				bLowSpeed			= false;
				bHighSpeed			= false;
				bNormalSpeed		= false;

				bAnimeStart		= false;

			}
		}

		Invoke("textshow", fIntervalQ);
	}
}
