// Stand-in for the i-mobile ads SDK plug-in (full-screen and icon ads): not rebuilt; it logs each call and keeps the registered spots and the shown views.
using System.Collections.Generic;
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

	/// <summary>
	/// A spot registered with registerFullScreen or registerInline.
	/// </summary>
	public class Spot
	{
		public string Kind;
		public string PublisherId;
		public string MediaId;
		public string SpotId;
		public bool Started;
	}

	/// <summary>
	/// A view opened by show(spotId, adType, left, top, params).
	/// </summary>
	public class View
	{
		public int ViewId;
		public string SpotId;
		public AdType AdType;
		public int Left;
		public int Top;
		public bool IconTitleEnable;
		public bool Visible;
	}

	/// <summary>
	/// Registered spots, in call order ("FullScreen" or "Inline").
	/// </summary>
	public static readonly List<Spot> RegisteredSpots = new List<Spot>();

	/// <summary>
	/// The spot ids of every full-screen show, in call order.
	/// </summary>
	public static readonly List<string> ShownFullScreen = new List<string>();

	/// <summary>
	/// Every view opened by an inline show, in call order.
	/// </summary>
	public static readonly List<View> ShownViews = new List<View>();

	private static int sLastViewId = 0;

	public static void registerFullScreen(string publisherId, string mediaId, string spotId)
	{
		Debug.Log(string.Format("IMobileSdkAdsUnityPlugin.registerFullScreen({0}, {1}, {2})", publisherId, mediaId, spotId));
		RegisteredSpots.Add(new Spot { Kind = "FullScreen", PublisherId = publisherId, MediaId = mediaId, SpotId = spotId });
	}

	public static void registerInline(string publisherId, string mediaId, string spotId)
	{
		Debug.Log(string.Format("IMobileSdkAdsUnityPlugin.registerInline({0}, {1}, {2})", publisherId, mediaId, spotId));
		RegisteredSpots.Add(new Spot { Kind = "Inline", PublisherId = publisherId, MediaId = mediaId, SpotId = spotId });
	}

	public static void start(string spotId)
	{
		Debug.Log(string.Format("IMobileSdkAdsUnityPlugin.start({0})", spotId));
		Spot spot = FindSpot(spotId);
		if (spot == null)
		{
			Debug.LogWarning("IMobileSdkAdsUnityPlugin.start: spot " + spotId + " is not registered");
			return;
		}
		spot.Started = true;
	}

	public static void show(string spotId)
	{
		Debug.Log(string.Format("IMobileSdkAdsUnityPlugin.show({0})", spotId));
		ShownFullScreen.Add(spotId);
	}

	/// <summary>
	/// Opens an ad view at (left, top) and answers its id (1, 2, 3 ...).
	/// </summary>
	public static int show(string spotId, AdType adType, int left, int top, IMobileIconParams iconParams)
	{
		bool titleEnable = iconParams == null || iconParams.iconTitleEnable;
		sLastViewId++;
		Debug.Log(string.Format("IMobileSdkAdsUnityPlugin.show({0}, {1}, {2}, {3}, iconTitleEnable={4}) -> {5}", spotId, adType, left, top, titleEnable, sLastViewId));
		ShownViews.Add(new View { ViewId = sLastViewId, SpotId = spotId, AdType = adType, Left = left, Top = top, IconTitleEnable = titleEnable, Visible = true });
		return sLastViewId;
	}

	public static void setVisibility(int adViewId, bool visible)
	{
		Debug.Log(string.Format("IMobileSdkAdsUnityPlugin.setVisibility({0}, {1})", adViewId, visible));
		foreach (View view in ShownViews)
		{
			if (view.ViewId == adViewId)
			{
				view.Visible = visible;
				return;
			}
		}
		Debug.LogWarning("IMobileSdkAdsUnityPlugin.setVisibility: no view " + adViewId);
	}

	static Spot FindSpot(string spotId)
	{
		for (int i = RegisteredSpots.Count - 1; i >= 0; i--)
		{
			if (RegisteredSpots[i].SpotId == spotId)
			{
				return RegisteredSpots[i];
			}
		}
		return null;
	}
}

/// <summary>
/// Receives the SDK's ad events.
/// </summary>
public static class IMobileEventReceiver
{
	/// <summary>
	/// Whether Init has been called.
	/// </summary>
	public static bool Initialized { get; private set; }

	public static void Init()
	{
		Debug.Log("IMobileEventReceiver.Init");
		Initialized = true;
	}
}
