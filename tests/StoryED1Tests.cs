// ED1 (normal end) played through its own code: the talks, the end title, the end roll, back to Title.
using UnityEngine;
using Xunit;

public class StoryED1Tests
{
	[Fact]
	public void TalksEndTitleAndEndRollGoBackToTitle()
	{
		Play.Start();
		Play.Wait(7);
		// Game reads the ending flag and number on load. 1 starts ED1, and the flag is back to
		// false by then.
		AppManager.instance.bEndingFlg = true;
		AppManager.instance.iEndingNum = 1;
		Play.Load("Game");
		Play.Wait(1);
		Assert.NotNull(Play.Get<ED1>());
		Assert.False(AppManager.instance.bEndingFlg);
		Play.Wait(6);
		Play.Next();
		Play.Next();
		Play.Wait(5.5f);
		Play.Next();
		Play.Next();
		Play.Wait(8.5f);
		// The end title's collider is enabled only after the talks and waits; tapping it starts
		// the end roll, and after about 50 s the roll returns to Title.
		Assert.True(Play.Find("EndTitle(Clone)").GetComponent<BoxCollider>().enabled);
		Play.Send("SceneManager", "setBgCollider", "EndTitle");
		Play.Wait(10);
		Assert.NotNull(Play.Find("Ending(Clone)"));
		Play.Wait(50);
		Assert.Equal("Title", Application.loadedLevelName);
		Play.NoErrors();
	}
}
