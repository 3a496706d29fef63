/*
 * Plays one of four fixed voice clips through the shared AudioPlayer at medium priority; each
 * public method names one clip, and GameScenes.Register registers the same names as sounds.
 */
using SyreVik.Framework;

/// <summary>
/// The girl's voice lines of a stage, from Resources/Sounds.
/// </summary>
public static class GirlVoiceHelper
{
	public const string VOICE_START = "voice_start";
	public const string VOICE_HURRY_UP = "voice_hurryup";
	public const string VOICE_FAIL = "voice_fail";
	public const string VOICE_FINISH = "voice_finish";

	public static void GameStart()
	{
		Play(VOICE_START);
	}

	public static void HurryUp()
	{
		Play(VOICE_HURRY_UP);
	}

	public static void GameFail()
	{
		Play(VOICE_FAIL);
	}

	public static void GameFinish()
	{
		Play(VOICE_FINISH);
	}

	private static void Play(string inName)
	{
		GameManager.GetFramework<AudioPlayer>().PlayAudio(SoundPriority.Medium, inName);
	}
}
