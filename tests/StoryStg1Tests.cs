// Stg1 played on its own talk data (Resources/Csv/Stg1.csv): prologue, title, the salt mound, the knock at the door.
using UnityEngine;
using Xunit;

public class StoryStg1Tests
{
	/// <summary>
	/// Each row pairs the answer to Question1 with the scene and saved ClearStgNum it must lead to:
	/// "No" gives Result and 1, "Yes" gives GameOver and 0.
	/// </summary>
	[Theory]
	[InlineData("No", "Result", 1)]
	[InlineData("Yes", "GameOver", 0)]
	public void PlaysFromThePrologueToItsWayOut(string strAns, string strScene, int iClearStgNum)
	{
		Play.Start();
		Play.Stage(1);
		Play.Wait(7);
		Play.Next();
		Play.Next();
		Play.Wait(11);
		Play.Next();
		Play.Next();
		Play.Wait(2.5f);
		Play.Next();
		Play.Wait(0.1f);
		Stg1 stg = Play.Get<Stg1>();
		// Both starting items are checked in order; clicking item2's icon onto the zoomed item1
		// then replaces both with item3 and sets bItem3Get.
		Assert.Equal(new[] { "item1", "item2" }, stg.listStrItem);

		Play.Click("ItemIcon_item1(Clone)");
		Play.Click("Tap");
		Play.Next();
		Play.Click("ItemIcon_item2(Clone)");
		Play.Click("ZmItem_item1(Clone)");
		Assert.Equal(new[] { "item3" }, stg.listStrItem);
		Assert.True(stg.bItem3Get);
		Play.Next();
		Play.Click("Tap");
		Play.Click("Tap");
		// After the two taps close the zoom, no object named ZmItem_item(Clone) may be left in the
		// scene.
		Assert.Null(Play.Find("ZmItem_item(Clone)"));

		Play.Click("Right");
		Assert.Equal(4, stg.iNowBg);
		Play.Click("ItemIcon_item3(Clone)");
		Play.Send("SceneManager", "setBgCollider", "Morisio");
		Play.Send("SceneManager", "setQuestionAns", "Yes");
		// Using item3 on Morisio and answering Yes uses it up, so the item list is empty before
		// the walk back Left.
		Assert.Empty(stg.listStrItem);
		Play.Next();
		Play.Wait(0.1f);

		Play.Click("Left");
		Play.Wait(1.2f);
		Play.Next();
		Play.Next();
		Play.Wait(0.1f);
		Play.Next();
		Assert.NotNull(Play.Find("Question1(Clone)"));
		Play.Send("SceneManager", "setQuestionAns", strAns);
		Play.Next();
		Play.Next();
		Play.Wait(3);
		Assert.Equal(strScene, Application.loadedLevelName);
		Assert.Equal(iClearStgNum, PlayerPrefs.GetInt("ClearStgNum"));
		Play.NoErrors();
	}
}
