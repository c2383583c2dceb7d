// StgBase's rules, played through the stages' own code on small talk data of the tests' own (Data/Rules).
using UnityEngine;
using Xunit;

/// <summary>
/// Plays stages on the small talk data in Data/Rules and checks StgBase's rules through each
/// stage's own code. Covered are talk that runs row by row and chains to the next talk, fading to
/// the view a talk names, a refused move followed by its end option, items being taken, selected,
/// zoomed and combined, hidden items, and saving progress on a clear.
/// </summary>
public class StgBaseTests
{
	/// <summary>
	/// Enters stage 7, waits 14 seconds for its opening to finish, and reads the first talk; the
	/// short wait lets the talk close before the caller goes on.
	/// </summary>
	static string AfterStg7sFirstTalk()
	{
		Play.Start(testData: "Rules");
		Play.Stage(7);
		Play.Wait(14);
		string strText = Play.Next();
		Play.Wait(0.1f);
		return strText;
	}

	[Fact]
	public void TalkRunsRowByRowChainsToTheNextTalkAndFadesToTheViewItNames()
	{
		Play.Start(testData: "Rules");
		Play.Stage(3);
		Play.Wait(14);
		Assert.Equal("talk one", Play.Next());
		Assert.Equal("talk two", Play.Next());
		Play.Wait(0.1f);
		// The talk after "talk two" chains on to "talk twelve", which shows haikei3 in the current
		// view.
		Assert.Equal("talk twelve", Play.Next());
		Assert.True(Play.Find("UI Root/MiddleObj/Bg2(Clone)/haikei3").activeSelf);
		Assert.Equal("talk thirteen", Play.Next());
		// After the last row the Talk object is removed, and 2.5 seconds later view 3 is shown
		// with only the right footer arrow; the AllNotActive object is gone.
		Assert.Null(Play.Find("Talk"));
		Play.Wait(2.5f);
		Stg3 stg = Play.Get<Stg3>();
		Assert.Equal(3, stg.iNowBg);
		Assert.NotNull(Play.Find("Bg3(Clone)"));
		Assert.NotNull(Play.Find("Footer/Right"));
		Assert.Null(Play.Find("Footer/Left"));
		Assert.Null(Play.Find("AllNotActive"));
		Play.NoErrors();
	}

	[Fact]
	public void MoveIsRefusedWhileTheStageLocksItThenRunsItsEndOption()
	{
		Assert.Equal("the house", AfterStg7sFirstTalk());
		// The move is refused: iNowBg stays at 7 and the stage's "not yet" talk runs instead.
		Play.Send("SceneManager", "moveView", "12");
		Assert.Equal(7, Play.Get<Stg7>().iNowBg);
		Assert.Equal("not yet", Play.Next());
		Play.Wait(0.1f);
		Play.Send("SceneManager", "moveView", "12");
		Assert.Equal(12, Play.Get<Stg7>().iNowBg);
		// After the allowed move, the end option runs the "the attic" talk within 1.2 seconds.
		Play.Wait(1.2f);
		Assert.Equal("the attic", Play.Talk());
	}

	[Fact]
	public void ItemsAreGotSelectedZoomedAndCombined()
	{
		AfterStg7sFirstTalk();
		// Tapping each item collider adds the item to listStrItem and sets its bItemNGet flag.
		Play.Send("SceneManager", "setBgCollider", "item14");
		Play.Send("SceneManager", "setBgCollider", "item15");
		Stg7 stg = Play.Get<Stg7>();
		Assert.Equal(new[] { "item14", "item15" }, stg.listStrItem);
		Assert.True(stg.bItem14Get && stg.bItem15Get);

		Play.Click("ItemIcon_item14(Clone)");
		// Selecting an icon stores only the item's number, "14", and puts the select mark on it.
		Assert.Equal("14", stg.strSelectItemName);
		Assert.NotNull(Play.Find("select"));
		Play.Click("Tap");
		Assert.Equal("a bottle", Play.Next());
		Play.Click("ItemIcon_item15(Clone)");
		Assert.Equal("15", stg.strSelectItemName);
		// Tapping zoomed item 14 while 15 is selected combines the two into item16: both leave the
		// list, and item16 is zoomed and described.
		Play.Click("ZmItem_item14(Clone)");
		Assert.Equal(new[] { "item16" }, stg.listStrItem);
		Assert.True(stg.bItem16Get);
		Assert.NotNull(Play.Find("ZmItem_item16(Clone)"));
		Assert.Equal("a lamp", Play.Talk());
		Play.NoErrors();
	}

	[Fact]
	public void HiddenItemSetsItsDigitOfKakusiItem()
	{
		AfterStg7sFirstTalk();
		Play.Send("SceneManager", "setBgCollider", "item25");
		// Taking the hidden item writes its mark into the saved KakusiItem string and sets
		// bItem25Get.
		Assert.Equal("000001", PlayerPrefs.GetString("KakusiItem"));
		Assert.True(Play.Get<Stg7>().bItem25Get);
		Assert.Equal("a hidden doll", Play.Talk());
	}

	[Theory]
	[InlineData(1, 2)]
	[InlineData(5, 5)]
	public void ClearingAStageSavesItsProgressAndGoesToResult(int iClearedBefore, int iClearedAfter)
	{
		// Clearing stage 2 raises ClearStgNum from 1 to 2 but leaves 5 at 5, so progress never
		// goes down; either way the game moves on to Result.
		Play.Start(() => PlayerPrefs.SetInt("ClearStgNum", iClearedBefore), "Rules");
		Play.Stage(2);
		Play.Wait(14);
		Play.Next();
		Play.Wait(0.1f);
		Play.Send("SceneManager", "setBgCollider", "item04");
		Play.Click("ItemIcon_item4(Clone)");
		Play.Send("SceneManager", "setBgCollider", "hikidasiCol");
		Assert.Equal("the drawer opens", Play.Next());
		Assert.Equal("out", Play.Next());
		Play.Wait(3);
		Assert.Equal(iClearedAfter, PlayerPrefs.GetInt("ClearStgNum"));
		Assert.Equal("Result", Application.loadedLevelName);
	}
}
