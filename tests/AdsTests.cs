// The ads kit: banners by rate, interstitials by frequency and interval, the ads-off flag, the native ad,
// the reward movie, the settings download (AdsWWW), the pause interstitial (AdsViewSeting) and TimeManager.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives AdsManager, AdsViewSeting and the ads settings download through Play sessions, and checks
/// the outcome by the report lines StandIn collects, such as "[ad] &lt;network&gt; &lt;kind&gt;
/// &lt;id&gt; show". Each test begins with Play.Start, which resets the engine, the prefs and the
/// reports, so no test depends on another. Time moves only through Play.Wait, so intervals,
/// frequencies and refresh cycles are checked by waiting to just before and just after a boundary.
/// The settings test also starts a local listener, Unanswering, that accepts connections and holds
/// them without a reply, so that downloads time out.
/// </summary>
public class AdsTests
{
	[Fact]
	public void BannersRotateThroughTheirNetworksByRateAndHide()
	{
		Play.Start();
		// Eight seconds of game time let the title's first banner show.
		Play.Wait(8);
		Assert.True(Play.Reported("[ad] nend banner 1002 show"));
		// Forty more seconds let the rotation move on to the other networks; the first banner's
		// hide report shows that a banner is replaced rather than left under the next one.
		Play.Wait(40);
		Assert.True(Play.Reported("[ad] zucks banner zucks-banner-2 show"));
		Assert.True(Play.Reported("[ad] adfurikun banner adfuri-banner-2 show"));
		Assert.True(Play.Reported("[ad] nend banner 1002 hide"));
		// Hiding banner group "2" through the test message must stop the rotation: the show count
		// taken next must not grow over another 40 seconds.
		Play.Send("AdsManager", "testCtrlBanner", "Hide", "2");
		int iShown = StandIn.Reports.Count(r => r.Contains("banner") && r.EndsWith(" show"));
		Play.Wait(40);
		Assert.Equal(iShown, StandIn.Reports.Count(r => r.Contains("banner") && r.EndsWith(" show")));

		// Set_AdsView(0) and then Get_AdsView read the flag back as 0, which turns ads off. After
		// that, a banner show request and an interstitial request must add no show report of any
		// kind.
		AdsManager.instance.Set_AdsView(0);
		AdsManager.instance.Get_AdsView();
		Assert.Equal(0, AdsManager.instance.AdsViewFlg);
		Play.Send("AdsManager", "testCtrlBanner", "Show", "1");
		Play.Send("AdsManager", "testIntersFrequencyOff");
		Play.Wait(2);
		// This count takes in every kind of show, interstitials too. It equals the banner-only
		// baseline only because no interstitial showed at any point in this test.
		Assert.Equal(iShown, StandIn.Reports.Count(r => r.EndsWith(" show")));
	}

	[Fact]
	public void OutsideJapanBannersAndInterstitialsAreAdfurikuns()
	{
		// The setup runs before Title loads, so AdsManager sees the English language from its
		// first frame.
		Play.Start(() => Application.systemLanguage = SystemLanguage.English);
		Play.Wait(8);
		Assert.True(Play.Reported("[ad] adfurikun banner adfuri-banner-2 show"));
		Assert.False(Play.Reported("[ad] nend banner 1002 show"));
		AdsManager.instance.ctrlShowInters();
		Play.Wait(1.5f);
		Assert.True(Play.Reported("[ad] adfurikun interstitial adfuri-inters show"));
		// The interstitial's data must point at the very AdfurikunUtility component in the scene,
		// not at another instance.
		Assert.Same(Play.Find("AdfurikunUtility").GetComponent<AdfurikunUtility>(), AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.auAdfuri);
		Assert.NotNull(Play.Find("UI Root/Camera/DummyCollider(Clone)"));
		// with no interstitial prefab nothing is shown, and nothing throws
		AdsManager.instance.C_AdsInters.gcAdsInters = null;
		AdsManager.instance.ctrlShowInters();
	}

