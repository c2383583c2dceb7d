// Stg2 played on its own talk data (Resources/Csv/Stg2.csv): the key in the next room opens the drawer, and out.
using UnityEngine;
using Xunit;

public class StoryStg2Tests
{
	[Fact]
	public void PlaysFromTheTitleThroughTheDrawerToResult()
	{
		Play.Start();
		Play.Stage(2);
		Play.Wait(15);
		Play.Next();
		Play.Next();
		Play.Wait(0.1f);
		// The Stg2 instance is fetched after the title wait so that later asserts read its live
		// fields: iNowBg, listStrItem, the item flags and the selected item name.
		Stg2 stg = Play.Get<Stg2>();

		Play.Click("Left");
		Assert.Equal(3, stg.iNowBg);
		Play.Send("SceneManager", "setBgCollider", "item04");
		Assert.Equal(new[] { "item4" }, stg.listStrItem);
		Assert.True(stg.bItem4Get);
		// Reported checks logged lines, so by this point the title music, the stage music and the
		// item pickup sound must all have played.
		Assert.True(Play.Reported("[sound] play stage_title") && Play.Reported("[sound] play stage_BGM") && Play.Reported("[sound] play itemget"));
		Play.Click("ItemIcon_item4(Clone)");
		Play.Click("Tap");
		Play.Next();
		Play.Click("Tap");

		Play.Click("Right");
		Assert.Equal(2, stg.iNowBg);
		Play.Send("SceneManager", "setBgCollider", "tanaCol");
		// Touching the shelf with item4 selected sets strSelectItemName to "4"; the drawer then
		// takes the key out, leaving the list empty.
		Assert.Equal("4", stg.strSelectItemName);
		Play.Send("SceneManager", "setBgCollider", "hikidasiCol");
		Assert.Empty(stg.listStrItem);
		Play.Next();
		Play.Next();
		Play.Wait(3);
		Assert.Equal("Result", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("ClearStgNum"));
		Play.NoErrors();
	}
}
