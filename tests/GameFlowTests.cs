using System.Linq;
using Assets.Scripts.User;
using Collection;
using Example;
using Game;
using SyreVik.Framework;
using SyreVik.Localization;
using SyreVik.Platform;
using SyreVik.UI;
using SyreVik.UUI;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>A play: title, stage, clock, finish, result, pause, tutorial, camera.</summary>
	public class GameFlowTests : TestHost
	{
		static UserManager User => GameManager.GetFramework<UserManager>();
		static GameHUD Hud => Find<GameHUD>();
		static MessageBox Box => Find<MessageBox>();
		static string Text(string inKey) => WelviraLocalization.Localize(inKey);
		/// <summary>
		/// Counts exact names in EngineHost.PlayedClips, which gets a name on each unmuted Play or
		/// PlayOneShot, so a muted source never counts.
		/// </summary>
		static int Count(string inClip) => EngineHost.PlayedClips.Count(x => x == inClip);

		/// <summary>
		/// Opens the result panel and fills it from whatever state the HUD holds, then runs one
		/// frame so the panel's frame work happens; tests set IsFinish, IsFail or m_NowTime first
		/// to fake a result without playing.
		/// </summary>
		static ResultPanel ShowResult()
		{
			ResultPanel thePanel = (ResultPanel)GameManager.GetFramework<UIManager>().ShowPanel(ResultPanel.NAME, "AnchorCenter");
			thePanel.ShowResult(Hud);
			EngineHost.Frame();
			return thePanel;
		}

		static void LeftToStageList(string inClick)
		{
			Do(inClick);
			RunUntil(() => Application.loadedLevelName == GameScenes.STAGE_SELECT);
		}

		[Fact]
		public void TitleStartsServicesMenuMusicAndAsksBeforeQuitting()
		{
			Title();
			Assert.Contains("Log: FlurryHelper.Init: analytics session started", EngineHost.Logs);
			Assert.NotNull(GameManager.Instance.GetComponent<ServerPushManager>());
			Assert.NotNull(GameObject.Find("PanelTitleMenu"));
			Assert.Equal("bgm_main", EngineHost.PlayedClips.Last());

			Do("key escape");
			Assert.Equal(Text("CONFIRM_QUIT_GAME"), Box.Message.text);
			Do("click MessageBox OnCancel");
			Assert.False(EngineHost.QuitRequested);
			Do("key escape", "click MessageBox OnConfirm");
			Assert.True(EngineHost.QuitRequested);
		}

		[Fact]
		public void StageDealsItsTableShuffledWithFlippedBooksTurnedBackWhenTaken()
		{
			BookcaseControl theCase = StartStage("7");
			BookControl[] theBooks = theCase.BookSetList.SelectMany(s => s.BookList).ToArray();
			// Stage 7 deals 20 books; grouping by the part of Type before '_' and sorting by it
			// gives TimeA 6, TimeB 5, TimeC 5 and TimeD 4.
			Assert.Equal(new[] { "TimeA6", "TimeB5", "TimeC5", "TimeD4" },
				theBooks.GroupBy(b => b.Type.Split('_')[0]).OrderBy(g => g.Key).Select(g => g.Key + g.Count()));
			// The dealt order must differ from the order sorted by type, then number, so the deal
			// is shuffled.
			Assert.NotEqual(theBooks.OrderBy(b => b.Type.Split('_')[0]).ThenBy(b => b.GetBookNumber()), theBooks);
			BookControl[] theFlipped = theBooks.Where(b => b.IsReverse).ToArray();
			Assert.InRange(theFlipped.Length, 2, 10);
			// A flipped book's Type ends in "_r" plus its own number: book 3 of TimeA must be
			// exactly "TimeA__r3".
			Assert.All(theFlipped, b => Assert.Matches("^Time._(_r" + b.GetBookNumber() + ")$", b.Type));

			string[] theDeal = theBooks.Select(b => b.Type + b.GetBookNumber()).ToArray();
			// Reseeding with 1 and dealing again must give the same types and numbers in the same
			// order, so the deal comes only from the random state.
			UnityEngine.Random.InitState(1);
			theCase.Init();
			Assert.Equal(theDeal, theCase.BookSetList.SelectMany(s => s.BookList).Select(b => b.Type + b.GetBookNumber()));
			EngineHost.Run(4);

			BookControl theBook = theCase.BookSetList.First(s => s.BookList[0].IsReverse).BookList[0];
			// A press at the book's screen x takes that book; taking it must turn it back, drop
			// "_r" from its Type and show the hand sprite.
			Do("press " + Camera.main.WorldToScreenPoint(theBook.transform.position).x + " 200");
			Assert.False(theBook.IsReverse);
			Assert.DoesNotContain("_r", theBook.Type);
			Assert.True(theBook.HandSprite.gameObject.activeSelf);
			// In stage 1 the first book of each set is never flipped.
			Assert.All(StartStage("1").BookSetList, s => Assert.False(s.BookList[0].IsReverse));
		}

		[Fact]
		public void DraggingMovesASetMergesNeighboursAndFinishesWhenEveryTypeIsOneSet()
		{
			BookcaseControl theCase = StartStage("1");
			BookSet theSet = theCase.BookSetList.First(s => s.BookList[0].GetBookNumber() == 1);
			Drag(theSet, 30);
			Assert.Same(theSet, theCase.BookSetList[0]);
			Assert.Equal(1, Hud.HandCount);
			// Only clips starting with "book" are compared, in play order: take, put down, then
			// join.
			Assert.Equal(new[] { "book_get", "book_push", "book_groupset" }, EngineHost.PlayedClips.Where(x => x.StartsWith("book")));
			Assert.False(Hud.IsFinish);
			float theX = ScreenX(theCase.BookSetList.Last());
			// The last set is carried 150 px left and released. Then a press at the screen centre
			// and 60 moves between x 300 and 1000 must leave no book selected.
			Do("press " + theX + " 200", "move " + (theX - 150) + " 200", "release", "press 640 200");
			for (int i = 0; i < 60; i++)
				Do("move " + (i % 2 == 0 ? 300 : 1000) + " 200");
			Assert.Null(theCase.m_SelectBook);
			Do("release", "wait 1.5");
			Solve(theCase);
			Assert.Equal(1, Count("bookset_done"));
			Assert.True(Hud.IsFinish);
			// Stage 1 holds 5 books, so finishing leaves one set of all five.
			Assert.Equal(5, theCase.BookSetList.Single().BookList.Count);
		}

		[Fact]
		public void UntimedClockCountsUpAndTimedOneWarnsOnceAndFailsAtZero()
		{
			StartStage("1");
			EngineHost.Run(2);
			// Stage 1 is untimed: after 2 s of frames the clock reads 2 to 3 s, and the label
			// shows the same value formatted.
			Assert.InRange(Hud.m_NowTime, 2, 3);
			Assert.Equal(GameHUD.GetTimeString(Hud.m_NowTime), Hud.m_TimeLabel.text);

			StartStage("5");
			EngineHost.Run(47, 0.1f);
			// Stage 5 counts down from 60: the label shows 60 minus the elapsed m_NowTime, and
			// after 47 s of 0.1 s frames no hurry voice has played yet.
			Assert.Equal(GameHUD.GetTimeString(60 - Hud.m_NowTime), Hud.m_TimeLabel.text);
			Assert.Equal(0, Count(GirlVoiceHelper.VOICE_HURRY_UP));
			EngineHost.Run(2);
			// Within the next 2 s the hurry voice plays exactly once; the check at the end shows
			// it never repeats.
			Assert.Equal(1, Count(GirlVoiceHelper.VOICE_HURRY_UP));
			RunUntil(() => Hud.IsFail, 15);
			Assert.Equal("timeout_us", Hud.TimeOutSprite.CurrentSpriteName);
			Assert.Equal("00:00.00", Hud.m_TimeLabel.text);
			RunUntil(() => Find<ResultPanel>() != null);
			Assert.Equal(Text("GAME_FAIL"), Find<ResultPanel>().ResultLabel.Text);
			Assert.Equal(1, Count(GirlVoiceHelper.VOICE_HURRY_UP));
			// A timeout stores no time for the stage, so GetTime gives 0.
			Assert.Equal(0, User.GetTime("5", out int theHands));
		}

		[Fact]
		public void FinishingKeepsTheShorterTimeDropsAnItemOpensTheBookcaseAndShowsTheResult()
		{
			// A stored best of 999 s with 9 hands must be replaced by the faster clear below.
			User.SetTime("1", 999, 9);
			BookcaseControl theCase = StartStage("1");
			float theLeft = theCase.m_LeftSideObject.transform.position.x, theRight = theCase.m_RightSideObject.transform.position.x;
			Solve(theCase);
			RunUntil(() => Find<ResultPanel>() != null, 30);
			Assert.Equal(Hud.m_NowTime, User.GetTime("1", out int theHands));
			Assert.Equal(Hud.HandCount, theHands);
			// The dropped item is found by the sprite shown on the bookcase, and the user holds
			// exactly one.
			ItemSetting theItem = ItemSetting.GetAllSetting().Single(x => x.SpriteName == theCase.m_ResultSprite.CurrentSpriteName);
			Assert.Equal(1, User.GetItemCount(theItem.ID));
			// Both side objects move outward by more than 1.8 units as the bookcase opens.
			Assert.True(theCase.m_LeftSideObject.transform.position.x < theLeft - 1.8f);
			Assert.True(theCase.m_RightSideObject.transform.position.x > theRight + 1.8f);
		}

		[Fact]
		public void ResultPanelShowsLabelsAsksTheNameOnceSavesTheScoreAndReplaysOrLeaves()
		{
			StartServer();
			BookcaseControl theCase = StartStage("1");
			Solve(theCase);
			RunUntil(() => Box != null, 30);
			ResultPanel thePanel = Find<ResultPanel>();
			Assert.Equal(Text("GAME_PASS"), thePanel.ResultLabel.Text);
			Assert.Equal(GameHUD.GetTimeString(Hud.m_NowTime), thePanel.ThisTimeLabel.Text);
			// On a first clear the best time equals this time.
			Assert.Equal(thePanel.ThisTimeLabel.Text, thePanel.BestTimeLabel.Text);
			Assert.Equal(Hud.HandCount.ToString(), thePanel.HandCountLabel.Text);
			Assert.Equal(Text("INPUT_NAME"), Box.Message.text);

			// After the name is typed and confirmed, the test waits until the stage has an ID.
			// Then exactly one score record must match the name, that ID, stage "1" and the hand
			// count, with the time to 3 decimals.
			Do("type Ann", "click MessageBox OnConfirm");
			RunUntil(() => User.GetID("1") != null);
			GameServer.ScoreRecord theRecord = Server.Records.Single();
			Assert.Equal(("Ann", User.GetID("1"), "1", Hud.HandCount), (theRecord.Name, theRecord.Id, theRecord.Type, theRecord.HandCount));
			Assert.Equal(Hud.m_NowTime, theRecord.Time, 3);
			Assert.Equal(Hud.m_Setting.GetEvaluate(Hud.m_NowTime), thePanel.EvaluateSprite.CurrentSpriteName);

			// Replay hides the panel, deals all 5 books again and resets hands to 0; the 4 s run
			// lets play begin before the forced finish.
			Do("click ResultPanel OnReplay");
			Assert.False(thePanel.gameObject.activeSelf);
			Assert.Equal(5, theCase.BookSetList.Sum(s => s.BookList.Count));
			Assert.Equal(0, Hud.HandCount);
			EngineHost.Run(4);
			Hud.Finish();
			RunUntil(() => thePanel.gameObject.activeSelf, 30);
			EngineHost.Run(1);
			// The second clear asks no name and sends no second record.
			Assert.Null(Box);
			Assert.Single(Server.Records);
			LeftToStageList("click ResultPanel OnBackToMenu");
		}

		[Fact]
		public void RatingIsAskedAfterTwoBestClearsAtMostOnceADayAndAYesIsRemembered()
		{
			StartStage("1");
			User.SetName("Ann");
			// Best is 5 s. A result at 6 s is not a best; the two at 5 s raise
			// RATING_CHECK_BEST_COUNT to 2 without a prompt.
			User.SetTime("1", 5, 1);
			Hud.IsFinish = true;
			Hud.m_NowTime = 6;
			ShowResult();
			Hud.m_NowTime = 5;
			ShowResult();
			ShowResult();
			Assert.Null(Box);
			Assert.Equal(2, PlayerPrefs.GetInt("RATING_CHECK_BEST_COUNT", 0));
			// The next best result asks for a rating; after Cancel no prompt comes again while
			// RATING_CHECK_DATE holds its value.
			ShowResult();
			Assert.Equal(Text("RATING_MSG"), Box.Message.text);
			Do("click MessageBox OnCancel");
			ShowResult();
			Assert.Null(Box);
			// Clearing the stored date allows another prompt; Confirm opens the store link and
			// marks rating done, after which even a cleared date brings no prompt.
			PlayerPrefs.SetString("RATING_CHECK_DATE", "");
			ShowResult();
			Do("click MessageBox OnConfirm");
			Assert.StartsWith("market://details?id=com.", EngineHost.OpenedURL);
			Assert.True(RatingHelper.IsRatingDone());
			PlayerPrefs.SetString("RATING_CHECK_DATE", "");
			ShowResult();
			Assert.Null(Box);
		}

		[Fact]
		public void EveryThirdResultShowsAnInterstitialAfterOneAndAHalfSeconds()
		{
			StartStage("1");
			Hud.IsFail = true;
			// Counts log lines from the interstitial call; three results are shown, with 2 s
			// between the second and third.
			System.Func<int> theShown = () => EngineHost.Logs.Count(x => x == "Log: Chartboost.showInterstitial(Default)");
			ShowResult();
			ShowResult();
			EngineHost.Run(2);
			ShowResult();
			// The third result shows the interstitial 1.5 s later: none after 1.4 s, one after 1.6
			// s.
			EngineHost.Run(1.4f);
			Assert.Equal(0, theShown());
			EngineHost.Run(0.2f);
			Assert.Equal(1, theShown());
		}

		[Fact]
		public void PauseStopsTheClockResumesRestartsAndLeaves()
		{
			BookcaseControl theCase = StartStage("1");
			Do("click GameHUD OnPause");
			// Pausing sets timeScale to 0, so the 1 s run leaves the clock where it was.
			Assert.Equal(0, Time.timeScale);
			float theTime = Hud.m_NowTime;
			EngineHost.Run(1);
			Assert.Equal(theTime, Hud.m_NowTime);
			Do("click PanelPauseMenu OnResumeClicked");
			Assert.Equal(1, Time.timeScale);
			Assert.Null(Find<PanelPauseMenu>());

			// Escape toggles the pause menu: the first press opens it, the second closes it.
			Do("key escape");
			Assert.NotNull(Find<PanelPauseMenu>());
			Do("key escape");
			Assert.Null(Find<PanelPauseMenu>());

			Drag(theCase.BookSetList[0], 1000);
			BookControl theOld = theCase.BookSetList[0].BookList[0];
			Do("click GameHUD OnPause", "click PanelPauseMenu OnRestartClicked");
			// Restart destroys the old books (destroyed objects compare equal to null) and
			// restores timeScale 1, 0 hands and time 0. IsFinish is true again until play starts.
			Assert.True(theOld == null);
			Assert.Equal((1f, 0, 0f, true), (Time.timeScale, Hud.HandCount, Hud.m_NowTime, Hud.IsFinish));
			Do("click GameHUD OnPause");
			LeftToStageList("click PanelPauseMenu OnBackToStageList");
			Assert.Equal(1, Time.timeScale);
		}

		[Fact]
		public void TutorialOnTheFirstPlayPagesThenStartsTheCountdown()
		{
			// Nothing marks the tutorial as seen yet, so the first stage play opens it; while it
			// shows, the HUD counts as finished.
			Assert.True(GameScenes.PlayStage("1"));
			EngineHost.Run(4);
			TutorialPanel thePanel = Find<TutorialPanel>();
			Assert.Equal(("tutorial_1", Text("TUTORIAL_1")), (thePanel.Sprite.texture.name, thePanel.TutorialText.Text));
			Assert.True(Hud.IsFinish);
			Do("click TutorialPanel OnClick");
			Assert.Equal(("tutorial_2", Text("TUTORIAL_2")), (thePanel.Sprite.texture.name, thePanel.TutorialText.Text));
			// Turning a page does not yet store IsSeeTutorial; closing with escape stores 1 and
			// starts the start animation, and play begins within 4 s.
			Assert.Equal(0, PlayerPrefs.GetInt("IsSeeTutorial", 0));
			Do("key escape");
			Assert.False(thePanel.gameObject.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("IsSeeTutorial", 0));
			Assert.True(Hud.StartAnimationSprite.gameObject.activeSelf);
			EngineHost.Run(4);
			Assert.False(Hud.IsFinish);
		}

		[Fact]
		public void RankingTutorialCallsBackOnTheLastPageAndOnHide()
		{
			// Registers a ranking tutorial prefab with two 1x1 pages and two text keys. BuildAsset
			// keeps it out of the scene until it is shown.
			EngineHost.RegisterAsset(SyreVik.Ranking.TutorialPanel.Name, EngineHost.BuildAsset(() =>
			{
				var theNew = new GameObject("RankingTutorial").AddComponent<SyreVik.Ranking.TutorialPanel>();
				theNew.SpriteList.AddRange(new[] { new Texture2D(1, 1), new Texture2D(1, 1) });
				theNew.TutorialTextList.AddRange(new[] { "TUTORIAL_1", "TUTORIAL_2" });
				theNew.TutorialText = theNew.gameObject.AddComponent<Dynamic3DText>();
				return theNew;
			}));
			Title();
			int theCalls = 0;
			SyreVik.Ranking.TutorialPanel.ShowTutorial(() => theCalls++);
			Do("click RankingTutorial OnClick");
			var thePanel = Find<SyreVik.Ranking.TutorialPanel>();
			// Reaching the last page does not call back; closing with escape calls once and
			// removes the panel, and Hide on a second showing calls again.
			Assert.Equal((0, Text("TUTORIAL_2")), (theCalls, thePanel.TutorialText.Text));
			Do("key escape");
			Assert.Equal(1, theCalls);
			Assert.Null(Find<SyreVik.Ranking.TutorialPanel>());
			SyreVik.Ranking.TutorialPanel.ShowTutorial(() => theCalls++);
			thePanel.Hide();
			Assert.Equal(2, theCalls);
		}

		[Fact]
		public void CameraScrollsFollowsAndStopsAtTheEndsWithTheNavigator()
		{
			BookcaseControl theCase = StartStage("7");
			Transform theCamera = Camera.main.transform;
			// With orthographicSize 5 the camera has 2*5/720 = 1/72 units per pixel, so half of
			// the 1280 px width is 640/72 ≈ 8.89 units. The camera starts with the bookcase's left
			// edge at the screen's left edge.
			float theHalf = 640 / 72f, theLeft = theCase.m_LeftSideObject.bounds.min.x, theRight = theCase.m_RightSideObject.bounds.max.x;
			Assert.Equal(theLeft + theHalf, theCamera.position.x, 3);
			Assert.True(Hud.Navigator.activeSelf);
			// The navigator mask's x scale is the visible width divided by the bookcase width.
			Assert.Equal(2 * theHalf / (theRight - theLeft), Hud.NavigatorMask.transform.localScale.x, 3);
			float theMaskX = Hud.NavigatorMask.transform.position.x;

			// Holding a press near the right edge (x 1250) for 3 s scrolls to the right end and
			// stops there.
			Do("press 1250 500", "wait 3");
			Assert.Equal(theRight - theHalf, theCamera.position.x, 3);
			Assert.True(Hud.NavigatorMask.transform.position.x > theMaskX);
			// Dragging across the shelf from x 400 to 500 and releasing brings the view back to
			// the left end.
			Do("release", "press 400 600", "move 500 600", "wait 0.5", "release", "wait 0.5");
			Assert.Equal(theLeft + theHalf, theCamera.position.x, 3);

			// Carrying a book to the right edge scrolls the camera while the book stays selected.
			Do("press 1100 200", "move 1275 200", "wait 0.5");
			Assert.NotNull(theCase.m_SelectBook);
			Assert.True(theCamera.position.x > theLeft + theHalf + 1);
			Do("release");

			theCase = StartStage("1");
			// Stage 1 fits on the screen: the camera is centred on it, the navigator is hidden and
			// the right scroll area is off.
			Assert.Equal((theCase.m_LeftSideObject.bounds.min.x + theCase.m_RightSideObject.bounds.max.x) / 2, Camera.main.transform.position.x, 3);
			Assert.False(Hud.Navigator.activeSelf);
			Assert.False(Find<OperatorAreaControl>().m_MoveRightCollider2D.gameObject.activeSelf);

			System.Reflection.MethodInfo theBuild = typeof(GameScenes).GetMethod("BuildGame", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			// Replaces the game scene with GameScenes' private BuildGame followed by clearing the
			// HUD's two links. The stage start must then find OperatorAreaControl and
			// BookcaseControl again.
			EngineHost.RegisterScene(GameScenes.GAME, () => { theBuild.Invoke(null, null); Hud.OperatorAreaControl = null; Hud.BookcaseControl = null; });
			theCase = StartStage("1");
			Assert.Equal((Find<OperatorAreaControl>(), theCase), (Hud.OperatorAreaControl, Hud.BookcaseControl));
		}

		[Fact]
		public void StageTableRulesGradesBookCountsAndDrops()
		{
			StageSetting theStage = StageSetting.GetAllSetting().Find(x => x.ID == "7");
			// For stage 7, times 0, 2, 2.01, 4, 50 and 50.01 s give grade levels 9, 1, 2, 2, 8 and
			// 9; 10 s gives "result_4".
			Assert.Equal(new[] { 9, 1, 2, 2, 8, 9 }, new[] { 0, 2, 2.01f, 4, 50, 50.01f }.Select(theStage.GetEvaluateLevel));
			Assert.Equal("result_4", theStage.GetEvaluate(10));
			// Counts by Type prefix: TimeB 5, TimeD 4, ComicB 6; without a prefix it counts all
			// 20.
			Assert.Equal((5, 4, 6, 20), (theStage.GetBookCount("TimeB_"), theStage.GetBookCount("TimeD_"), theStage.GetBookCount("ComicB_"), theStage.GetBookCount()));

			StageSetting theOwn = new StageSetting { ID = "x" };
			ItemSetting theItem = new ItemSetting { ID = "i" };
			theItem.StageDropLevelMap["x"] = 3;
			theOwn.ItemSettingList.Add(theItem);
			// With a drop level of 3 for stage "x", a grade of 6 gives the item, while 6.5 and 0
			// give none.
			Assert.Same(theItem, theOwn.GetRandomDropItem(6));
			Assert.Null(theOwn.GetRandomDropItem(6.5f));
			Assert.Null(theOwn.GetRandomDropItem(0));
		}

		[Fact]
		public void BestTimeKeepsOnlyTheFirstOrAShorterOneAndTimesFormat()
		{
			// The first time (30 s, 7 hands) is kept. A slower 40 s and an equal 30 s with 2 hands
			// both leave it as it was; only the shorter 20.5 s replaces it.
			User.SetTime("9", 30, 7);
			User.SetTime("9", 40, 1);
			User.SetTime("9", 30, 2);
			Assert.Equal((30f, 7), (User.GetTime("9", out int theHands), theHands));
			User.SetTime("9", 20.5f, 3);
			Assert.Equal((20.5f, 3), (User.GetTime("9", out theHands), theHands));
			// Hundredths are cut, not rounded (75.456 → "01:15.45"), and minutes go past 59
			// (3661.5 → "61:01.50").
			Assert.Equal(("01:15.45", "61:01.50"), (GameHUD.GetTimeString(75.456f), GameHUD.GetTimeString(3661.5f)));
		}

		[Fact]
		public void SetsJoinOnlyTheNextNumberOfTheSameUnflippedType()
		{
			BookcaseControl theCase = StartStage("7");
			// Finds the set whose type starts with the prefix and whose first book has the given
			// number.
			BookSet Set(string inType, int inNumber) => theCase.BookSetList.First(s => s.GetBookType().StartsWith(inType) && s.BookList[0].GetBookNumber() == inNumber);
			BookSet theTwo = Set("TimeA", 2);
			// Joining is refused for a gap (2 then 4), for another type (TimeB 3) and for the
			// TimeC 1 and 2 pair, and the set stays one book.
			Assert.False(theTwo.AddBookSetToBack(Set("TimeA", 4)));
			Assert.False(theTwo.AddBookSetToBack(Set("TimeB", 3)));
			Assert.False(Set("TimeC", 1).AddBookSetToBack(Set("TimeC", 2)));
			Assert.Single(theTwo.BookList);
			BookSet theThree = Set("TimeA", 3);
			// 2 then 3 of the same type joins. After a frame the set holds 2 and 3, and the
			// absorbed set is destroyed.
			Assert.True(theTwo.AddBookSetToBack(theThree));
			EngineHost.Frame();
			Assert.Equal(new[] { 2, 3 }, theTwo.BookList.Select(b => b.GetBookNumber()));
			Assert.True(theThree == null);
		}
	}
}
