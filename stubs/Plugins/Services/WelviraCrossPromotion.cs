// Stand-in for the cross-promotion service (login ad and ad list) that the studio's WelviraCrossPromotion wrapper fronts: not rebuilt; it logs what it is asked and has no ads to show.
using System;
using System.Collections;
using UnityEngine;

namespace SyreVik.CrossPromotion
{
	public static class WelviraCrossPromotion
	{
		/// <summary>
		/// Set once the login ad setting has been got.
		/// </summary>
		public static bool sIsLoginAdGet = false;

		/// <summary>
		/// Set once the ad list has been got.
		/// </summary>
		public static bool sIsAdListGet = false;

		/// <summary>
		/// Raised when the ad list has been got.
		/// </summary>
		public static event Action OnAdListReceived;

		/// <summary>
		/// Gets the login ad setting of the app and hands it to the callback at once (an empty
		/// setting: no login ads).
		/// </summary>
		public static void GetLoginSetting(string appName, Action<AdDataSetting> callback)
		{
			Debug.Log("WelviraCrossPromotion.GetLoginSetting(" + appName + ")");
			sIsLoginAdGet = true;
			AdDataSetting setting = new AdDataSetting();
			if (callback != null)
			{
				callback(setting);
			}
		}

		public static IEnumerator LoadLoginADAssetBundle()
		{
			Debug.Log("WelviraCrossPromotion.LoadLoginADAssetBundle: no login ad to load");
			yield break;
		}

		/// <summary>
		/// Gets the app's ad list (empty) and raises OnAdListReceived at once.
		/// </summary>
		public static void RequestAdList(string appName)
		{
			Debug.Log("WelviraCrossPromotion.RequestAdList(" + appName + ")");
			sIsAdListGet = true;
			Action received = OnAdListReceived;
			if (received != null)
			{
				received();
			}
		}

		/// <summary>
		/// Would show the next ad of the list on the ad board; the stand-in has none, so the board
		/// stays as it is.
		/// </summary>
		public static IEnumerator RequestNextAd()
		{
			Debug.Log("WelviraCrossPromotion.RequestNextAd: no ad to show");
			yield break;
		}
	}
}
