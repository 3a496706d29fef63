using UnityEngine;
using System;
using System.Collections.Generic;
using SyreVik.Framework.Audio;
using SyreVik.Util;

namespace SyreVik.Framework
{
	/// <summary>
	/// Provide a framework for audio sound playing. Mainly for the following features : 
	///	1) Play multiple audio simultaneously
	///	2) Play music as BGM
	///	3) Global mute on all audio / music
	///	4) Fading out music
	///	5) Save the mute preference of user in storage
	/// 
	/// To use this class, put this GameObject into the scene.
	/// </summary>
	public class AudioPlayer : GameFramework
	{
		/// <summary>
		/// Awake replaces this list with an empty one. Channels are then created on demand by
		/// PlayAudio.
		/// </summary>
		public List<AudioSource> SoundAudioSources;	// The AudioSource used for sound playing. 1 object needs 1 AudioSource
		public AudioSource MusicAudioSource;	// The AudioSource used for music playing (BGM)

		Dictionary<string, AudioClip> mAudioClips;

		/// <summary>
		/// Static and created only once, so mute settings outlive any single AudioPlayer instance.
		/// </summary>
		static AudioSettingsHelper sAudioSettingsHelper;


		public string PlayingMusicClipName { get; private set; }

		public bool IsSoundMute
		{
			get
			{
				return sAudioSettingsHelper.IsSoundMute;
			}
			set
			{
				sAudioSettingsHelper.IsSoundMute = value;
				UpdateAudioSetting();
			}
		}

		public bool IsMusicMute
		{
			get
			{
				return sAudioSettingsHelper.IsMusicMute;
			}
			set
			{
				sAudioSettingsHelper.IsMusicMute = value;
				UpdateAudioSetting();
			}
		}

		private void Awake()
		{
			SoundAudioSources = new List<AudioSource>();	// Sound AudioSource after this will be added on-the-fly

			// Add one AudioSource as the music player
			GameObject musicChannel = new GameObject("MusicAudioSource");
			musicChannel.transform.parent = this.transform;
			MusicAudioSource = musicChannel.AddComponent<AudioSource>();

			mAudioClips = new Dictionary<string, AudioClip>();

			if (sAudioSettingsHelper == null)
			{
				sAudioSettingsHelper = new AudioSettingsHelper();
			}
			UpdateAudioSetting();

			// Needs a camera tagged MainCamera. Camera.main is null otherwise and this line
			// throws.
			this.transform.position = Camera.main.transform.position;

			// Add an audio listenr for 3D audio
			GameObject listenerObject = new GameObject("AudioListener");
			listenerObject.AddComponent<AudioListener>();
			listenerObject.transform.parent = this.transform;
		}

		private void OnLevelWasLoaded(int level)
		{
			// Stops the same timer that drives the fade-out steps, so a pending step does not run
			// after a level loads.
			AlarmTimer.GetTimer(this.gameObject).StopTimer();
		}

		/// <summary>
		/// Each sound channel will have 1 more AudioSource, i.e., allow 1 more audio to mix together 
		/// </summary>
		private void NewSoundChannel()
		{
			GameObject obj = new GameObject("SoundAudioSource_" + SoundAudioSources.Count);
			obj.transform.parent = this.transform;
			SoundAudioSources.Add(obj.AddComponent<AudioSource>());
		}

		private void UpdateAudioSetting()
		{
			MuteMusic(sAudioSettingsHelper.IsMusicMute);
			MuteSound(sAudioSettingsHelper.IsSoundMute);
		}

		/// <summary>Return whether the sound at the channel is still playing</summary>
		public bool IsAudioPlaying(int channel)
		{
			bool playing = false;
			if (channel < SoundAudioSources.Count)
				playing = SoundAudioSources[channel].isPlaying;
			return playing;
		}

		/// <summary>Play a sound (by specifying the name of the AudioClip file) at the 1st channel without looping.</summary>
		public void PlayAudio(string audioClipName)
		{
			PlayAudio(0, audioClipName);
		}

