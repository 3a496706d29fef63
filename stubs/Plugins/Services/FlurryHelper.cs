// Stand-in for the Flurry analytics service that the studio's FlurryHelper wrapper fronts: not rebuilt; it logs what it is asked.
using UnityEngine;

namespace SyreVik.Analysis
{
	public static class FlurryHelper
	{
		public static void Init()
		{
			Debug.Log("FlurryHelper.Init: analytics session started");
		}
	}
}