	[Fact]
	public void InterstitialWaitsForItsFrequencyThenItsInterval()
	{
		Play.Start();
		Play.Wait(1);
		AdsDataClass.AdsDataInters inters = AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters;
		// With frequency 2 and interval 3 seconds, the first request only counts toward the
		// frequency. The second request reaches it and starts the 3-second wait.
		inters.iFrequency = 2;
		inters.fInterval = 3f;
		Play.Send("AdsManager", "testIntersFrequencyOn");
		// Four seconds pass, more than the interval, yet nothing shows, because only one request
		// has been counted.
		Play.Wait(4);
		Assert.DoesNotContain(StandIn.Reports, r => r.Contains("interstitial") && r.EndsWith(" show"));
		Play.Send("AdsManager", "testIntersFrequencyOn");
		// The frequency is reached here. Two seconds later the show is still inside the 3-second
		// interval.
		Play.Wait(2);
		Assert.DoesNotContain(StandIn.Reports, r => r.Contains("interstitial") && r.EndsWith(" show"));
		// At 3.1 seconds after the request that reached the frequency, exactly one show has been
		// reported.
		Play.Wait(1.1f);
		Assert.Single(StandIn.Reports, r => r.Contains("interstitial") && r.EndsWith(" show"));
	}

	[Fact]
	public void NativeAdShowsRefreshesAndHides()
	{
		Play.Start();
		Play.Wait(1);
		// With its first and last flags true, InitadsView creates the native ad canvas.
		AdsViewSeting.Instance.InitadsView(true, false, false, true);
		GameObject goNative = Play.Find("NendAdNative_Canvas(Clone)");
		Assert.NotNull(goNative);
		// After 61 seconds the first canvas object is destroyed, so the Unity object compares as
		// false, and a new canvas stands in its place: that is the refresh.
		Play.Wait(61);
		Assert.False(goNative);
		Assert.NotNull(Play.Find("NendAdNative_Canvas(Clone)"));
		// shown again while shown, it still refreshes once a cycle
		AdsViewSeting.Instance.InitadsView(true, false, false, true);
		// Waiting 59.5 seconds and then 1 more second straddles the moment when a restarted cycle
		// would refresh. The canvas found here must survive, so the second call keeps the running
		// schedule.
		Play.Wait(59.5f);
		goNative = Play.Find("NendAdNative_Canvas(Clone)");
		Play.Wait(1);
		Assert.True(goNative);
		// adsDontView must remove the canvas and also cancel the pending NendAdNative_Reflesh
		// invoke, or the canvas would come back at the next cycle.
		AdsViewSeting.Instance.adsDontView();
		Play.Wait(0.1f);
		Assert.Null(Play.Find("NendAdNative_Canvas(Clone)"));
		Assert.False(AdsManager.instance.IsInvoking("NendAdNative_Reflesh"));
	}

	[Fact]
	public void RewardMoviePlaysAndItsFinishReloadsIt()
	{
		Play.Start();
		// Counts the "prepared" reports of the reward movie.
		int Prepared() => StandIn.Reports.Count(r => r == "[ad] adfurikun movie adfuri-movie-app prepared");
		Play.Wait(1);
		AdsManager.instance.ctrlShowVideo_OnReward();
		Assert.True(Play.Reported("[ad] adfurikun movie adfuri-movie-app play"));
		// Two prepared reports: the load at start and the reload after the finished play.
		Assert.Equal(2, Prepared());
		Assert.True(AdsManager.instance.MoviReward);
		// ShowIntersView is left true after the movie; the pause test below shows that this flag
		// stops the next resume interstitial.
		Assert.True(AdsViewSeting.Instance.ShowIntersView);

		// Title → stage select → Back: the Title's second AdsManager is gone before its Start
		Play.Wait(6);
		Play.Click("StgSelectBtn");
		Play.Wait(3);
		Play.Click("BackBtn");
		Play.Wait(7);
		// Baseline taken after returning to Title; one more play must add exactly one prepared
		// report, not one for each AdsManager that ever existed.
		int iPrepared = Prepared();
		AdsManager.instance.ctrlShowVideo_OnReward();
		Assert.Equal(iPrepared + 1, Prepared());
	}

