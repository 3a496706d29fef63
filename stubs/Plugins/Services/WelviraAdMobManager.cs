// Stand-in for the AdMob banner service that the studio's WelviraAdMobManager wrapper fronts: not rebuilt; it logs what it is asked.
using GoogleMobileAds.Api;
using UnityEngine;

namespace SyreVik.Ads
{
	public static class WelviraAdMobManager
	{
		/// <summary>
		/// Whether a banner was requested, and where.
		/// </summary>
		public static bool BannerRequested { get; private set; }
		public static AdPosition BannerPosition { get; private set; }

		public static void RequestAdBanner(AdPosition position)
		{
			BannerRequested = true;
			BannerPosition = position;
			Debug.Log("WelviraAdMobManager.RequestAdBanner(" + position + ")");
		}
	}
}
