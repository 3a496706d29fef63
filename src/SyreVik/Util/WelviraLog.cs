/*
 * Thin wrappers that hand each message straight to Unity's warning and error logs.
 */
using UnityEngine;

namespace SyreVik.Util
{
	public static class WelviraLog
	{
		public static void LogWarning(object inMessage)
		{
			Debug.LogWarning(inMessage);
		}

		public static void LogError(object inMessage)
		{
			Debug.LogError(inMessage);
		}
	}
}
