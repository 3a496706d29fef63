/*
 * Holds shared constants: a notification delay and the audio clip names passed to the audio
 * player, such as the bookcase-open sound.
 */
using UnityEngine;

public class GameDefine
{
	/// <summary>
	/// 60 × 60 × 24 × 2 = 172800 seconds, which is two days.
	/// </summary>
	public const int NOTIFICATION_TIME = 60 * 60 * 24 * 2;

	public const string BGM_MAIN = "bgm_main";
	public const string BGM_GAME	= "bgm_game";
	public const string BGM_GAME2 = "bgm_game2";
	public const string SOUND_BOOK_PUSH = "book_push";
	public const string SOUND_BOOK_GET	= "book_get";
	public const string SOUND_BOOK_MOVE	= "book_move";
	public const string SOUND_BOOK_GROUPSET	= "book_groupset";
	public const string SOUND_BOOKSET_DONE = "bookset_done";
	public const string SOUND_BOOKCASE_OPEN = "bookcase_open";
	public const string SOUND_GET_ITEM	= "get_item";
}
