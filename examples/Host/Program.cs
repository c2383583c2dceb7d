// The start: a console host that does Unity's part for the game's scripts and no more. It loads the scenes,
// advances the game clock frame by frame and delivers the player's taps, one command a line:
//   wait SECONDS | click OBJECT | send OBJECT METHOD [ARG ...] | pause | resume | show | quit
// Options: --prefs FILE (PlayerPrefs file), --lang LANGUAGE (system language), --ads-url URL (ads settings server).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Options come in pairs. A last option with no value after it is skipped, and an unknown
		// option ends the run with exit code 2.
		for (int i = 0; i + 1 < args.Length; i += 2) {
			switch (args[i]) {
				case "--prefs": StandIn.PlayerPrefsPath = args[i + 1]; break;
				case "--lang": Application.systemLanguage = Enum.Parse<SystemLanguage>(args[i + 1]); break;
				case "--ads-url": Scenes.AdsUrl = args[i + 1]; break;
				default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		// Subscribed before Scenes.Start so that reports made while the scenes start are printed
		// too.
		StandIn.Reported += Console.WriteLine;
		Scenes.Start();

		string strLine;
		// The loop ends when the quit command sets StandIn.bQuit or when input runs out.
		while (!StandIn.bQuit && (strLine = Console.ReadLine()) != null) {
			string[] strArr = strLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are neither echoed nor run.
			if (strArr.Length == 0 || strArr[0].StartsWith("#")) continue;
			Console.WriteLine("> " + strLine.Trim());
			string strName = strArr.Length > 1 ? strArr[1] : "";
			// Only click and send look up an object. A name that finds nothing leaves go null,
			// which the messages below report as "no active object".
			GameObject go = (strArr[0] == "click" || strArr[0] == "send") && strArr.Length > 1 ? GameObject.Find(strName) : null;
			switch (strArr[0]) {
				// Seconds are parsed with the invariant culture, so "0.5" reads the same under any
				// locale. "wait" without a number falls through to the help text.
				case "wait" when strArr.Length > 1: StandIn.Run(float.Parse(strArr[1], CultureInfo.InvariantCulture)); break;
				case "click":
					if (go == null) { Console.WriteLine("no active object " + strName); break; }
					go.SendMessage("OnClick");
					// One Tick after the tap lets its effects run before the next line is read.
					StandIn.Tick();
					break;
				case "send":
					if (go == null || strArr.Length < 3) { Console.WriteLine("no active object " + strName); break; }
					// Extra words go to the handler as a single string[] argument. This is the
					// same shape BtnMng sends with strArrArg.
					if (strArr.Length > 3) go.SendMessage(strArr[2], strArr.Skip(3).ToArray()); else go.SendMessage(strArr[2]);
					StandIn.Tick();
					break;
				case "pause": StandIn.Pause(true); StandIn.Tick(); break;
				case "resume": StandIn.Pause(false); StandIn.Tick(); break;
				case "show": Show(); break;
				case "quit": StandIn.Quit(); break;
				default: Console.WriteLine("commands: wait SECONDS, click OBJECT, send OBJECT METHOD [ARG ...], pause, resume, show, quit"); break;
			}
		}
		return 0;
	}

	// The active objects of the scene, with their label texts and sprite names.
	static void Show()
	{
		foreach (GameObject go in StandIn.ActiveObjects()) {
			int iDepth = 0;
			// The depth is the number of parents, indented two spaces per level.
			for (Transform t = go.transform.parent; t != null; t = t.parent) iDepth++;
			string strLine = new string(' ', iDepth * 2) + go.name;
			if (go.tag != "Untagged") strLine += " [" + go.tag + "]";
			foreach (UILabel label in go.GetComponents<UILabel>()) strLine += " \"" + label.text?.Replace("\n", "\\n") + "\"";
			foreach (UISprite sprite in go.GetComponents<UISprite>()) strLine += " (" + sprite.spriteName + (sprite.enabled ? ")" : ", off)");
			Console.WriteLine(strLine);
		}
	}
}
