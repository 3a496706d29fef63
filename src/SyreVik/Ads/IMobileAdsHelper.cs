/*
 * Registers the Android full-screen (wall) spot and the inline icon spot with the i-mobile Unity
 * plugin, starts each, and sets up the event receiver. The show and visibility methods then act on
 * those same spot ids, which are read from IMobileSettings.
 */
using UnityEngine;

namespace SyreVik.Ads
{
	public class IMobileAdsHelper
	{
		public static void Init()
		{
			// Each spot is registered before start is called on it, and only the Android ids are
			// used here.
			IMobileSdkAdsUnityPlugin.registerFullScreen(IMobileSettings.AndroidPublisherId, IMobileSettings.AndroidMediaId, IMobileSettings.AndroidWallSpotId);
			IMobileSdkAdsUnityPlugin.start(IMobileSettings.AndroidWallSpotId);
			IMobileSdkAdsUnityPlugin.registerInline(IMobileSettings.AndroidPublisherId, IMobileSettings.AndroidMediaId, IMobileSettings.AndroidIconSpotId);
			IMobileSdkAdsUnityPlugin.start(IMobileSettings.AndroidIconSpotId);

			IMobileEventReceiver.Init();

			Debug.Log("IMobile init");
		}

		public static void ShowFullScreenAd()
		{
			IMobileSdkAdsUnityPlugin.show(IMobileSettings.AndroidWallSpotId);
		}

		public static int ShowIconAd(int left, int top)
		{
			// Shows icon titles by default.
			return ShowIconAd (left, top, true);
		}


		public static int ShowIconAd(int left, int top, bool titleEnable)
		{
			IMobileIconParams iMobileIconParam = new IMobileIconParams();
			iMobileIconParam.iconTitleEnable = titleEnable;
			// The returned int is the ad view id that SetAdVisible takes.
			return IMobileSdkAdsUnityPlugin.show(IMobileSettings.AndroidIconSpotId, IMobileSdkAdsUnityPlugin.AdType.Inline, left, top, iMobileIconParam);
		}

		public static void SetAdVisible(int adViewId, bool visible)
		{
			IMobileSdkAdsUnityPlugin.setVisibility(adViewId,visible);
		}
	}
}
