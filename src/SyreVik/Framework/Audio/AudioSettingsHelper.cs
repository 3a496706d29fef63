/*
 * Every get and set goes straight to PlayerPrefs with nothing cached, so separate instances agree.
 */
using UnityEngine;

namespace SyreVik.Framework.Audio
{
	/// <summary>
	/// The sound and music mute flags, kept in PlayerPrefs.
	/// </summary>
	public class AudioSettingsHelper
	{
		private const string SOUND_MUTE_KEY = "AUDIO_SOUND_MUTE";
		private const string MUSIC_MUTE_KEY = "AUDIO_MUSIC_MUTE";

		public bool IsSoundMute
		{
			// An unset key reads as 0, so sound starts unmuted; only a stored 1 means muted.
			get { return PlayerPrefs.GetInt(SOUND_MUTE_KEY, 0) == 1; }
			set { PlayerPrefs.SetInt(SOUND_MUTE_KEY, value ? 1 : 0); }
		}

		public bool IsMusicMute
		{
			get { return PlayerPrefs.GetInt(MUSIC_MUTE_KEY, 0) == 1; }
			set { PlayerPrefs.SetInt(MUSIC_MUTE_KEY, value ? 1 : 0); }
		}
	}
}
