using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class SocialManager : MonoBehaviour {

	[SerializeField] private string Android_StoreUrl   ;
	[SerializeField] private string Android_TwitterUrl ;
	[SerializeField] private string Android_LineUrl    ;
	[SerializeField] private string Android_Devpage    ;
	
	[SerializeField] private string iOS_StoreUrl       ;
	[SerializeField] private string iOS_TwitterUrl     ;
	[SerializeField] private string iOS_LineUrl        ;
	[SerializeField] private string iOS_Devpage        ;

	[SerializeField] private string WebViewURL_iOS     ;

	private string StoreUrl;
	private string TwitterUrl;
	private string LineUrl;
	private string devPage;

	private string email = "support@studio.example";
	private string subject = "脱出ゲーム 事故物件からの脱出について Android";
	private string body ="不具合内容をご記入ください";
	string kiyaku = "https://studio.example/smartphone_app/RulesOnUse.html";
	string syoutorihiki = "https://studio.example/smartphone_app/DispBaseOnSpeTrade.html";

	// it's static (so it can be accessed before initialization)
	// think about it like a global variable access
	private static SocialManager SocialManagerInstance = null;

	// this is what makes it so you can access this object anywhere, just use SocialManager.instance to access it
	public static SocialManager instance {
		get { return SocialManagerInstance;}
	}

	void Awake()
	{
		// if an instance already exists, destroy this duplicate
		if (SocialManager.SocialManagerInstance != null)
		{
			Destroy(this.gameObject);
			return;
		}

		// this is so it doesn't destroy this gameobject when we reload the scene
		DontDestroyOnLoad(this.gameObject);

		// keeping track of this instance
		SocialManager.SocialManagerInstance = this;

		// Only the Android set is copied, and devPage uses a fixed URL rather than
		// Android_Devpage.
		StoreUrl = Android_StoreUrl;
		TwitterUrl = Android_TwitterUrl;
		LineUrl = Android_LineUrl;
		devPage = "https://play.google.com/store/apps/developer?id=Example+Studio";

		Android_StoreUrl=null;
		Android_TwitterUrl=null;
		Android_LineUrl=null;
		
		iOS_StoreUrl=null;
		iOS_TwitterUrl=null;
		iOS_LineUrl=null;
	}
	
	public void OpenSns(string[] strArr)
	{
		AudioManager.instance._Play("button");
		// Only the first element is used; an empty or null array throws before any URL opens.
		OpenSns(strArr[0]);
	}

	public void OpenSns(string strSNS)
	{
		Debug.Log("OpenSns => " + strSNS);
		AdsViewSeting.Instance.ApplicationPauseAdView = false;

		// Keys are case-sensitive ("mail" is lowercase), and an unmatched key opens nothing,
		// though the ad flag above is already cleared.
		switch (strSNS)
		{
			case "Twitter":
				Application.OpenURL(TwitterUrl);
				break;
			case "Line":
				Application.OpenURL(LineUrl);
				break;
			case "Store":
				// The review flag is set before opening, so it is recorded even if the store URL
				// is empty.
				PPManager.instance.setPP("Review", 1);
				Application.OpenURL(StoreUrl);
				break;
			case "mail":
				string escapedBody = System.Uri.EscapeDataString(body);
				string escapedSubject = System.Uri.EscapeDataString(subject);
				// The version is appended unescaped right after the subject, so version "1.0"
				// gives a subject ending "Android1.0", with no space.
				Application.OpenURL("mailto:"+email+"?subject="+escapedSubject+Application.version+ "&body="+escapedBody );
				break;
			case "DevPage":
				Application.OpenURL(devPage);
				break;

			case "kiyaku":
				Application.OpenURL(kiyaku);
				break;

			case "syoutorihiki":
				Application.OpenURL(syoutorihiki);
				break;

		}

	}

	private void showPrivacy(){
		Application.OpenURL ("https://studio.example/sp/privacy/");
	}
}
