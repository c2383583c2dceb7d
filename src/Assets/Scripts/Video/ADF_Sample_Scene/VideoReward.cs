/*
 * Handles movie-reward ad callbacks: it reads the status from the argument list and, on finish or
 * error, restores portrait orientation and reloads the movie through AdsManager.
 */
using UnityEngine;
using System.Collections;
using static AdfurikunMovieRewardUtility;

public class VideoReward : MonoBehaviour {

	/**
	* リワードコールバックを受け取る処理
	**/
	public void MovieRewardCallback( ArrayList vars )
	{
		// vars must hold an int status followed by two strings, or these casts throw.
		int rewardstatus						= (int) vars[0];
		string adnetwork_key					= (string) vars[1];
		string my_reward						= (string) vars[2];
		ADF_MovieStatus adf_moviestatus			= (ADF_MovieStatus) rewardstatus;
		
		switch( adf_moviestatus )
		{
			case ADF_MovieStatus.NONE:
				break;
				
			case ADF_MovieStatus.CLOSE:
				break;
				
			case ADF_MovieStatus.FINISH:
				//設定したリワードを受け取る際はここで処理
				Screen.orientation = ScreenOrientation.Portrait;

				// The reward is given only when MoviReward is set; the reload happens either way.
				if(AdsManager.instance.MoviReward == true){
					Get_RewardItem();
				}
				AdsManager.instance.ReloadMovie();
				break;
				
			case ADF_MovieStatus.ERROR:
				Screen.orientation = ScreenOrientation.Portrait;
				AdsManager.instance.ReloadMovie();
				break;
				
			default:
				break;
		}
	}
	
	private void Get_RewardItem(){
	}
}
