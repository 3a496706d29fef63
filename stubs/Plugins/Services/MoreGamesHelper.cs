// Stand-in for the "more games" cross-promotion service that the studio's MoreGamesHelper wrapper fronts: not rebuilt; it logs what it is asked.
using UnityEngine;

namespace SyreVik.CrossPromotion
{
	public static class MoreGamesHelper
	{
		/// <summary>
		/// How many times Init was called.
		/// </summary>
		public static int InitCount { get; private set; }

		public static void Init()
		{
			InitCount++;
			Debug.Log("MoreGamesHelper.Init");
		}
	}
}
