/*
 * Destroys the given object, then asks Unity to unload unused assets.
 */
using UnityEngine;

public class DestoryObj :MonoBehaviour {

	public void destoryObj(GameObject t){
		Destroy (t);
		t = null;
		Resources.UnloadUnusedAssets ();
	}
}
