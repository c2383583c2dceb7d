/*
 * Logs to the Unity console; calls are compiled out outside editor builds.
 */
using UnityEngine;
using System.Diagnostics;

public static class DebugLogger {

	[Conditional ("UNITY_EDITOR")]
	public static void Log(object o){
		UnityEngine.Debug.Log (o);
	}
}
