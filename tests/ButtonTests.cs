// BtnMng armed by MyMethod.setBm, MyMethod's helpers, FogMng, the Zucks components, DestoryObj and MyCSV.
using System.Linq;
using MyLib;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds buttons in the running title scene, arms them with MyMethod.setBm and taps them, checking
/// that each target kind — default, SocialManager, Other by name, BgScript by tag, parent, self and
/// AppManager — delivers the message with or without arguments and with the wait flag. Further
/// tests cover MyMethod's rounding and tag helpers, the title fog tween, the Zucks banner
/// component, DestoryObj and MyCSV's grid parser.
/// </summary>
public class ButtonTests
{
	[Fact]
	public void ButtonSendsToEachTargetWithAndWithoutArgs()
	{
		Play.Start();
		Play.Wait(7);
		GameObject goBtn = new GameObject("TestBtn");
		goBtn.AddComponent<BtnMng>();
		// With no target kind given, the showMenu message still reaches a handler that opens
		// Menu(Clone).
		MyMethod.setBm(ref goBtn, "showMenu");
		Play.Click("TestBtn");
		Assert.NotNull(Play.Find("Menu(Clone)"));

		MyMethod.setBm(ref goBtn, "OpenSns", MyDT.EnumBtnTarget.SocialManager, new string[] { "kiyaku" });
		Play.Click("TestBtn");
		Assert.True(Play.Reported("[url] https://studio.example/smartphone_app/RulesOnUse.html"));

		// a waiting button takes no second tap until its message has gone, then takes the next
		int Opened() => StandIn.Reports.Count(r => r == "[url] https://studio.example/smartphone_app/RulesOnUse.html");
		// Opened also counts the earlier tap, so 2 means the double tap opened the link only once.
		// The wait is over within 0.6 seconds, and then the next tap opens it again.
		MyMethod.setBm(ref goBtn, "OpenSns", MyDT.EnumBtnTarget.SocialManager, new string[] { "kiyaku" }, true);
		Play.Click("TestBtn");
		Play.Click("TestBtn");
		Play.Wait(0.6f);
		Assert.Equal(2, Opened());
		Play.Click("TestBtn");
		Play.Wait(0.6f);
		Assert.Equal(3, Opened());

		MyMethod.setBm(ref goBtn, "debugAllKaihou", MyDT.EnumBtnTarget.Other);
		// With the Other target, the receiver is found by strTOName, which is set after setBm.
		goBtn.GetComponent<BtnMng>().strTOName = "PPManager";
		Play.Click("TestBtn");
		Assert.Equal("1111", PlayerPrefs.GetString("ClearEndingNum"));

		// The BgScript target is resolved by tag, so tagging PPManager makes debugAllReset reach
		// it.
		Play.Find("PPManager").tag = "BgScript";
		MyMethod.setBm(ref goBtn, "debugAllReset", MyDT.EnumBtnTarget.BgScript);
		Play.Click("TestBtn");
		Assert.Equal("0000", PlayerPrefs.GetString("ClearEndingNum"));

		GameObject goChild = new GameObject("ChildBtn");
		goChild.transform.parent = Play.Find("SceneManager").transform;
		goChild.AddComponent<BtnMng>();
		// Parrent sends to the transform's parent, SceneManager here, which closes the menu.
		MyMethod.setBm(ref goChild, "closeMenu", MyDT.EnumBtnTarget.Parrent);
		Play.Click("ChildBtn");
		Assert.Null(Play.Find("Menu(Clone)"));

		GameObject goSelf = Play.Find("AppManager");
		goSelf.AddComponent<BtnMng>();
		// With the wait flag the scene change comes late: the scene is still Title right after the
		// tap and Gallery after 0.6 seconds.
		MyMethod.setBm(ref goSelf, "setMoveScene", MyDT.EnumBtnTarget.Self, new string[] { "Gallery" }, true);
		Play.Click("AppManager");
		Assert.Equal("Title", Application.loadedLevelName);
		Play.Wait(0.6f);
		Assert.Equal("Gallery", Application.loadedLevelName);

		// Without the wait flag the AppManager target changes the scene at once.
		MyMethod.setBm(ref goSelf, "setMoveScene", MyDT.EnumBtnTarget.AppManager, new string[] { "StgSelect" });
		Play.Click("AppManager");
		Assert.Equal("StgSelect", Application.loadedLevelName);
		Play.NoErrors();
	}

	/// <summary>
	/// Gives _InstantiateObjectSDestroy an object with a GameObject property and a string property;
	/// the test shows that the call nulls both and destroys the object.
	/// </summary>
	class Holder
	{
		public GameObject goA { get; set; }
		public string strB { get; set; }
	}

