// Stg6 played from its start, through its own code, to its way out (Result): the kitchen's ghost, the bathroom
// and the boy.
using UnityEngine;
using Xunit;

public class StoryStg6Tests
{
	[Fact]
	public void PlaysFromItsStartToResult()
	{
		// ClearStgNum is seeded at 5 so that the last assert can see this stage raise it to 6.
		Play.Start(() => PlayerPrefs.SetInt("ClearStgNum", 5));
		Play.Stage(6);
		Play.Wait(14);
		Stg6 stg = Play.Get<Stg6>();
		// The stage starts in view 10, and the four moves below must end at view 2 before the
		// living-room talk.
		Assert.Equal(10, stg.iNowBg);
		Play.Next();
		Play.Wait(0.1f);

		//弟の部屋から二階、一階を通ってリビングへ
		Play.Click("Center");
		Play.Click("Center");
		Play.Click("Left");
		Play.Click("Left");
		Assert.Equal(2, stg.iNowBg);
		Play.Wait(1.05f);
		Play.Next();
		Play.Wait(0.1f);

		//台所でitem11、見るとお化けが出てitem12に
		Play.Click("Left");
		Play.Send("SceneManager", "setBgCollider", "item11");
		Play.Click("ItemIcon_item11(Clone)");
		Play.Click("Tap");
		Play.Next();
		Play.Wait(2.1f);
		Play.Next();
		// Looking at item11 and the ghost's talk leave item12 as the only item; looking at item12
		// afterwards sets bItem12Look.
		Assert.Equal(new[] { "item12" }, stg.listStrItem);
		Play.Wait(0.1f);
		Play.Click("Tap");
		Play.Click("ItemIcon_item12(Clone)");
		Play.Click("Tap");
		Play.Next();
		Play.Click("Tap");
		Assert.True(stg.bItem12Look);

		//浴室の前へ、男の子が出てitem13に
		for (int i = 0; i < 5; i++) Play.Click("Right");
		Assert.Equal(7, stg.iNowBg);
		Play.Wait(1.05f);
		Play.Next();
		Play.Wait(0.1f);
		Play.Click("Left");
		// The Left click at view 7 leaves the view unchanged, and the two Next calls after it end
		// with item13 as the only item.
		Assert.Equal(7, stg.iNowBg);
		Play.Next();
		Play.Next();
		Assert.Equal(new[] { "item13" }, stg.listStrItem);
		Play.Wait(0.1f);

		//item13を見て、浴室へ
		Play.Click("ItemIcon_item13(Clone)");
		Play.Click("Tap");
		Play.Next();
		Play.Wait(0.1f);
		Play.Next();
		Play.Wait(0.1f);
		Play.Click("Tap");
		Play.Click("Left");
		Play.Next();
		Play.Wait(3);

		Assert.Equal("Result", Application.loadedLevelName);
		Assert.Equal(6, PlayerPrefs.GetInt("ClearStgNum"));
		Play.NoErrors();
	}
}
