// Stand-in for the i-mobile ads SDK plug-in (full-screen and icon ads): not rebuilt; it logs each call and numbers the views it opens.
using UnityEngine;

/// <summary>
/// Options of an icon ad.
/// </summary>
public class IMobileIconParams
{
	public bool iconTitleEnable = true;
}

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType
	{
		Inline
	}

	private static int sLastViewId = 0;

	public static void registerFullScreen(string publisherId, string mediaId, string spotId)
	{
		Debug.Log(string.Format("IMobileSdkAdsUnityPlugin.registerFullScreen({0}, {1}, {2})", publisherId, mediaId, spotId));
	}

	public static void registerInline(string publisherId, string mediaId, string spotId)
	{
		Debug.Log(string.Format("IMobileSdkAdsUnityPlugin.registerInline({0}, {1}, {2})", publisherId, mediaId, spotId));
	}

	public static void start(string spotId)
	{
		Debug.Log(string.Format("IMobileSdkAdsUnityPlugin.start({0})", spotId));
	}

	public static void show(string spotId)
	{
		Debug.Log(string.Format("IMobileSdkAdsUnityPlugin.show({0})", spotId));
	}

	/// <summary>
	/// Opens an ad view at (left, top) and answers its id (1, 2, 3 ...).
	/// </summary>
	public static int show(string spotId, AdType adType, int left, int top, IMobileIconParams iconParams)
	{
		sLastViewId++;
		Debug.Log(string.Format("IMobileSdkAdsUnityPlugin.show({0}, {1}, {2}, {3}, iconTitleEnable={4}) -> {5}", spotId, adType, left, top, iconParams.iconTitleEnable, sLastViewId));
		return sLastViewId;
	}

	public static void setVisibility(int adViewId, bool visible)
	{
		Debug.Log(string.Format("IMobileSdkAdsUnityPlugin.setVisibility({0}, {1})", adViewId, visible));
	}
}

/// <summary>
/// Receives the SDK's ad events.
/// </summary>
public static class IMobileEventReceiver
{
	public static void Init()
	{
		Debug.Log("IMobileEventReceiver.Init");
	}
}
