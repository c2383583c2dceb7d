// The part of Unity that the game's scenes play: each scene's objects, with the values its inspector would
// hold, built as Unity loads it. The scenes themselves (art, layout) are not written; objects are blank.
using System.Reflection;
using CompleteProject;
using MyLib;
using UnityEngine;

public static class Scenes
{
	// Settings the host's options give: the ads settings server (AdsWWW), off when null.
	public static string AdsUrl;

	static GameObject goPrefabs;

	// The game starts: Title, the first scene, loads.
	public static void Start()
	{
		// Build is registered before the first LoadScene, so any scene that load builds goes
		// through it. Tick is then called once, after Title has been requested.
		StandIn.SceneBuilder = Build;
		StandIn.LoadScene("Title");
		StandIn.Tick();
	}

	/// <summary>
	/// Every scene gets the same UI Root with Camera, MiddleObj and BottomObj under it, and the
	/// switch then adds that scene's managers. A name outside the cases gets only the root. Load is
	/// the one scene whose manager is a top-level object rather than a child. StgBase.Awake finds
	/// BottomObj by name with GameObject.Find, which only sees active objects, so that name and its
	/// active state must stay.
	/// </summary>
	public static void Build(string strScene)
	{
		GameObject goRoot = Obj("UI Root");
		Obj("Camera", goRoot);
		GameObject goMiddle = Obj("MiddleObj", goRoot);
		GameObject goBottom = Obj("BottomObj", goRoot);
		switch (strScene) {
			case "Title": Title(goMiddle, goBottom); break;
			case "StgSelect": StgSelect(goBottom); break;
			case "Load": Obj("LoadManager").AddComponent<LoadManager>(); break;
			case "Game": Game(goMiddle, goBottom); break;
			case "Result": Result(goBottom); break;
			case "GameOver": GameOver(goBottom); break;
			case "Gallery": Gallery(goBottom); break;
		}
	}

	static GameObject Obj(string strName, GameObject goParent = null, bool bActive = true)
	{
		var go = new GameObject(strName);
		// The parent is attached before SetActive, so an object built inactive stays asleep.
		// Components added to it later get their Awake only once it and all its parents are
		// active.
		if (goParent != null) go.transform.parent = goParent.transform;
		go.SetActive(bActive);
		return go;
	}

	// A scene object built inactive, filled as the inspector would, then woken.
	static GameObject Manager(string strName, string strTag = "Untagged")
	{
		// Built inactive so the components added next do not run Awake yet. Each caller fills
		// their fields and then calls SetActive(true), and Awake then runs already seeing those
		// values.
		GameObject go = Obj(strName, null, false);
		go.tag = strTag;
		return go;
	}

	static GameObject Btn(string strName, GameObject goParent, string strFuncName, params string[] strArrArg)
	{
		// The handler name and arguments are stored as given, and every button targets the scene's
		// SceneManager object. The scene handlers in these files read strArrArg[0], for example
		// "Game" for StartBtn. A null function name leaves the button to be set later, as
		// StgBase.Start does for Talk, Tap and ZmBgCancel.
		GameObject go = Obj(strName, goParent);
		BtnMng btn = go.AddComponent<BtnMng>();
		btn.BtnTarget = MyDT.EnumBtnTarget.SceneManager;
		btn.strFuncName = strFuncName;
		btn.strArrArg = strArrArg;
		return go;
	}

