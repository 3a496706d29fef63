// Stand-in for the Flurry analytics service that the studio's FlurryHelper wrapper fronts: not rebuilt; it logs what it is asked.
using UnityEngine;

namespace SyreVik.Analysis
{
	public static class FlurryHelper
	{
		/// <summary>
		/// How many times Init was called.
		/// </summary>
		public static int InitCount { get; private set; }

		public static void Init()
		{
			InitCount++;
			Debug.Log("FlurryHelper.Init: analytics session started");
		}
	}
}
