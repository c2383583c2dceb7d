// Stand-in for the nend ad SDK (NendUnityPlugin): no ads are fetched; each banner and interstitial reports
// what it is asked to do.
using System;
using UnityEngine;

namespace NendUnityPlugin.Common
{
	public enum Gravity { LEFT, TOP, RIGHT, BOTTOM, CENTER_HORIZONTAL, CENTER_VERTICAL }
}

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : MonoBehaviour
	{
		public enum BannerSize { Size320x50, Size320x100, Size300x100, Size300x250, Size728x90 }
		public class Platform { public string apiKey; public int spotID; }
		public class Account { public Platform android = new Platform(); public Platform iOS = new Platform(); }
		public class Margin { public float left, top, right, bottom; }

		bool bShown;
		public Account account = new Account();
		public bool adjustSize;
		public BannerSize size;
		public bool automaticDisplay;
		public NendUnityPlugin.Common.Gravity[] gravity;
		public Margin margin = new Margin();

		void Awake() { DontDestroyOnLoad(gameObject); }

		public void Show() { if (!bShown) StandIn.Report("ad", "nend banner " + account.android.spotID + " show"); bShown = true; }
		public void Hide() { if (bShown) StandIn.Report("ad", "nend banner " + account.android.spotID + " hide"); bShown = false; }
	}

	public class NendAdInterstitialLoadEventArgs : EventArgs { }
	public class NendAdInterstitialShowEventArgs : EventArgs { }
	public class NendAdInterstitialClickEventArgs : EventArgs { }

	public class NendAdInterstitial : MonoBehaviour
	{
		public static NendAdInterstitial Instance { get; private set; }
		public event EventHandler<NendAdInterstitialLoadEventArgs> AdLoaded;
		public event EventHandler<NendAdInterstitialShowEventArgs> AdShown;
		/// <summary>
		/// AdClicked is never raised in this stub.
		/// </summary>
		public event EventHandler<NendAdInterstitialClickEventArgs> AdClicked;

		void Awake() { Instance = this; DontDestroyOnLoad(gameObject); }

		public void Load(string apiKey, string spotId)
		{
			StandIn.Report("ad", "nend interstitial " + spotId + " load");
			// AdLoaded fires inside Load, before Load returns, whereas the SDK raises it only once
			// an ad has arrived.
			AdLoaded?.Invoke(this, new NendAdInterstitialLoadEventArgs());
		}

		public void Show(string spotId)
		{
			StandIn.Report("ad", "nend interstitial " + spotId + " show");
			AdShown?.Invoke(this, new NendAdInterstitialShowEventArgs());
		}
	}
}
