// Stand-in for the "more games" cross-promotion service that the studio's MoreGamesHelper wrapper fronts: not rebuilt; it logs what it is asked.
using UnityEngine;

namespace SyreVik.CrossPromotion
{
	public static class MoreGamesHelper
	{
		public static void Init()
		{
			Debug.Log("MoreGamesHelper.Init");
		}
	}
}
