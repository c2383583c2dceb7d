// Stg3 played from its start to its ways out: Result (talk 84, or with the normal end cleared the hidden item's
// talk 127) after the key, the upstairs door and the closet, and GameOver (talk 15) when the charm is torn off.
using UnityEngine;
using Xunit;

public class StoryStg3Tests
{
	// Title → Stg3 → its first talk → the washitsu's closet: its charm (talk 115) asks the question.
	static Stg3 ToCharmQuestion(System.Action prefs = null)
	{
		Play.Start(prefs);
		Play.Stage(3);
		Play.Wait(14);
		Play.Next();
		Play.Wait(0.2f);
		Play.Click("Right");
		Play.Send("SceneManager", "setBgCollider", "ZmOsiire");
		Play.Send("SceneManager", "setBgCollider", "item05");
		Play.Next();
		Play.Wait(0.2f);
		return Play.Get<Stg3>();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LeavingTheCharmTheKeyOpensTheDoorAndTheClosetLetsTheStageClear(bool bNormalEndCleared)
	{
		// When bNormalEndCleared is true, EndingFlg is set to NormalEnd before start; the branch
		// near the end relies on this for the extra talk and the hidden item21.
		Stg3 stg = ToCharmQuestion(() => { if (bNormalEndCleared) PlayerPrefs.SetString("EndingFlg", "NormalEnd"); });
		Play.Send("SceneManager", "setQuestionAns", "No");
		Play.Next();
		Play.Wait(0.2f);
		Play.Click("Right");
		Play.Click("Right");
		Play.Wait(1.2f);
		Play.Next();
		Play.Wait(0.2f);
		Play.Click("Right");
		Play.Wait(1.2f);
		Play.Next();
		Play.Wait(0.2f);
		Play.Send("SceneManager", "setBgCollider", "water");
		Play.Wait(3);
		Play.Send("SceneManager", "setBgCollider", "key");
		Assert.True(stg.bItem6Get);
		Play.Click("ItemIcon_item6(Clone)");
		Play.Click("Tap");
		Play.Next();
		Play.Next();
		Play.Wait(2.5f);
		// Using the key item6 moves the view to 8; ToRyousin then removes item6 from the list, and
		// the talk after it returns the view to 4.
		Assert.Equal(8, stg.iNowBg);
		Play.Click("Tap");
		Play.Send("SceneManager", "setBgCollider", "ToRyousin");
		Assert.DoesNotContain("item6", stg.listStrItem);
		Play.Next();
		Play.Wait(2.5f);
		Assert.Equal(4, stg.iNowBg);
		Play.Send("SceneManager", "setBgCollider", "ZmOsiire");
		// fusuma1 is touched three times in these steps, each followed by a talk, before the
		// stage's closing talk.
		Play.Send("SceneManager", "setBgCollider", "fusuma1");
		Play.Next();
		Play.Wait(0.2f);
		Play.Send("SceneManager", "setBgCollider", "fusuma1");
		Play.Wait(1.2f);
		Play.Next();
		Play.Wait(0.2f);
		Play.Send("SceneManager", "setBgCollider", "ZmOsiire");
		Play.Send("SceneManager", "setBgCollider", "fusuma1");
		Play.Wait(1.2f);
		Play.Next();
		Play.Next();
		// Only after the normal end does the run stay in Game for the hidden item: taking item21
		// sets the second of six KakusiItem flags, asserted as 010000, before Result loads.
		if (bNormalEndCleared) {
			Play.Wait(3);
			Assert.Equal("Game", Application.loadedLevelName);
			Play.Send("SceneManager", "setBgCollider", "ZmOsiire");
			Play.Send("SceneManager", "setBgCollider", "item21");
			Assert.Equal("010000", PlayerPrefs.GetString("KakusiItem"));
			Play.Next();
		}
		Play.Wait(3);
		Assert.Equal("Result", Application.loadedLevelName);
		// Here ClearStgNum is read through PPManager rather than PlayerPrefs; the GameOver test
		// below expects 0 from the same source.
		Assert.Equal(3, PPManager.instance.iClearStgNum);
		Play.NoErrors();
	}

	[Fact]
	public void TearingOffTheCharmEndsInGameOver()
	{
		ToCharmQuestion();
		Play.Send("SceneManager", "setQuestionAns", "Yes");
		Play.Next();
		Play.Next();
		Play.Next();
		Play.Wait(3);
		Assert.Equal("GameOver", Application.loadedLevelName);
		Assert.Equal(0, PPManager.instance.iClearStgNum);
		Play.NoErrors();
	}
}
