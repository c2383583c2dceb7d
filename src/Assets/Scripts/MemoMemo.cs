/*
 * Holds a free-text memo string, editable in the Unity inspector.
 */
using UnityEngine;

public class MemoMemo : MonoBehaviour {

	public string				textAreaMemo;
}
