// PurchaseM through the billing stand-in: prices, the unpaid failure, a paid purchase and the next start.
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Runs PurchaseM against StandInStore, where a purchase fails unless
/// StandInStore.ApproveNextPurchase was called first. The tests check the shown prices, that a
/// failed purchase changes no flag or pref, and that a paid purchase turns ads off and keeps them
/// off through a restart on the same prefs file.
/// </summary>
public class PurchaseTests
{
	[Fact]
	public void StorePricesAreShownAndAnUnpaidPurchaseChangesNothing()
	{
		Play.Start();
		Play.Wait(0.1f);
		// The price comes from the store's product data.
		Assert.Equal("¥120", AppManager.instance.strItem3Price);
		Play.Send("AppManager", "buyProduct", "jikobukken_noad");
		// The unpaid failure is reported, and no flag, no purchase mark and no pause-ad change
		// follows.
		Assert.True(Play.Reported("[purchase] jikobukken_noad failed, unpaid"));
		Assert.False(AppManager.instance.bkakinNoAd);
		Assert.Equal("", PPManager.instance.getPPPurchase("noadactive"));
		Assert.False(AdsViewSeting.Instance.ApplicationPauseAdView);

		// On Android a restore reports nothing; only on the iPhone platform does it report
		// "nothing restored".
		Play.Send("AppManager", "RestorePurchases");
		Assert.False(Play.Reported("[purchase] restore: nothing restored"));
		Application.platform = RuntimePlatform.IPhonePlayer;
		Play.Send("AppManager", "RestorePurchases");
		Assert.True(Play.Reported("[purchase] restore: nothing restored"));
	}

	[Fact]
	public void APaidPurchaseTurnsAdsOffAndTheNextStartKeepsIt()
	{
		string strFile = Path.GetTempFileName();
		Play.Start(prefsFile: strFile);
		Play.Wait(8);
		Assert.True(Play.Reported("[ad] nend banner 1002 show"));
		StandInStore.ApproveNextPurchase();
		// The combined product sets both the no-ad flag and the skip-button flag, marks both
		// purchases "1", hides the current banner and sets AdsViewFlg to 0.
		Play.Send("AppManager", "buyProduct", "jikobukken_skipbutton_noad");
		Assert.True(AppManager.instance.bkakinNoAd && AppManager.instance.bkakinSkipBtn);
		Assert.Equal("1", PPManager.instance.getPPPurchase("allactive"));
		Assert.Equal("1", PPManager.instance.getPPPurchase("noadactive"));
		Assert.True(Play.Reported("[ad] nend banner 1002 hide"));
		Assert.Equal(0, AdsManager.instance.AdsViewFlg);
		// Quits the session so that the next Play.Start reads the flags back from the prefs file.
		StandIn.Quit();

		Play.Start(prefsFile: strFile);
		Play.Wait(8);
		Assert.True(AppManager.instance.bkakinNoAd && AppManager.instance.bkakinSkipBtn);
		Assert.DoesNotContain(StandIn.Reports, r => r.EndsWith(" show") && r.Contains("banner"));
		File.Delete(strFile);
	}
}