		/// <summary>Play a sound (by specifying the name of the AudioClip file) at a specific channel without looping.</summary>
		public void PlayAudio(int channel, string audioClipName)
		{	
			// Muted sounds are skipped, not played silently, so unmuting later does not bring them
			// back.
			if (sAudioSettingsHelper.IsSoundMute)
				return;

			// Grows channels up to the requested index. Asking for channel 3 with one channel adds
			// three. A negative channel throws at indexing.
			while (channel >= SoundAudioSources.Count)
				NewSoundChannel();

			// Reset to default speed (1)
			SetAudioPlaybackSpeed(channel, 1);

			AudioClip audioClip = null;
			// Sounds are cached by bare name, music by its "BGM/" path, so a sound and a track of
			// the same name stay apart. Failed loads are not cached and are retried on each call.
			mAudioClips.TryGetValue(audioClipName, out audioClip);
			if (audioClip == null)
			{
				audioClip = Resources.Load("Sounds/" + audioClipName) as AudioClip;
				if (audioClip != null)
					mAudioClips.Add(audioClipName, audioClip);
			}
				
			SoundAudioSources[channel].clip = audioClip;
			// PlayOneShot lets several sounds overlap on one channel. StopAudio stops them all.
			SoundAudioSources[channel].PlayOneShot(audioClip);
		}

		private void MuteSound(bool mute)
		{
			sAudioSettingsHelper.IsSoundMute = mute;

			foreach (AudioSource channel in SoundAudioSources)
				channel.mute = mute;
		}

		/// <summary>Play BGM (by specifying the name of the AudioClip file)</summary>
		public void PlayMusic(string audioClipName, bool loop)
		{
			// Resets pitch before the isPlaying check because a paused track (pitch 0) still
			// counts as playing. While any track plays, a new request is ignored, so call
			// StopMusic first to switch tracks.
			MusicAudioSource.pitch = 1f; // Reset Pitch. Incase the last time the audio is paused and become pitch 0
			if (MusicAudioSource.isPlaying)
				return;
			MusicAudioSource.volume = 1f; // Reset volume as well

			string musicPath = "BGM/" + audioClipName;
			AudioClip musicClip = null;
			mAudioClips.TryGetValue(musicPath, out musicClip);
			if (musicClip == null)
			{
				musicClip = Resources.Load(musicPath) as AudioClip;
				if (musicClip != null)
					mAudioClips.Add(musicPath, musicClip);
			}

			MusicAudioSource.clip = musicClip;
			MusicAudioSource.loop = loop;
			MusicAudioSource.Play();
			PlayingMusicClipName = audioClipName;
		}

		/// <summary>Pause BGM by setting its pitch to 0, resume by setting it back to 1</summary>
		public void PauseMusic(bool pause)
		{
			MusicAudioSource.pitch = (pause ? 0 : 1);
		}

		/// <summary>Stop BGM, and the playing BGM will be reset to start</summary>
		public void StopMusic()
		{
			MusicAudioSource.Stop();
			MusicAudioSource.clip = null;
		}

		/// <summary>Stop the audio at specific channel</summary>
		public void StopAudio(int channel)
		{
			if (channel >= SoundAudioSources.Count)
				return;

			SoundAudioSources[channel].Stop();
		}

		private void MuteMusic(bool mute)
		{
			sAudioSettingsHelper.IsMusicMute = mute;

			MusicAudioSource.mute = mute;
		}

		public void SetMusicVolume(float volume)
		{
			MusicAudioSource.volume = volume;
		}

		/// <summary>Set the play speed (pitch) of a channel. 1 is normal, larger than 1 means faster</summary>
		public void SetAudioPlaybackSpeed(int channel, float speed)
		{
			if (channel >= SoundAudioSources.Count)
				return;

			SoundAudioSources[channel].pitch = speed;
		}

		#region Gracefully fade out music

		public delegate void EventCallback();
		private EventCallback mFadeOutCB;
		/// <summary>Gracefully fade out music with a delegate</summary>
		public void FadeOutMusic(EventCallback fadeoutCB)
		{
			// A second call replaces any callback still pending.
			mFadeOutCB = fadeoutCB;
			FadeOutMusic();
		}

		/// <summary>Gracefully fade out music.</summary>
		public void FadeOutMusic()
		{
			// Lowers volume by 0.5 every 0.2 s. From 1 it goes to 0.5, then to 0, and the callback
			// fires on the third call at about 0.4 s. The track keeps playing at volume 0.
			float minVolume = 0;
			if (MusicAudioSource.volume > minVolume)
			{
				if ((MusicAudioSource.volume - 0.5f) < minVolume)
					MusicAudioSource.volume = minVolume;
				else
					MusicAudioSource.volume -= 0.5f;
				
				AlarmTimer.GetTimer(this.gameObject).StartTimer(0.2f, delegate() {
					FadeOutMusic();
				});
			}
			else
			{
				if (mFadeOutCB != null)
					mFadeOutCB.Invoke();
				// Cleared so the callback fires once.
				mFadeOutCB = null;
			}
		}

		#endregion
	}
}
