// Stand-in for the AdMob banner service that the studio's WelviraAdMobManager wrapper fronts: not rebuilt; it logs what it is asked.
using GoogleMobileAds.Api;
using UnityEngine;

namespace SyreVik.Ads
{
	public static class WelviraAdMobManager
	{
		public static void RequestAdBanner(AdPosition position)
		{
			Debug.Log("WelviraAdMobManager.RequestAdBanner(" + position + ")");
		}
	}
}