	static void SetPrivate(object target, string strField, object value)
	{
		// Only instance non-public fields declared on the runtime type are found. A misspelled or
		// renamed field makes GetField return null, and the SetValue call then throws a
		// NullReferenceException.
		target.GetType().GetField(strField, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	static void Title(GameObject goMiddle, GameObject goBottom)
	{
		// The order of the SetActive calls is the order in which these managers wake. AppManager
		// and PurchaseM come first, then Audio, PP, Time, Social, the ads objects, the movie
		// reward utility, and last TitleManager.
		GameObject go = Manager("AppManager", "AppManager");
		go.AddComponent<AppManager>();
		go.AddComponent<PurchaseM>();
		go.SetActive(true);
		Manager("AudioManager").AddComponent<AudioManager>().gameObject.SetActive(true);
		Manager("PPManager").AddComponent<PPManager>().gameObject.SetActive(true);
		Manager("TimeManager").AddComponent<TimeManager>().gameObject.SetActive(true);

		go = Manager("SocialManager", "SocialManager");
		SocialManager sm = go.AddComponent<SocialManager>();
		// The three private link fields are written before SetActive, so SocialManager already
		// holds them when it first wakes.
		SetPrivate(sm, "Android_StoreUrl", "https://play.google.com/store/apps/details?id=com.example.jikobukken");
		SetPrivate(sm, "Android_TwitterUrl", "https://twitter.com/intent/tweet?text=jikobukken");
		SetPrivate(sm, "Android_LineUrl", "http://line.me/R/msg/text/?jikobukken");
		go.SetActive(true);

		AdsManagerObject();

		go = Manager("AdfurikunMovieRewardUtility");
		go.AddComponent<AdfurikunMovieRewardUtility>().config.androidAppID = "adfuri-movie-app";
		go.SetActive(true);

		go = Manager("SceneManager", "SceneManager");
		// TitleManager is given every panel, fog and button set before it wakes. All of them are
		// built hidden, and the buttons sit under the hidden sets, so they show only when a set is
		// turned on.
		TitleManager tm = go.AddComponent<TitleManager>();
		tm.goMiddleObj = goMiddle;
		tm.goBottomObj = goBottom;
		tm.goFadeIn = Obj("FadeIn", goBottom, false);
		tm.goAllNonActive = Obj("AllNonActive", goBottom, false);
		tm.goTitlePanel = Obj("TitlePanel", goMiddle, false);
		tm.goKiri1 = Fog("Kiri1", goMiddle);
		tm.goKiri2 = Fog("Kiri2", goMiddle);
		tm.goKiri3 = Fog("Kiri3", goMiddle);
		tm.goKiri4 = Fog("Kiri4", goMiddle);
		tm.goOverRay = Obj("OverRay", goBottom, false);
		tm.goBtnSet = Obj("BtnSet", goMiddle, false);
		Btn("StartBtn", tm.goBtnSet, "nextScene", "Game");
		Btn("StgSelectBtn", tm.goBtnSet, "nextScene", "StgSelect");
		tm.goBtnSet2 = Obj("BtnSet2", goMiddle, false);
		Btn("GalleryBtn", tm.goBtnSet2, "nextScene", "Gallery");
		Btn("MenuBtn", tm.goBtnSet2, "showMenu");
		Btn("ShopBtn", tm.goBtnSet2, "showShop");
		go.SetActive(true);
	}

	// A fog of the title: it drifts on its TweenPosition, and each drift's end starts the next.
	static GameObject Fog(string strName, GameObject goParent)
	{
		// The tween sweeps x from -800 to 800 but is left disabled, so the fog does not move until
		// some code enables it.
		GameObject go = Obj(strName, goParent, false);
		TweenPosition twp = go.AddComponent<TweenPosition>();
		twp.from = new Vector3(-800, 0, 0);
		twp.to = new Vector3(800, 0, 0);
		twp.enabled = false;
		FogMng fog = go.AddComponent<FogMng>();
		fog.Twp = twp;
		twp.onFinished = fog.TweenPosSetEvent;
		return go;
	}

	// The ads kit's object: two banners and an interstitial, each network with placeholder ids.
	static void AdsManagerObject()
	{
		// goPrefabs is static and survives scene loads through DontDestroyOnLoad, so it is made
		// once. Unity's bool test treats a destroyed object as missing, in which case a new one is
		// made. It stays inactive, so every ad object parented to it is inactive in the hierarchy
		// even though each is built active.
		if (!goPrefabs) {
			goPrefabs = Obj("Prefabs", null, false);
			Object.DontDestroyOnLoad(goPrefabs);
		}
		GameObject go = Manager("AdsManager");
		AdsManager am = go.AddComponent<AdsManager>();
		go.AddComponent<AdsWWW>();
		go.AddComponent<AdsViewSeting>();
		go.AddComponent<VideoReward>();
		am.iBannerNumInspector = 2;
		am.iNendAdNativeRefleshRate = 60;
		am.CArr_AdsBanner = new AdsDataClass.AdsPropertyBanner[2];
		// Two banners, matching iBannerNumInspector. i = 0 gives AdsBanner1, Nend spot 1001 and
		// Zucks id zucks-banner-1; i = 1 gives AdsBanner2, 1002 and zucks-banner-2. Each network's
		// object and settings go into the banner component's own data object, and only the banner
		// object is stored in CArr_AdsBanner.
		for (int i = 0; i < 2; i++) {
			GameObject goBanner = Obj("AdsBanner" + (i + 1), goPrefabs);
			AdsDataClass.AdsDataBanner data = goBanner.AddComponent<AdsManagerBanner>().C_AdsDataBanner;
			data.goNend = Obj("NendBanner", goPrefabs);
			data.goNend.AddComponent<NendUnityPlugin.AD.NendAdBanner>();
			data.NendApiKey_Android = "nend-banner-key";
			data.NendSpotId_Android = 1001 + i;
			data.goZucks = Obj("ZucksBanner", goPrefabs);
			data.goZucks.AddComponent<ZucksAdStartShowRelativeBanner>();
			data.ZucksMediaID_Android = "zucks-banner-" + (i + 1);
			data.goAdfuri = Obj("AdfuriBanner", goPrefabs);
			data.goAdfuri.AddComponent<AdfurikunUtility>();
			data.AdfuriAppID_Android = "adfuri-banner-" + (i + 1);
			data.iRateNend = 1;
			data.iRateZucks = 1;
			data.iRateAdfuri = 1;
			am.CArr_AdsBanner[i] = new AdsDataClass.AdsPropertyBanner { goAdsBanner = goBanner };
		}
		GameObject goInters = Obj("AdsInters", goPrefabs);
		// The interstitial is filled the same way through its component's data object. Here the
		// Nend spot is text, and the i-mobile ids are given as text with no object of their own.
		AdsDataClass.AdsDataInters inters = goInters.AddComponent<AdsManagerInters>().C_AdsDataInters;
		inters.goNend = Obj("NendInters", goPrefabs);
		inters.goNend.AddComponent<NendUnityPlugin.AD.NendAdInterstitial>();
		inters.NendApiKey_Android = "nend-inters-key";
		inters.NendSpotId_Android = "2001";
		inters.goZucks = Obj("ZucksInters", goPrefabs);
		inters.goZucks.AddComponent<ZucksAdStartShowInterstitial>();
		inters.ZucksMediaID_Android = "zucks-inters";
		inters.ImPublisherId = "imobile-publisher";
		inters.ImMediaId_Android = "imobile-media";
		inters.ImSpotId_Android = "imobile-spot";
		inters.goAdfuri = Obj("AdfuriInters", goPrefabs);
		inters.goAdfuri.AddComponent<AdfurikunUtility>();
		inters.AdfuriAppID_Android = "adfuri-inters";
		inters.goDummyCollider = Obj("DummyCollider", goPrefabs);
		inters.iRateZucks = 1;
		inters.iRateIm = 1;
		inters.iRateAdfuri = 1;
		am.C_AdsInters.goAdsInters = goInters;
		// The settings server is used only when AdsUrl is set, and its URL always ends in exactly
		// one slash: "base" and "base//" both become "base/". An empty AdsUrl still turns the
		// server on, with "/" as its URL.
		am.C_AdsWWWInfo.bUseWWW = AdsUrl != null;
		if (AdsUrl != null) am.C_AdsWWWInfo.URL = AdsUrl.TrimEnd('/') + "/";
		go.SetActive(true);
	}

	static void StgSelect(GameObject goBottom)
	{
		GameObject go = Manager("SceneManager", "SceneManager");
		StgSelectManager ssm = go.AddComponent<StgSelectManager>();
		ssm.goFadeIn = Obj("FadeIn", goBottom, false);
		// AllNonActive starts active in this scene, while Title, Result, GameOver and Gallery
		// build it hidden.
		ssm.goAllNonActive = Obj("AllNonActive", goBottom);
		ssm.goBtnSet = Obj("BtnSet", goBottom);
		ssm.goBtnSet2 = Obj("BtnSet2", goBottom);
		// Seven stage buttons each call nextScene with "Game" and their 1-based number; for
		// example, i = 0 gives Stg1Btn with arguments {"Game", "1"}. Each button gets a Lock child
		// with the lock sprite, and the array is then copied into the seven named fields.
		GameObject[] goArrStg = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			goArrStg[i] = Btn("Stg" + (i + 1) + "Btn", ssm.goBtnSet, "nextScene", "Game", (i + 1).ToString());
			Obj("Lock", goArrStg[i]).AddComponent<UISprite>().spriteName = "lock";
		}
		ssm.goStg1Btn = goArrStg[0];
		ssm.goStg2Btn = goArrStg[1];
		ssm.goStg3Btn = goArrStg[2];
		ssm.goStg4Btn = goArrStg[3];
		ssm.goStg5Btn = goArrStg[4];
		ssm.goStg6Btn = goArrStg[5];
		ssm.goStg7Btn = goArrStg[6];
		Btn("BackBtn", ssm.goBtnSet2, "nextSceneBack", "Title");
		go.SetActive(true);
	}

	static void Game(GameObject goMiddle, GameObject goBottom)
	{
		GameObject go = Manager("SceneManager", "SceneManager");
		GameManager gm = go.AddComponent<GameManager>();
		go.AddComponent<ItemManager>();
		gm.goMiddleObj = goMiddle;
		gm.goParrent = Obj("Footer", goBottom);
		gm.goLeft = Btn("Left", gm.goParrent, null);
		gm.goRight = Btn("Right", gm.goParrent, null);
		gm.goCenter = Btn("Center", gm.goParrent, null);
		gm.goHeader = Obj("Header", goBottom);
		// iItemMaxNum is read while the SceneManager is still inactive, so it is GameManager's
		// initial field value, not anything its Awake might set. StgBase.setItemBox indexes this
		// array up to ItemManager.strArrItemHave.Length, so that length must not exceed
		// iItemMaxNum.
		gm.goArrItemSelectBg = new GameObject[gm.iItemMaxNum];
		for (int i = 0; i < gm.iItemMaxNum; i++) gm.goArrItemSelectBg[i] = Obj("select", gm.goHeader, false);
		gm.goTap = Btn("Tap", gm.goHeader, null);
		// play_zoom is also the sprite StgBase.ctrlZmItem puts back when an item zoom closes.
		gm.goTap.AddComponent<UISprite>().spriteName = "play_zoom";
		gm.goHeaderOff = Obj("HeaderOff", goBottom, false);
		// The talk window is a button with no function and starts hidden; StgBase.Start gives it
		// nextTalk, and ctrlTalk shows it. Its label object carries both the UILabel stored as
		// uilFullLabel and the TypingText that StgBase.Awake fetches from that label, so the two
		// must share one object.
		gm.C_TalkObj.goParrent = Btn("Talk", goBottom, null);
		gm.C_TalkObj.goParrent.SetActive(false);
		gm.C_TalkObj.goFullLabel = Obj("TalkLabel", gm.C_TalkObj.goParrent);
		gm.uilFullLabel = gm.C_TalkObj.goFullLabel.AddComponent<UILabel>();
		gm.C_TalkObj.goFullLabel.AddComponent<TypingText>().fIntervalQ = 0.02f;
		gm.goFullBody = Obj("FullBody", goMiddle, false);
		gm.goFullBody.AddComponent<UISprite>();
		gm.goStgTitle = Obj("StgTitle", goBottom, false);
		gm.goStgTitle.AddComponent<UISprite>();
		gm.goFadeIn = Obj("FadeIn", goBottom);
		// The fade tween goes from alpha 1 to 0 and waits disabled until code starts it.
		TweenAlpha twa = gm.goFadeIn.AddComponent<TweenAlpha>();
		twa.from = 1f;
		twa.to = 0f;
		twa.enabled = false;
		gm.goAllNotActive = Obj("AllNotActive", goBottom);
		gm.goNativeAd = Obj("NativeAd", goBottom, false);
		gm.goBlackScreen = Obj("BlackScreen", goBottom);
		gm.goOverRay = Obj("OverRay", goBottom, false);
		gm.goZmItemBg = Obj("ZmItemBg", goBottom, false);
		gm.goZmBgCancel = Btn("ZmBgCancel", goBottom, null);
		gm.goZmBgCancel.SetActive(false);
		go.SetActive(true);
	}

	static void Result(GameObject goBottom)
	{
		GameObject go = Manager("SceneManager", "SceneManager");
		ResultManager rm = go.AddComponent<ResultManager>();
		rm.goFadeIn = Obj("FadeIn", goBottom, false);
		rm.goAllNonActive = Obj("AllNonActive", goBottom, false);
		rm.goResultPanel = Obj("ResultPanel", goBottom, false);
		rm.goBtnSet = Obj("BtnSet", goBottom, false);
		rm.goNextBtn = Btn("NextBtn", rm.goBtnSet, "nextScene", "Game");
		Btn("TitleBtn", rm.goBtnSet, "nextScene", "Title");
		go.SetActive(true);
	}

	static void GameOver(GameObject goBottom)
	{
		GameObject go = Manager("SceneManager", "SceneManager");
		GameOverManager gom = go.AddComponent<GameOverManager>();
		gom.goFadeIn = Obj("FadeIn", goBottom, false);
		gom.goAllNonActive = Obj("AllNonActive", goBottom, false);
		gom.goGameOverPanel = Obj("GameOverPanel", goBottom, false);
		gom.goBtnSet = Obj("BtnSet", goBottom, false);
		gom.goTitleBtn = Btn("TitleBtn", gom.goBtnSet, "nextScene", "Title");
		Btn("RetryBtn", gom.goBtnSet, "nextScene", "Game");
		go.SetActive(true);
	}

	static void Gallery(GameObject goBottom)
	{
		GameObject go = Manager("SceneManager", "SceneManager");
		GalleryManager gm = go.AddComponent<GalleryManager>();
		// AdfurikunMovieMng is handed the GalleryManager on the same object before either
		// component wakes.
		go.AddComponent<AdfurikunMovieMng>().Gm = gm;
		gm.goFadeIn = Obj("FadeIn", goBottom, false);
		gm.goAllNonActive = Obj("AllNonActive", goBottom, false);
		// Profile buttons pass "1" to "3", which GalleryManager.showProfile parses as the profile
		// number. HintBtn passes "1" as the hint item number.
		for (int i = 1; i <= 3; i++) Btn("Profile" + i + "Btn", goBottom, "showProfile", i.ToString());
		Btn("HintBtn", goBottom, "showHintMovie", "1");
		Btn("BackBtn", goBottom, "nextScene", "Title");
		go.SetActive(true);
	}
}
