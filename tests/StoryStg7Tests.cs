// Stg7 played through its own code: the house, the attic, then the normal end (ED1) or, with every hidden item, the true end (ED2).
using UnityEngine;
using Xunit;

public class StoryStg7Tests
{
	/// <summary>
	/// The first row has no hidden flags and no EndingFlg, so the run must end in ED1 with
	/// NormalEnd. The second row has five of six flags set after the normal end; taking item25
	/// fills the sixth, and the run must end in ED2 with TrueEnd.
	/// </summary>
	[Theory]
	[InlineData("000000", "", false, "NormalEnd", 1)]
	[InlineData("111110", "NormalEnd", true, "TrueEnd", 2)]
	public void HouseAndAtticLeadToTheEnding(string strKakusi, string strEndingFlg, bool bTakeItem25, string strEnd, int iEndingNum)
	{
		Play.Start(() => {
			PlayerPrefs.SetInt("ClearStgNum", 6);
			PlayerPrefs.SetString("EndingFlg", strEndingFlg);
			PlayerPrefs.SetString("KakusiItem", strKakusi);
		});
		Play.Stage(7);
		Play.Wait(15);
		Play.Next();
		Walk("Right");
		Play.Next();
		Walk("Right");
		Play.Next();

		//二階：両親の部屋と弟の部屋でアイテムを集めて合成
		Play.Wait(0.1f);
		Play.Send("SceneManager", "setBgCollider", "ToNikai");
		Play.Send("SceneManager", "setBgCollider", "ToRyousin");
		Play.Send("SceneManager", "setBgCollider", "item14");
		Play.Click("Center");
		Play.Send("SceneManager", "setBgCollider", "ToOtouto");
		Play.Send("SceneManager", "setBgCollider", "item15");
		Play.Click("Center");
		Play.Click("ItemIcon_item14(Clone)");
		Play.Click("Tap");
		Play.Next();
		Play.Click("ItemIcon_item15(Clone)");
		Play.Click("ZmItem_item14(Clone)");
		Play.Next();
		Play.Click("Tap");
		Stg7 stg = Play.Get<Stg7>();
		// Clicking item15's icon onto the zoomed item14 combines the two, leaving item16 as the
		// only item.
		Assert.Equal(new[] { "item16" }, stg.listStrItem);

		Play.Send("SceneManager", "moveView", "11");
		Play.Send("SceneManager", "setBgCollider", "item17");
		Play.Click("Center");
		Play.Click("Center");
		Play.Click("Right");
		Walk("Right");
		Play.Next();
		Play.Wait(0.1f);
		Play.Click("Right");
		Play.Send("SceneManager", "setBgCollider", "item18");
		Play.Next();
		Play.Wait(0.1f);
		Play.Click("Left");
		Play.Click("Left");
		Play.Click("Left");
		Play.Send("SceneManager", "setBgCollider", "ToNikai");
		Play.Send("SceneManager", "moveView", "11");
		Play.Wait(1.2f);
		Play.Next();
		// Before the attic, the list must hold item16, item17 and item18 in the order they were
		// picked up.
		Assert.Equal(new[] { "item16", "item17", "item18" }, stg.listStrItem);

		//屋根裏
		Play.Wait(0.1f);
		Play.Click("ItemIcon_item17(Clone)");
		Play.Send("SceneManager", "setBgCollider", "ToYaneura");
		// item17 is used on ToYaneura at view 11, and the two talks after it land at view 12, the
		// attic.
		Assert.Equal(11, stg.iNowBg);
		Play.Next();
		Play.Next();
		Assert.Equal(12, stg.iNowBg);
		Play.Wait(1.2f);
		Play.Next();
		Play.Wait(0.1f);
		Play.Click("ItemIcon_item16(Clone)");
		Play.Send("SceneManager", "setBgCollider", "OkuZmCol");
		Play.Next();
		if (bTakeItem25) {
			Play.Wait(0.1f);
			Play.Send("SceneManager", "setBgCollider", "item25");
			Play.Next();
			// Taking item25 sets the last KakusiItem flag, so the seeded 111110 becomes 111111.
			Assert.Equal("111111", PlayerPrefs.GetString("KakusiItem"));
		}
		Play.Wait(0.1f);
		Play.Send("SceneManager", "setBgCollider", "OkuZmCol");
		Play.Send("SceneManager", "setBgCollider", "BgZm12_attic");
		Play.Next();
		Play.Next();
		Play.Wait(3);

		// The ending plays inside the Game scene: EndingFlg and AppManager's iEndingNum must match
		// the row, and the matching ED component must exist.
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(strEnd, PlayerPrefs.GetString("EndingFlg"));
		Assert.Equal(iEndingNum, AppManager.instance.iEndingNum);
		Assert.NotNull(iEndingNum == 1 ? (Component)Play.Get<ED1>() : Play.Get<ED2>());
		Play.NoErrors();
	}

	//フッターの矢印で移動し、着いた部屋の会話（1秒後）を待つ
	static void Walk(string strArrow)
	{
		Play.Wait(0.1f);
		Play.Click(strArrow);
		Play.Wait(1.2f);
	}
}
