// Stg4 played from its start to its ways out: after the blackout (talk 6) and the breaker (talk 34), taking the
// charm (question 3, Yes) lets the upstairs room (view 11) clear the stage; refusing it brings the intercom
// (talk 25) and the woman at the door (talks 44, 49, 53) to GameOver.
using UnityEngine;
using Xunit;

public class StoryStg4Tests
{
	// Title → Stg4 → the blackout talk → the breaker → the flashlight → the charm's question at view 5.
	static Stg4 ToCharmQuestion()
	{
		// The blackout talk is five rows long.
		Play.Start();
		Play.Stage(4);
		Play.Wait(14);
		for (int i = 0; i < 5; i++) Play.Next();
		Play.Wait(0.2f);
		Play.Click("Right");
		Play.Click("Right");
		Play.Click("Right");
		// Breaker, then its switch; item7 is here and item8 is one view left, and getting item8
		// brings up the charm's question.
		Play.Send("SceneManager", "setBgCollider", "blakerCol");
		Play.Send("SceneManager", "setBgCollider", "blakerSwitch");
		Play.Next();
		Play.Wait(0.2f);
		Play.Click("ZmBgCancel");
		Play.Send("SceneManager", "setBgCollider", "item07");
		Play.Click("Left");
		Play.Send("SceneManager", "setBgCollider", "item08");
		Stg4 stg = Play.Get<Stg4>();
		Assert.True(stg.bItem7Get);
		return stg;
	}

	[Fact]
	public void TakingTheCharmTheUpstairsRoomClearsTheStage()
	{
		Stg4 stg = ToCharmQuestion();
		// Yes takes the charm and keeps both items in the list.
		Play.Send("SceneManager", "setQuestionAns", "Yes");
		Assert.Equal(new[] { "item7", "item8" }, stg.listStrItem);
		Play.Click("ItemIcon_item8(Clone)");
		Play.Click("Tap");
		Play.Next();
		Play.Wait(0.2f);
		Play.Click("Tap");
		// The stairs lead to view 8. Moving to 11 clears the stage, and 3 s covers the fade to
		// Result with iClearStgNum 4.
		Play.Send("SceneManager", "setBgCollider", "ToNikai");
		Assert.Equal(8, stg.iNowBg);
		Play.Send("SceneManager", "moveView", "11");
		Play.Wait(3);
		Assert.Equal("Result", Application.loadedLevelName);
		Assert.Equal(4, PPManager.instance.iClearStgNum);
		Play.NoErrors();
	}

	[Fact]
	public void RefusingTheCharmTheWomanAtTheDoorEndsInGameOver()
	{
		ToCharmQuestion();
		// No refuses it; two moves left bring the intercom talk after a 1.2 s fade.
		Play.Send("SceneManager", "setQuestionAns", "No");
		Play.Click("Left");
		Play.Click("Left");
		Play.Wait(1.2f);
		Play.Next();
		Play.Wait(0.2f);
		Play.Click("Right");
		Play.Click("Right");
		// The entrance is tapped twice: first for a talk, then for its zoom BgZm05_genkan with
		// another talk. Closing that zoom brings the last talk and GameOver.
		Play.Send("SceneManager", "setBgCollider", "genkanCol");
		Play.Next();
		Play.Wait(0.2f);
		Play.Send("SceneManager", "setBgCollider", "genkanCol");
		Play.Send("SceneManager", "setBgCollider", "BgZm05_genkan");
		Play.Next();
		Play.Wait(0.2f);
		Play.Click("ZmBgCancel");
		Play.Wait(1.2f);
		Play.Next();
		Play.Wait(3);
		Assert.Equal("GameOver", Application.loadedLevelName);
		Assert.Equal(0, PPManager.instance.iClearStgNum);
		Play.NoErrors();
	}
}
