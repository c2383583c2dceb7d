/*
 * On Start, loads the scene named by AppManager.instance.strLoadScene.
 */
using UnityEngine;

public class LoadManager : MonoBehaviour {
	
	void Awake () {
		
		
	}
	void Start () {
		UnityEngine.SceneManagement.SceneManager.LoadScene(AppManager.instance.strLoadScene);
	}
	
}
