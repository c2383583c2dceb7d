// ED2 (true end) played through its own code: the talk, the end title, the end roll, back to Title.
using UnityEngine;
using Xunit;

public class StoryED2Tests
{
	[Fact]
	public void TalkEndTitleAndEndRollGoBackToTitle()
	{
		Play.Start();
		Play.Wait(7);
		AppManager.instance.bEndingFlg = true;
		// Number 2 starts ED2, which has one talk before the end title instead of two.
		AppManager.instance.iEndingNum = 2;
		Play.Load("Game");
		Play.Wait(1);
		Assert.NotNull(Play.Get<ED2>());
		Play.Wait(6);
		Play.Next();
		Play.Next();
		Play.Wait(8.5f);
		Assert.True(Play.Find("EndTitleTrue(Clone)").GetComponent<BoxCollider>().enabled);
		Play.Send("SceneManager", "setBgCollider", "EndTitle");
		Play.Wait(10);
		// The end roll shows TrueEndBack for this ending.
		Assert.True(Play.Find("Ending(Clone)/TrueEndBack").activeSelf);
		Play.Wait(50);
		Assert.Equal("Title", Application.loadedLevelName);
		Play.NoErrors();
	}
}