	[Fact]
	public void MyMethodHelpersRoundTweenAndClearByTag()
	{
		// Both signs round a final 5 away from zero: 2.345 gives 2.35 and -2.345 gives -2.35.
		Assert.Equal(2.35, MyMethod.ToHalfAdjust(2.345, 2));
		Assert.Equal(-2.35, MyMethod.ToHalfAdjust(-2.345, 2));

		Play.Start();
		GameObject goA = new GameObject("A") { tag = "Fx" };
		TweenPosition twp = goA.AddComponent<TweenPosition>();
		twp.to = new Vector3(100, 0, 0);
		// setTweenLongTag gives each "Fx" object a 5-second TweenAlpha, so at 2.5 seconds its
		// value is near the middle.
		MyMethod.setTweenLongTag("Fx");
		Play.Wait(2.5f);
		TweenAlpha twa = goA.GetComponent<TweenAlpha>();
		Assert.Equal(5f, twa.duration);
		Assert.InRange(twa.value, 0.4f, 0.6f);
		// stopTweenPTag disables the TweenPosition and puts x back at its start, 0.
		MyMethod.stopTweenPTag("Fx");
		Assert.False(twp.enabled);
		Assert.Equal(0f, goA.transform.localPosition.x);
		// setTweenPTag plays the tween again, and within 1.1 seconds it reaches its end at x =
		// 100.
		MyMethod.setTweenPTag("Fx");
		Play.Wait(1.1f);
		Assert.Equal(100f, goA.transform.localPosition.x);
		MyMethod.setOffTag("Fx");
		Assert.False(goA.activeSelf);

		GameObject goB = new GameObject("B") { tag = "Fx" };
		MyMethod.setDestroyTag("Fx");
		new GameObject("C").AddComponent<DestoryObj>().destoryObj(goA);
		var holder = new Holder { goA = new GameObject("D"), strB = "b" };
		GameObject goD = holder.goA;
		// Passed by ref, so the helper can null the holder's members in place.
		MyMethod._InstantiateObjectSDestroy(ref holder);
		Assert.Null(holder.goA);
		Assert.Null(holder.strB);
		// Destroy takes effect only at the end of a frame, so the objects are checked after a
		// short wait.
		Play.Wait(0.1f);
		Assert.False(goA);
		Assert.False(goB);
		Assert.False(goD);
	}

	[Fact]
	public void TitleFogDriftsOnItsTweenAgainAndAgain()
	{
		Play.Start();
		Play.Wait(3.5f);
		// By 3.5 seconds the title fog's TweenPosition is running and moving the object.
		GameObject goFog = Play.Find("Kiri1");
		TweenPosition twp = goFog.GetComponent<TweenPosition>();
		Assert.True(twp.enabled);
		float fX = goFog.transform.localPosition.x;
		Play.Wait(1);
		Assert.NotEqual(fX, goFog.transform.localPosition.x);
		Play.Wait(20);
		Assert.True(twp.enabled);
		// After 20 more seconds the tween still runs, moving only sideways (from.y equals to.y) at
		// a height within ±200.
		Assert.Equal(twp.from.y, twp.to.y);
		Assert.InRange(twp.from.y, -200f, 200f);
	}

	[Fact]
	public void ZucksBannerShowsOnStartAndHidesWhenDestroyed()
	{
		Play.Start();
		GameObject go = new GameObject("Zucks");
		// The component shows the banner for its MediaId in Start, on the next frame, and hides it
		// when its object is destroyed.
		go.AddComponent<ZucksAdStartShowBanner>().MediaId = "zucks-scene";
		Play.Wait(0.1f);
		Assert.True(Play.Reported("[ad] zucks banner zucks-scene show"));
		Object.Destroy(go);
		Play.Wait(0.1f);
		Assert.True(Play.Reported("[ad] zucks banner zucks-scene hide"));
	}

	[Fact]
	public void CsvGridReadsEveryRowAndFieldAndUnquotes()
	{
		// A quoted comma stays inside its field and doubled quotes become one. A trailing comma
		// before a newline adds no column, so this grid is 2×3, not 2×4.
		string[,] strArr = MyCSV.SplitCsvGrid("a,\"b,c\",\"say \"\"hi\"\"\",\r\n1,,3,\r\n");
		Assert.Equal(2, strArr.GetLength(0));
		Assert.Equal(3, strArr.GetLength(1));
		Assert.Equal("b,c", strArr[0, 1]);
		Assert.Equal("say \"hi\"", strArr[0, 2]);
		Assert.Equal("", strArr[1, 1]);
		Assert.Equal("3", strArr[1, 2]);

		// line feeds only, no newline after the last row, a later row wider than the first
		strArr = MyCSV.SplitCsvGrid("a,b,\n1,2,3,\n4,5,6");
		// A last row with no newline still counts, and the width comes from the widest row (3),
		// not from the first row (2).
		Assert.Equal(3, strArr.GetLength(0));
		Assert.Equal(3, strArr.GetLength(1));
		Assert.Equal("b", strArr[0, 1]);
		Assert.Equal("3", strArr[1, 2]);
		Assert.Equal("6", strArr[2, 2]);
	}
}
