// Stand-in for the Chartboost SDK (interstitial ads): not rebuilt; a shown interstitial is a blank test ad that is displayed and closed at once.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	/// <summary>
	/// A named place in the game where an ad can show.
	/// </summary>
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		private readonly string mName;

		private CBLocation(string name)
		{
			mName = name;
		}

		public override string ToString()
		{
			return mName;
		}
	}

	/// <summary>
	/// Why an ad failed to load.
	/// </summary>
	public enum CBImpressionError
	{
	}

	public static class Chartboost
	{
		// A blank test ad always loads and is never clicked, so these two are never raised.
#pragma warning disable 0067
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didClickInterstitial;
#pragma warning restore 0067
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;

		public static void cacheInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost.cacheInterstitial(" + location + ")");
		}

		/// <summary>
		/// Shows a blank test ad: didDisplayInterstitial, then didCloseInterstitial, at once.
		/// </summary>
		public static void showInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost.showInterstitial(" + location + ")");

			Action<CBLocation> display = didDisplayInterstitial;
			if (display != null)
			{
				display(location);
			}

			Action<CBLocation> close = didCloseInterstitial;
			if (close != null)
			{
				close(location);
			}
		}
	}
}