	[Fact]
	public void SettingsDownloadIsCachedAndItsRatesApplied()
	{
		// A local folder laid out like the server: Pub/Android_Ver.txt holds version 3, and
		// Pub/Android_Setting.json holds one banner entry and one interstitial entry.
		string strServer = Path.Combine(Path.GetTempPath(), "ads-server-test");
		Directory.CreateDirectory(Path.Combine(strServer, "Pub"));
		File.WriteAllText(Path.Combine(strServer, "Pub", "Android_Ver.txt"), "3");
		File.WriteAllText(Path.Combine(strServer, "Pub", "Android_Setting.json"),
			"[{\"adType\":\"banner\",\"number\":2,\"switchTime\":10.0,\"rateNend\":0,\"rateZucks\":2,\"rateAdfuri\":0},"
			+ "{\"adType\":\"inters\",\"frequency\":4,\"interval\":0.5,\"rateNend\":0,\"rateZucks\":1,\"rateIm\":0,\"rateAdfuri\":0}]");
		string strCache = Path.Combine(Path.GetTempPath(), "ads-cache-test");
		// The cache is emptied, so the first start has to download the settings.
		if (Directory.Exists(strCache)) Directory.Delete(strCache, true);
		Application.strCachePath = strCache;
		// A file URI with a trailing slash, so that the game can append "Pub/..." paths to it.
		string strUrl = new System.Uri(strServer).AbsoluteUri + "/";
		// A prefs file keeps PlayerPrefs, including the saved settings version, from one
		// Play.Start to the next.
		string strFile = Path.GetTempFileName();

		Play.Start(() => Scenes.AdsUrl = strUrl, prefsFile: strFile);
		Play.Wait(8);
		// The second banner (index 1) takes switchTime 10 and rate 2 from the JSON, and the
		// interstitial takes frequency 4.
		AdsDataClass.AdsDataBanner banner = AdsManager.instance.CArr_AdsBanner[1].gcAdsBanner.C_AdsDataBanner;
		Assert.Equal(10f, banner.fSwitchTime);
		Assert.Equal(2, banner.iRateZucks);
		Assert.Equal(4, AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iFrequency);
		Assert.True(Play.Reported("[ad] zucks banner zucks-banner-2 show"));
		// The settings were copied into the cache, and version 3 was stored under
		// AdsVer_AndroidPub.
		Assert.True(File.Exists(Path.Combine(strCache, "Android_Setting.json")));
		Assert.Equal(3, PlayerPrefs.GetInt("AdsVer_AndroidPub"));

		// same version on the server: the cached settings are used
		File.WriteAllText(Path.Combine(strServer, "Pub", "Android_Setting.json"), "[]");
		Play.Start(() => Scenes.AdsUrl = strUrl, prefsFile: strFile);
		Play.Wait(1);
		// Frequency is still 4 although the server's JSON is now "[]". The version matched, so the
		// cached file was used and nothing was downloaded.
		Assert.Equal(4, AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iFrequency);

		// no server: the cached settings, or without a saved version the inspector's
		Play.Start(() => Scenes.AdsUrl = "http://127.0.0.1:9/", prefsFile: strFile);
		Play.Wait(1);
		Assert.Equal(4, AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iFrequency);
		// Deleting the prefs file drops the saved version. With no server, the inspector values
		// apply: frequency 1, and the interstitial load goes to the first network.
		File.Delete(strFile);
		Play.Start(() => Scenes.AdsUrl = "http://127.0.0.1:9/");
		Play.Wait(1);
		Assert.Equal(1, AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iFrequency);
		Assert.True(Play.Reported("[ad] nend interstitial 2001 load"));

		// a server that doesn't answer in time (the version, or only the settings): the inspector's, no version kept
		foreach (bool bVer in new[] { false, true }) {
			var listener = Unanswering(bVer);
			Play.Start(() => Scenes.AdsUrl = "http://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port + "/");
			// Forty-five seconds give the requests time to time out.
			Play.Wait(45);
			listener.Stop();
			Assert.True(Play.Reported("[ad] nend interstitial 2001 load"));
			// Version 0 means none is saved, so a version answered without its settings is not
			// kept.
			Assert.Equal(0, PlayerPrefs.GetInt("AdsVer_AndroidPub"));
			Play.NoErrors();
		}
	}

	// A server on this machine that answers the version with "3" when bVer, and never answers anything else.
	static System.Net.Sockets.TcpListener Unanswering(bool bVer)
	{
		// Port 0 lets the system pick a free port; the caller reads it back from LocalEndpoint.
		var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		listener.Start();
		// The accept loop runs on a pool task, so the test thread can keep driving the game while
		// requests wait.
		System.Threading.Tasks.Task.Run(() => {
			// Unanswered clients stay in this list and are never closed, so their requests just
			// wait.
			var held = new System.Collections.Generic.List<System.Net.Sockets.TcpClient>();
			try {
				while (true) {
					var client = listener.AcceptTcpClient();
					held.Add(client);
					byte[] buf = new byte[4096];
					// Only the first read of each request is examined, which is enough to find the
					// requested path.
					int n = client.GetStream().Read(buf, 0, buf.Length);
					// Only the version file gets a reply: a 200 response with the one-byte body
					// "3", and then the connection is closed.
					if (bVer && System.Text.Encoding.ASCII.GetString(buf, 0, n).Contains("Android_Ver.txt")) {
						client.GetStream().Write(System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 1\r\nConnection: close\r\n\r\n3"));
						client.Close();
					}
				}
			} catch (System.Exception) { }
		});
		return listener;
	}

	[Fact]
	public void ResumeShowsAnInterstitialUnlessAMovieOrALinkCausedThePause()
	{
		Play.Start();
		Play.Wait(1);
		// A pause and a resume with no cause bring exactly one interstitial within 1.5 seconds.
		StandIn.Pause(true);
		StandIn.Pause(false);
		Play.Wait(1.5f);
		Assert.Single(StandIn.Reports, r => r.Contains("interstitial") && r.EndsWith(" show"));

		// Opening a link before the pause suppresses the next resume interstitial. Setting
		// ShowIntersView, as the movie does, suppresses the one after that, so the count stays at
		// one.
		Play.Send("SocialManager", "OpenSns", "Twitter");
		StandIn.Pause(true);
		StandIn.Pause(false);
		AdsViewSeting.Instance.ShowIntersView = true;
		StandIn.Pause(true);
		StandIn.Pause(false);
		Play.Wait(1.5f);
		Assert.Single(StandIn.Reports, r => r.Contains("interstitial") && r.EndsWith(" show"));
	}

	[Fact]
	public void TallScreenFlagFollowsTheScreenRatio()
	{
		Play.Start();
		// The default 720×1280 screen from Play.Start sets the flag; 768×1024 clears it.
		Assert.True(AdsViewSeting.Instance.AdsIconDisplaySizeViewFlg);
		Play.Start(() => { Screen.width = 768; Screen.height = 1024; });
		Assert.False(AdsViewSeting.Instance.AdsIconDisplaySizeViewFlg);
	}

	[Theory]
	[InlineData(false, 30, true)]
	[InlineData(true, 30, false)]
	[InlineData(false, 50, false)]
	public void AMinuteWithoutATapShowsAnInterstitial(bool bNoAd, float fSecondTap, bool bShown)
	{
		// A "noadactive" pref of "1" turns the ads off from the start.
		Play.Start(() => { if (bNoAd) PlayerPrefs.SetString("noadactive", "1"); });
		Play.Wait(7);
		Play.Click("MenuBtn");
		Play.Wait(fSecondTap);
		// Only the 50-second case taps a second time, which restarts the minute. Every case waits
		// 62 seconds after the first tap. So (false, 30) sits idle for 62 seconds and shows an ad;
		// (true, 30) has ads off; (false, 50) is idle for only 12 seconds.
		if (fSecondTap > 40) Play.Click("MenuBtn");
		Play.Wait(62 - fSecondTap);
		Assert.Equal(bShown, StandIn.Reports.Any(r => r.Contains("interstitial") && r.EndsWith(" show")));
	}
}
