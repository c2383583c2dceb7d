// SocialManager.OpenSns: each link opened, the review saved, the mail escaped.
using System;
using UnityEngine;
using Xunit;

public class SocialTests
{
	[Fact]
	public void EachLinkOpensItsAddress()
	{
		Play.Start();
		Play.Wait(0.1f);
		// Each link plays the button sound and reports its address, and opening a link leaves
		// ApplicationPauseAdView false, so the coming pause shows no interstitial.
		Play.Send("SocialManager", "OpenSns", "Twitter");
		Assert.True(Play.Reported("[sound] play button"));
		Assert.True(Play.Reported("[url] https://twitter.com/intent/tweet?text=jikobukken"));
		Assert.False(AdsViewSeting.Instance.ApplicationPauseAdView);
		Play.Send("SocialManager", "OpenSns", "Line");
		Assert.True(Play.Reported("[url] http://line.me/R/msg/text/?jikobukken"));
		Play.Send("SocialManager", "OpenSns", "Store");
		Assert.True(Play.Reported("[url] https://play.google.com/store/apps/details?id=com.example.jikobukken"));
		// Opening the store link also saves Review = 1, both in the prefs and in PPManager's
		// field.
		Assert.Equal(1, PlayerPrefs.GetInt("Review"));
		Assert.Equal(1, PPManager.instance.iReviewFlg);
		Play.Send("SocialManager", "OpenSns", "mail");
		// The subject and the body are each escaped with Uri.EscapeDataString, and the app version
		// "1.0" is added to the subject after escaping.
		Assert.True(Play.Reported("[url] mailto:support@studio.example?subject=" + Uri.EscapeDataString("脱出ゲーム 事故物件からの脱出について Android")
			+ "1.0&body=" + Uri.EscapeDataString("不具合内容をご記入ください")));
		Play.Send("SocialManager", "OpenSns", "DevPage");
		Assert.True(Play.Reported("[url] https://play.google.com/store/apps/developer?id=Example+Studio"));
		Play.Send("SocialManager", "OpenSns", "kiyaku");
		Assert.True(Play.Reported("[url] https://studio.example/smartphone_app/RulesOnUse.html"));
		Play.Send("SocialManager", "OpenSns", "syoutorihiki");
		Assert.True(Play.Reported("[url] https://studio.example/smartphone_app/DispBaseOnSpeTrade.html"));
	}
}
