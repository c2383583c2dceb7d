// Stand-in for the Zucks ad SDK (ZucksAdNetwork): no ads are fetched; banners and interstitials report
// what they are asked to do.
using UnityEngine;
using ZucksAdNetwork.Common;

public enum BannerPosition { TOP, BOTTOM, LEFT, RIGHT, CENTER }

namespace ZucksAdNetwork.Common
{
	public class Margin { public float left, top, right, bottom; }
}

namespace ZucksAdNetwork
{
	public class ZucksAdNetworkBanner : MonoBehaviour
	{
		bool bShown;
		public string MediaId;
		public float Width;
		public float Height;
		public BannerPosition[] Position;
		public Margin margin = new Margin();

		/// <summary>
		/// The rect and the layout fields are ignored; only a change between shown and hidden is
		/// reported.
		/// </summary>
		public void Show(Rect? rect = null) { Report(true); }
		public void ShowRelative() { Report(true); }
		public void Hide() { Report(false); }

		void Report(bool bShow)
		{
			if (bShown != bShow) StandIn.Report("ad", "zucks banner " + MediaId + (bShow ? " show" : " hide"));
			bShown = bShow;
		}
	}

	public class ZucksAdNetworkInterstitial : MonoBehaviour
	{
		bool bShown;
		public string MediaId;

		public void ShowInterstitial(string mediaId) { StandIn.Report("ad", "zucks interstitial " + mediaId + " show"); bShown = true; }
		public void HideInterstitial() { if (bShown) StandIn.Report("ad", "zucks interstitial " + MediaId + " hide"); bShown = false; }
	}
}
