/*
 * Display names used as language identifiers for localization.
 */
using UnityEngine;

namespace SyreVik.Localization {
	public class WelviraLanguageKey {
		public static string ENGLISH = "English";
		public static string JAPANESE = "Japanese";
		public static string CHINESE = "Chinese";
	}
}
