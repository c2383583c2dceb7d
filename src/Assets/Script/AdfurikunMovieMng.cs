/*
 * Connects the scene to the object named AdfurikunMovieRewardUtility and reacts to the movie
 * statuses it reports. Start looks that object up, the first Update registers this GameObject with
 * it, and MovieRewardCallback resets orientation and opens the gallery follow-up when a movie
 * opens. A small state machine quits the application on the second Update after QUIT_WAIT is set.
 */
using UnityEngine;  
using System.Collections;  
   
public class AdfurikunMovieMng : MonoBehaviour   
{  
    //*******************  
    //変数  
    //*******************  
    private enum SCENE_STATE  
    {  
        MAIN,               //Game mode one  
        QUIT_WAIT,  
        QUIT,               //Quit the game  
        END,                //Destory this object  
    }  
    
    private GameObject goAdfrRU;
    private AdfurikunMovieRewardUtility au;  
      
    private bool initialized = false;

	public GalleryManager Gm;

    private SCENE_STATE sceneState = SCENE_STATE.MAIN;

  
	public UILabel uilDebugLabel;

    //*******************  
    //初期化  
    //*******************  
    void Start ()   
    {  
		// If no object has this exact name, Find returns null and the next line throws.
		goAdfrRU = GameObject.Find("AdfurikunMovieRewardUtility");
		au = goAdfrRU.GetComponent<AdfurikunMovieRewardUtility>();
    }  
      
    //*******************  
    //更新前処理(描画無し)  
    //*******************  
    void Update()   
    {  
        // Registration runs only once; Unity calls Start before the first Update, so au is already
        // set here.
        if( !initialized )  
        {  
            initialized = true;  
            //広告表示側のオブジェクトをセット  
            au.setMovieRewardSrcObject(gameObject);  
        }  
          
        switch (sceneState)   
        {  
        case SCENE_STATE.MAIN:  
            break;  
              
        // QUIT_WAIT waits one frame, and QUIT moves to END before calling Application.Quit so the
        // call is made only once.
        case SCENE_STATE.QUIT_WAIT:  
            sceneState = SCENE_STATE.QUIT;  
            break;  
              
        case SCENE_STATE.QUIT:  
            sceneState = SCENE_STATE.END;  
            Application.Quit();  
            break;  
              
        case SCENE_STATE.END:  
            break;  
        }  
    }  
      
    //*******************  
    //広告からのコールバック処理  
    //*******************  
    private void MovieRewardCallback( ArrayList vars )   
    {  
        // vars must hold the status as an int at index 0, then two strings; any other shape makes
        // these casts throw.
        int intType = (int) vars[0];  
        string rewardAdNetwork = (string) vars[1];  
        string rewardItemID = (string) vars[2];  
          
        // Orientation is forced to portrait on every callback, whatever the status.
        Screen.orientation = ScreenOrientation.Portrait;//Default Portrait  
          
        switch( (AdfurikunMovieRewardUtility.ADF_MovieStatus)intType)  
        {  
            
        case AdfurikunMovieRewardUtility.ADF_MovieStatus.START:  
            break;  
            
        case AdfurikunMovieRewardUtility.ADF_MovieStatus.FINISH:  
            break;  
            
        case AdfurikunMovieRewardUtility.ADF_MovieStatus.OPEN: 
			// Only OPEN does any work; Gm must be assigned in the Inspector or this throws.
			Gm.showAfterMovie();
            break;  
            
        case AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE:  
            break;  
            
        case AdfurikunMovieRewardUtility.ADF_MovieStatus.FAILED:  
            break;  
            
        default:  
            break;  
        }  
    }  
}
