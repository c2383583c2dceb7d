// One test a screen: each job of the title, stage select, Load, Result, GameOver and Gallery screens.
using UnityEngine;
using Xunit;

/// <summary>
/// Plays each screen's jobs through its buttons and messages: the title's menu, sound toggle, help
/// and shop; stage select unlocking by ClearStgNum; the Load scene's handoff; Result going on to
/// the next stage; GameOver retrying; and the Gallery's hint movie and profile. Each test starts
/// its own session.
/// </summary>
public class ScreenTests
{
	[Fact]
	public void TitleOpensMenuSoundHelpAndShopAndGoesOn()
	{
		Play.Start();
		Play.Wait(7);
		Play.Send("SceneManager", "showMenu");
		Assert.True(Play.Find("UI Root/BottomObj/Menu(Clone)/BGMBack/On").activeSelf);
		// setSEOnOff toggles AudioListener.volume between 0 and 1 and clears AppManager.bSound,
		// and it swaps the menu's On and Off marks.
		Play.Send("SceneManager", "setSEOnOff");
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(AppManager.instance.bSound);
		Assert.NotNull(Play.Find("UI Root/BottomObj/Menu(Clone)/BGMBack/Off"));
		Play.Send("SceneManager", "setSEOnOff");
		Assert.Equal(1f, AudioListener.volume);
		// Opening help closes the menu, so Menu(Clone) is gone while Help(Clone) is open.
		Play.Send("SceneManager", "showHelp");
		Assert.Null(Play.Find("Menu(Clone)"));
		Assert.NotNull(Play.Find("Help(Clone)"));
		Play.Send("SceneManager", "closeHelp");
		Play.Send("SceneManager", "closeMenu");
		Assert.Null(Play.Find("Menu(Clone)"));
		// Closing the menu also removes the OverRay object.
		Assert.Null(Play.Find("OverRay"));

		Play.Send("SceneManager", "showShop");
		Assert.Equal("¥120", Play.Find("UI Root/BottomObj/Shop(Clone)/Btn/noadBtn/price").GetComponent<UILabel>().text);
		Play.Send("SceneManager", "closeShop");

		Play.Click("StartBtn");
		Play.Wait(3);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.NotNull(Play.Get<Stg1>());
		Play.NoErrors();
	}

	[Fact]
	public void StageSelectUnlocksClearedStagesAndStartsOne()
	{
		// With ClearStgNum 2, stages up to 3 are open: the lock sprite is hidden on stage 3 and
		// shown on stage 4.
		Play.Start(() => PlayerPrefs.SetInt("ClearStgNum", 2));
		Play.Wait(7);
		Play.Click("StgSelectBtn");
		Play.Wait(3);
		Assert.False(Play.Get<UISprite>("Stg3Btn/Lock").enabled);
		Assert.True(Play.Get<UISprite>("Stg4Btn/Lock").enabled);
		Play.Click("Stg3Btn");
		Play.Wait(3);
		Assert.Equal(3, AppManager.instance.iChallengeStgNum);
		Assert.NotNull(Play.Get<Stg3>());
	}

	[Fact]
	public void LoadGoesToTheSceneAppManagerNames()
	{
		Play.Start();
		Play.Load("GameOver");
		Play.Wait(0.1f);
		// Load passes through the Load scene to the scene AppManager names, reported in this
		// order.
		Assert.Equal(new[] { "[scene] Title", "[scene] Load", "[scene] GameOver" }, StandIn.Reports.FindAll(r => r.StartsWith("[scene]")));
	}

	[Fact]
	public void ResultGoesOnToTheNextStage()
	{
		Play.Start();
		// Result's Next goes to stage iChallengeStgNum + 1, here 1 + 1 = 2.
		AppManager.instance.iChallengeStgNum = 1;
		Play.Load("Result");
		Play.Wait(4.5f);
		Play.Click("NextBtn");
		Play.Wait(3);
		Assert.NotNull(Play.Get<Stg2>());
	}

	[Fact]
	public void GameOverRetriesTheSameStage()
	{
		Play.Start();
		AppManager.instance.iChallengeStgNum = 4;
		Play.Load("GameOver");
		Play.Wait(4.5f);
		Assert.True(Play.Reported("[sound] play gameover"));
		Play.Click("RetryBtn");
		Play.Wait(3);
		Assert.NotNull(Play.Get<Stg4>());
	}

	[Fact]
	public void GalleryShowsTheHintAfterTheMovieAndStartsAProfile()
	{
		Play.Start();
		Play.Wait(7);
		Play.Click("GalleryBtn");
		Play.Wait(3);
		// The hint plays the reward movie first, and then the popup shows the hint sprite.
		Play.Click("HintBtn");
		Assert.True(Play.Reported("[ad] adfurikun movie adfuri-movie-app play"));
		Assert.Equal("Garally_CM2_1", Play.Get<UISprite>("UI Root/BottomObj/PopUpCompMovieAD(Clone)/CompImg/HintText").spriteName);
		Play.Send("AppManager", "closePopUpObj");
		Assert.Null(Play.Find("PopUpCompMovieAD(Clone)"));

		Play.Click("Profile2Btn");
		Play.Wait(3);
		Assert.NotNull(Play.Get<Profile2>());
		Assert.False(AppManager.instance.bProfileFlg);
	}
}
