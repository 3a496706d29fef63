using SyreVik.UUI;
using UnityEngine;

namespace SyreVik.Platform
{
	/// <summary>
	/// Asks for a store rating. A yes opens the store page and is remembered, so it is not asked
	/// again.
	/// </summary>
	public static class RatingHelper
	{
		private const string RATING_DONE_KEY = "RATING_DONE";

		public static bool IsRatingDone()
		{
			return PlayerPrefs.GetInt(RATING_DONE_KEY, 0) == 1;
		}

		public static void ShowRatingWindow(string inTitle, string inMessage, string inStoreURL)
		{
			MessageBox.ShowConfirmMessage(inTitle, inMessage, (bool isYes) =>
			{
				if (!isYes)
				{
					return;
				}
				PlayerPrefs.SetInt(RATING_DONE_KEY, 1);
				Application.OpenURL("market://details?id=" + inStoreURL);
			});
		}
	}
}
