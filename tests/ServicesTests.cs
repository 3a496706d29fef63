/*
 * These tests check services against a local game server: rankings, the collection screens, audio,
 * localisation, key=value text parsing and NetworkProxy requests. Post sends a score through
 * WWWManager without a callback, and tests poll Server.Records with RunUntil until the writes
 * land. UI steps go through Do commands, Find and simulated mouse taps, and audio results are read
 * from EngineHost.PlayedClips.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Assets.Scripts.User;
using Example;
using Game;
using SimpleJson;
using SyreVik.Framework;
using SyreVik.Localization;
using SyreVik.Network;
using SyreVik.UI;
using UnityEngine;
using Xunit;
using Srv = GameServer.Server;

namespace Tests
{
	/// <summary>Ranking, collection, audio, localisation and NetworkProxy.</summary>
	public class ServicesTests : TestHost
	{
		static T Get<T>() where T : GameFramework { return GameManager.GetFramework<T>(); }

		static void Post(string inName, double inTime, string inStage)
		{
			// The call passes no callback, so a caller learns that the score arrived only by
			// watching Server.Records.
			Get<WWWManager>().Request(Srv.SaveScoreCommand, new JsonObject { ["Name"] = inName, ["Time"] = inTime, ["Type"] = inStage }, null);
		}

		[Fact]
		public void RankingFromResultShowsStageRowsFastestFirst()
		{
			StartServer();
			Get<UserManager>().SetName("Me");
			Post("Zed", 999, "1");
			Post("Ann", 0.5, "1");
			Post("Oth", 1, "2");
			// Three scores are posted: two for stage 1 and one for stage 2.
			RunUntil(() => Server.Records.Count == 3);
			// Solving stage 1 posts the player's own time, making four records.
			Solve(StartStage("1"));
			RunUntil(() => Server.Records.Count == 4);
			Do("click ResultPanel OnRanking");
			RankingPanel thePanel = Find<RankingPanel>();
			RunUntil(() => thePanel.RankList.Count > 0);
			// Only stage 1 rows are shown, fastest first: 0.5 s, then the player, then 999 s.
			Assert.Equal(new[] { "Ann", "Me", "Zed" }, thePanel.RankList.Select(x => x.Name));
			// Times are written as minutes, seconds and hundredths, so 0.5 s becomes "00:00.50".
			Assert.Equal("1. Ann 00:00.50", thePanel.RankLabels[0].Text);
			Assert.StartsWith("2. Me ", thePanel.RankLabels[1].Text);
			// Only three rows exist, so the fourth label is empty.
			Assert.Equal("", thePanel.RankLabels[3].Text);
		}

		[Fact]
		public void RankingWithServerDownEmptiesRows()
		{
			StartServer();
			Title();
			Post("Ann", 3, "1");
			RunUntil(() => Server.Records.Count == 1);
			RankingPanel thePanel = (RankingPanel)Get<UIManager>().ShowPanel(RankingPanel.NAME, "AnchorCenter");
			StageSetting theStage = StageSetting.GetAllSetting()[0];
			thePanel.ShowRanking(theStage);
			RunUntil(() => thePanel.RankList.Count == 1);
			Server.Stop();
			// With the server stopped, a new request empties the list and every label instead of
			// keeping the earlier row.
			thePanel.ShowRanking(theStage);
			EngineHost.Run(1);
			Assert.Empty(thePanel.RankList);
			Assert.All(thePanel.RankLabels, x => Assert.Equal("", x.Text));
		}

		static void Tap(Vector3 inAt)
		{
			// Press, frame, release, frame, so that the UI sees a full click.
			EngineHost.MouseDown(inAt.x, inAt.y);
			EngineHost.Frame();
			EngineHost.MouseUp();
			EngineHost.Frame();
		}

		[Fact]
		public void CollectionShowsOwnedItemsAndTapOpensInfo()
		{
			Title();
			Get<UserManager>().SetItemCount("102", 3);
			Do("panel " + CollectionItemListPanel.NAME);
			CollectionItemListPanel theList = Find<CollectionItemListPanel>();
			// Only item 102 is owned, so only its collider is active.
			Assert.Equal(new[] { "102" }, theList.MeshColliderList.Where(x => x.gameObject.activeSelf).Select(x => x.name));
			Camera theUI = GameObject.Find(GameScenes.UI_CAMERA).GetComponent<Camera>();
			Vector3 theClock = theUI.WorldToScreenPoint(theList.MeshColliderList[1].transform.position);
			Tap(theUI.WorldToScreenPoint(theList.MeshColliderList[0].transform.position));
			// Tapping the unowned item and a point 45 pixels away from the clock opens nothing.
			Tap(theClock - new Vector3(45, 45, 0));
			Assert.Null(Find<CollectionItemInfoPanel>());
			Tap(theClock);
			CollectionItemInfoPanel theInfo = Find<CollectionItemInfoPanel>();
			// The info panel shows the item's name, description, owned count of 3 and sprite.
			Assert.Equal(new[] { "Clock", "A pocket clock that still ticks.", "3" }, new[] { theInfo.NameLabel.Text, theInfo.InfoLabel.Text, theInfo.CountLabel.Text });
			Assert.Equal("item_clock", theInfo.InfoSprite.CurrentSpriteName);
			Do("key escape");
			Assert.False(theInfo.gameObject.activeSelf);
			Do("click CollectionItemListPanel OnClose");
			Assert.False(theList.gameObject.activeSelf);
		}

		[Fact]
		public void TitleMusicPlaysOnceUntilStopped()
		{
			Title();
			AudioPlayer thePlayer = Get<AudioPlayer>();
			thePlayer.PlayMusic(GameDefine.BGM_GAME, true);
			// Music is already playing on the title, so PlayMusic does not replace it.
			Assert.Equal("bgm_main", thePlayer.PlayingMusicClipName);
			thePlayer.StopMusic();
			thePlayer.PlayMusic(GameDefine.BGM_GAME, true);
			thePlayer.PlayAudio(GameDefine.SOUND_BOOK_GET);
			Assert.Equal(new[] { "bgm_main", GameDefine.BGM_GAME, GameDefine.SOUND_BOOK_GET }, EngineHost.PlayedClips);
			AudioClip theTrack = new AudioClip { name = GameDefine.SOUND_BOOK_GET };
			// PlayMusic loads its clip from the "BGM/" path, so registering the asset there
			// changes what plays.
			EngineHost.RegisterAsset("BGM/" + GameDefine.SOUND_BOOK_GET, theTrack);
			thePlayer.StopMusic();
			thePlayer.PlayMusic(GameDefine.SOUND_BOOK_GET, true);
			Assert.Same(theTrack, thePlayer.MusicAudioSource.clip);
		}

		[Fact]
		public void MuteFlagsOutliveTheAudioPlayer()
		{
			Title();
			AudioPlayer thePlayer = Get<AudioPlayer>();
			// The mute flags are stored in PlayerPrefs. Keeping the prefs file across a full reset
			// shows that the next AudioPlayer reads them back and mutes its music source.
			thePlayer.IsSoundMute = true;
			thePlayer.IsMusicMute = true;
			thePlayer.PlayAudio(GameDefine.SOUND_BOOK_GET);
			string theFile = EngineHost.PlayerPrefsFile;
			EngineHost.Reset();
			EngineHost.PlayerPrefsFile = theFile;
			Program.Setup("http://127.0.0.1:9");
			Title();
			thePlayer = Get<AudioPlayer>();
			Assert.True(thePlayer.IsSoundMute && thePlayer.IsMusicMute && thePlayer.MusicAudioSource.mute);
			thePlayer.PlayAudio(GameDefine.SOUND_BOOK_GET);
			Assert.Empty(EngineHost.PlayedClips);
			thePlayer.IsSoundMute = false;
			// Unmuting sound alone lets sound effects play again.
			thePlayer.PlayAudio(GameDefine.SOUND_BOOK_PUSH);
			Assert.Equal(new[] { GameDefine.SOUND_BOOK_PUSH }, EngineHost.PlayedClips);
		}

		[Fact]
		public void FadeOutLowersVolumeAndCallsBackOnce()
		{
			Title();
			AudioPlayer thePlayer = Get<AudioPlayer>();
			int theCalls = 0;
			thePlayer.FadeOutMusic(() => theCalls++);
			// Right after the call the volume reads 0.5, and after 0.25 s it reads 0, with the
			// callback not yet run.
			Assert.Equal(0.5f, thePlayer.MusicAudioSource.volume);
			EngineHost.Run(0.25f);
			Assert.Equal(0f, thePlayer.MusicAudioSource.volume);
			Assert.Equal(0, theCalls);
			EngineHost.Run(1);
			thePlayer.FadeOutMusic();
			// By the second fade, which has no callback, the first callback has run exactly once.
			Assert.Equal(1, theCalls);
			thePlayer.StopMusic();
			thePlayer.PlayMusic(GameDefine.BGM_MAIN, true);
			thePlayer.FadeOutMusic(() => theCalls++);
			// Reloading the title in mid-fade restores volume 0.5, and that fade's callback never
			// runs.
			Title();
			EngineHost.Run(1);
			Assert.Equal(0.5f, thePlayer.MusicAudioSource.volume);
			Assert.Equal(1, theCalls);
		}

		[Fact]
		public void LanguageChangeUpdatesTextsListenersAndImages()
		{
			// Clearing the singleton makes the next access build a fresh instance.
			SetStatic(typeof(WelviraLocalization), "sInstance", null);
			Assert.Equal("Clear!", WelviraLocalization.Localize("GAME_PASS"));
			// An unknown key comes back unchanged.
			Assert.Equal("NO_KEY", WelviraLocalization.instance.Get("NO_KEY"));
			Assert.EndsWith("3 ...\nThey join into one set.", WelviraLocalization.Localize("TUTORIAL_2"));
			GameObject theObject = new GameObject("Logo");
			theObject.SetActive(false);
			tk2dSprite theSprite = theObject.AddComponent<tk2dSprite>();
			theObject.AddComponent<WelviraLocalizeImage>().LocalizeKey = "GAME_PASS";
			int theTold = 0;
			theObject.AddComponent<WelviraLocalizeObject>().OnLanguageChangedCB = () => theTold++;
			// On enable, the image component sets the sprite name from the localised text of its
			// key.
			theObject.SetActive(true);
			Assert.Equal("Clear!", theSprite.CurrentSpriteName);
			EngineHost.RegisterAsset("Localization/Japanese", new TextAsset("GAME_PASS=logo_ja\n"));
			// Switching language notifies listeners once and updates the sprite. A key missing
			// from the new table comes back unchanged.
			WelviraLocalization.instance.currentLanguage = WelviraLanguageKey.JAPANESE;
			Assert.Equal(1, theTold);
			Assert.Equal("logo_ja", theSprite.CurrentSpriteName);
			Assert.Equal("GAME_FAIL", WelviraLocalization.Localize("GAME_FAIL"));
			// An unknown language name is ignored: the language stays and no one is notified.
			WelviraLocalization.instance.currentLanguage = "Klingon";
			Assert.Equal(WelviraLanguageKey.JAPANESE, WelviraLocalization.instance.currentLanguage);
			Assert.Equal(1, theTold);
			EngineHost.RegisterAsset("Localization/ChineseTraditional", new TextAsset("GAME_PASS=logo_tw"));
			EngineHost.SystemLanguage = SystemLanguage.ChineseTraditional;
			SetStatic(typeof(WelviraLocalization), "sInstance", null);
			// A fresh instance picks its language from the system language.
			Assert.Equal("logo_tw", WelviraLocalization.Localize("GAME_PASS"));
		}

		[Fact]
		public void ByteReaderSkipsCommentsBlanksAndLinesWithoutValue()
		{
			string theText = "// GAME=no\r\n\r\n a = one\\ntwo \nnoequals\n=v\nk=\nb=1=2\nb=last";
			Dictionary<string, string> theTexts = new ByteReader(Encoding.UTF8.GetBytes(theText)).ReadDictionary();
			// The "//" line, the blank line, the line with no "=", the empty key and the empty
			// value are all dropped. Keys and values are trimmed and "\n" becomes a newline, while
			// "b" ends with its final assignment.
			Assert.Equal(new Dictionary<string, string> { ["a"] = "one\ntwo", ["b"] = "last" }, theTexts);
		}

		[Fact]
		public void NetworkProxyAnswersOnlyTheNewestRequest()
		{
			StartServer();
			Title();
			List<string> theAnswers = new List<string>();
			JsonObject theData = null;
			Dictionary<string, string> theRequest = new Dictionary<string, string> { ["Type"] = "1", ["Name"] = "Ann", ["Time"] = "7" };
			// Two requests share id 1301. Both reach the server, but only the newer one's callback
			// runs.
			NetworkProxy.SendRequest(1301, Srv.SaveScoreCommand, theRequest, (d, e) => theAnswers.Add("old"));
			NetworkProxy.SendRequest(1301, Srv.SaveScoreCommand, theRequest, (d, e) => { theAnswers.Add("new"); theData = d; });
			// A loading panel is shown while a request is pending and closed once it ends.
			Assert.True(Get<UIManager>().IsPanelOpen(PanelLoading.NAME));
			RunUntil(() => Server.Records.Count == 2);
			EngineHost.Run(0.5f);
			Assert.Equal(new[] { "new" }, theAnswers);
			Assert.Contains(theData["_id"].ToString(), Server.Records.Select(x => x.Id));
			Assert.False(Get<UIManager>().IsPanelOpen(PanelLoading.NAME));
		}

		[Fact]
		public void NetworkProxyReportsServerAndTransportErrors()
		{
			StartServer();
			Title();
			NetworkErrorInfo theError = null;
			NetworkProxy.SendRequest(1302, "NoSuchCommand", (d, e) => theError = e);
			RunUntil(() => theError != null);
			// An unknown command returns the server's 404 code and its description.
			Assert.Equal((NetworkErrorCode)404, theError.Code);
			Assert.Contains("unknown command", theError.Desc);
			Server.Stop();
			theError = null;
			NetworkProxy.SendRequest(1302, Srv.GetRankingCommand, (d, e) => theError = e);
			RunUntil(() => theError != null);
			// With the server stopped, the request fails at the transport level.
			Assert.Equal(NetworkErrorCode.ERR_WWW, theError.Code);
			Assert.False(Get<UIManager>().IsPanelOpen(PanelLoading.NAME));
			using (System.Net.HttpListener theLogin = new System.Net.HttpListener())
			{
				theLogin.Prefixes.Add(Server.Url);
				theLogin.Start();
				// A one-shot listener on the server address answers with errorCode 150, which is
				// expected to map to ERR_NEED_LOGIN.
				theLogin.GetContextAsync().ContinueWith(t =>
				{
					t.Result.Response.OutputStream.Write(Encoding.UTF8.GetBytes("{\"errorCode\":150}"));
					t.Result.Response.Close();
				});
				theError = null;
				NetworkProxy.SendRequest(1302, Srv.GetRankingCommand, (d, e) => theError = e);
				RunUntil(() => theError != null);
			}
			Assert.Equal(NetworkErrorCode.ERR_NEED_LOGIN, theError.Code);
			Assert.False(Get<UIManager>().IsPanelOpen(PanelLoading.NAME));
		}
	}
}
