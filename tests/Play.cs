// Plays the game as the host does: scenes built by examples/Host, frames on the game clock, taps as messages.
using System;
using System.IO;
using System.Linq;
using CompleteProject;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	// A new session: the engine starts over with the default settings and PlayerPrefs in memory (or in
	// prefsFile), then setup runs (prefs, settings), then Title loads.
	// With testData, Resources come from tests/Data/<testData> instead of the game's own.
	public static void Start(Action setup = null, string testData = null, string prefsFile = null)
	{
		// This static outlives a session; clearing it makes each session set up billing anew.
		typeof(PurchaseM).GetField("m_StoreController", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		StandIn.PlayerPrefsPath = prefsFile;
		StandIn.ResourcesPath = Path.Combine(AppContext.BaseDirectory, testData == null ? "Resources" : Path.Combine("Data", testData));
		// Defaults come before setup so setup can override them. Reset comes before setup so the
		// prefs setup writes survive.
		Application.systemLanguage = SystemLanguage.Japanese;
		Application.platform = RuntimePlatform.Android;
		Screen.width = 720;
		Screen.height = 1280;
		Scenes.AdsUrl = null;
		StandIn.Reset();
		setup?.Invoke();
		Scenes.Start();
	}

	// Title → stage select → the stage's button → the Game scene with that stage.
	public static void Stage(int iStg)
	{
		Wait(7);
		Click("StgSelectBtn");
		Wait(3);
		Click("Stg" + iStg + "Btn");
		Wait(3);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	// What the screens do to go on: the Load scene, which loads the one AppManager names.
	public static void Load(string strScene)
	{
		AppManager.instance.strLoadScene = strScene;
		AppManager.instance.setMoveScene("Load");
	}

	public static void Wait(float seconds) { StandIn.Run(seconds); }

	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static void Click(string name)
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no active object " + name);
		go.SendMessage("OnClick");
		// One tick lets the tap's effects run before the caller asserts.
		StandIn.Tick();
	}

	public static void Send(string name, string method, params string[] args)
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no active object " + name);
		if (args.Length > 0) go.SendMessage(method, args); else go.SendMessage(method);
		StandIn.Tick();
	}

	public static T Get<T>(string name = "SceneManager") where T : Component
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no active object " + name);
		return go.GetComponent<T>();
	}

	// The talk shown now, after its typing is done.
	public static string Talk()
	{
		GameObject go = GameObject.Find("TalkLabel");
		if (go == null) return null;
		// While typing still has text left, a tap finishes the typing instead of moving on.
		if (go.GetComponent<TypingText>().strMessageText != string.Empty) Click("Talk");
		return go.GetComponent<UILabel>().text;
	}

	// Reads the talk shown and taps to the next row (or the end).
	public static string Next()
	{
		string strText = Talk();
		Assert.True(strText != null, "no talk is shown");
		Click("Talk");
		return strText;
	}

	public static bool Reported(string line) { return StandIn.Reports.Contains(line); }

	public static void NoErrors()
	{
		Assert.DoesNotContain(StandIn.Reports, r => r.StartsWith("[exception]") || r.StartsWith("[error]"));
	}
}
