/*
 * Shows a finished round's result after GameHUD calls ShowResult. Labels are filled from the HUD
 * and the stored best time. If no player name is stored, one is asked for first; SaveScore then
 * shows the evaluation, may offer a rating prompt and posts the stored best to the server, keeping
 * the returned id. OnShow also starts the cross-promotion board and, on every third showing, an
 * interstitial ad whose handlers unsubscribe themselves.
 */
using Assets.Scripts.User;
using ChartboostSDK;
using SyreVik.CrossPromotion;
using SyreVik.Framework;
using SyreVik.Localization;
using SyreVik.Platform;
using SyreVik.UI;
using SyreVik.Util;
using SimpleJson;
using UnityEngine;

public class ResultPanel : UIBasePanel
{
	public const string NAME = "Game/ResultPanel";

	public Dynamic3DText	ResultLabel;
	public Dynamic3DText	ThisTimeLabel;
	public Dynamic3DText	BestTimeLabel;
	public Dynamic3DText	HandCountLabel;

	public GameObject	EvaluateObject;
	public tk2dSprite	EvaluateSprite;

	/// <summary>
	/// Static, so it counts showings across panel instances.
	/// </summary>
	static int 	sGameCount = 0;

	public GameHUD GameHUD;

	protected override void OnShow (object data)
	{
		AndroidBackButtonManager.Instance.AddListener (gameObject, () => {
			OnBackToMenu();
		});
		ShowCrossPromotion ();
		ShowChartboostAds ();
	}

	protected override void OnHide ()
	{
		UIAdBoard.SetDisplayMode (UIAdBoard.DisplayMode.STOP);
		UIAdBoard.Hide ();
	}

	public void ShowResult(GameHUD inGameHUD)
	{
		this.GameHUD = inGameHUD;

		ThisTimeLabel.Text = GameHUD.GetTimeString (GameHUD.m_NowTime);

		int theHandCount = 0;
		// Read from storage, which ProcesFinish has already updated for a successful round.
		BestTimeLabel.Text = GameHUD.GetTimeString(GameManager.GetFramework<UserManager>().GetTime(GameHUD.m_Setting.ID,out theHandCount));

		HandCountLabel.Text = GameHUD.HandCount.ToString();

		if (GameHUD.IsFail == true) {
			ResultLabel.Text = WelviraLocalization.instance.Get("GAME_FAIL");
		} else {
			ResultLabel.Text = WelviraLocalization.instance.Get("GAME_PASS");
		}

		// Without a stored name, SaveScore waits until the player enters one.
		if(string.IsNullOrEmpty(GameManager.GetFramework<UserManager>().GetName()))
		{
			InputMessageBox.ShowInputBox(WelviraLocalization.instance.Get("INPUT_NAME"),(string inName)=>{
				GameManager.GetFramework<UserManager>().SetName(inName);
				SaveScore();
			});
		}else{
			SaveScore();
		}
	}

	void SaveScore()
	{
		// Failed rounds show no evaluation and send nothing.
		if (GameHUD.IsFail == true) {
			EvaluateObject.SetActive(false);
			return;
		}

		ProcessRating ();

		string theEvaluate = GameHUD.m_Setting.GetEvaluate (GameHUD.m_NowTime);

		EvaluateObject.SetActive (true);
		EvaluateSprite.SetSprite (theEvaluate);

		JsonObject theReqeust = new JsonObject ();

		// Server id stored for this stage from an earlier response; sent only when present.
		string theBookID = GameManager.GetFramework<UserManager>().GetID(GameHUD.m_Setting.ID);

		if (string.IsNullOrEmpty (theBookID) == false) {
			theReqeust ["_id"] = theBookID;
		}

		if (FB.IsLoggedIn == true) {
			theReqeust ["FB"] = FB.UserId;
		}

		theReqeust ["Name"] = GameManager.GetFramework <UserManager> ().GetName ();

		int theHandCount = 0;

		// Sends the stored best time and its hand count, not this round's values.
		theReqeust ["Time"] = GameManager.GetFramework <UserManager> ().GetTime (GameHUD.m_Setting.ID,out theHandCount);
		theReqeust ["HandCount"] = theHandCount;

		theReqeust ["Type"] = GameHUD.m_Setting.ID;

		GameManager.GetFramework<WWWManager> ().Request ("RowBookHandler.SaveScore", theReqeust, (theError,theResult) => {

			// The returned _id is stored for the stage and sent with later saves.
			if (theResult.ContainsKey ("_id")) {
				GameManager.GetFramework<UserManager>().SetID(GameHUD.m_Setting.ID,theResult["_id"].ToString());
			}
		});
	}

	void ProcessRating()
	{
		if (RatingHelper.IsRatingDone () == true) {
			return;
		}

		// Counts rounds whose time label matched the best label, compared at hundredths. The
		// counter goes 0 to 1 and 1 to 2 on matching rounds, returning each time; at 2 the check 3
		// < 3 fails, so every later successful round reaches the daily check.
		int theDonePlayCount = PlayerPrefs.GetInt ("RATING_CHECK_BEST_COUNT", 0);

		if (theDonePlayCount + 1 < 3) {
			if (ThisTimeLabel.Text == BestTimeLabel.Text) {
				PlayerPrefs.SetInt ("RATING_CHECK_BEST_COUNT", theDonePlayCount + 1);
			}
			return;
		}

		// Limits the prompt to once per day, as formatted by ToShortDateString.
		if (PlayerPrefs.GetString ("RATING_CHECK_DATE", string.Empty) == System.DateTime.Now.ToShortDateString ()) {
			return;
		}

		PlayerPrefs.SetString ("RATING_CHECK_DATE", System.DateTime.Now.ToShortDateString ());

		string theStoreURL = "com.SyreVik.RowBooks";

		RatingHelper.ShowRatingWindow(WelviraLocalization.Localize("RATING_TITLE"),WelviraLocalization.Localize("RATING_MSG"),theStoreURL);

	}
	void Start()
	{
	}

	void OnRanking()
	{
		RankingPanel theRankingPanel = GameManager.GetFramework<UIManager>().ShowPanel(RankingPanel.NAME,"AnchorCenter") as RankingPanel;
		theRankingPanel.ShowRanking (GameHUD.m_Setting);
	}

	void OnReplay()
	{
		GameHUD.OperatorAreaControl.HandControl.BookcaseControl.Init ();
		Hide ();
	}

	void OnBackToMenu()
	{
		EntryPointHelper.SendEvent (EntryEvent.UI_GO_NEXT_SCENE, "StageSelectScene");
	}

	//跳轉頁面
	void ShowCrossPromotion() {
		UIAdBoard.SetDisplayMode(UIAdBoard.DisplayMode.LOOP);
		// If the ad list has not arrived, it is requested first and the next ad starts from the
		// callback; otherwise the next ad starts at once.
		if (!WelviraCrossPromotion.sIsAdListGet) {
			WelviraCrossPromotion.OnAdListReceived += OnAdListReceived;
			WelviraCrossPromotion.RequestAdList(CrossPromotionSettings.AppName);
		} else {
			StartCoroutine (WelviraCrossPromotion.RequestNextAd ());
		}
	}
	
	void OnAdListReceived () {
		StartCoroutine (WelviraCrossPromotion.RequestNextAd ());
	}
	

	void ShowChartboostAds()
	{
		// Counts 1, 2, 3; on the third showing the count resets and an interstitial is shown 1.5
		// seconds later.
		sGameCount++;
		if (sGameCount >= 3) {
			sGameCount = 0;
			gameObject.GetTimer ().StartTimer (1.5f, () => {
				
				// Handlers are added just before showing. Each removes itself when fired, and the
				// click and close handlers also cache the next interstitial.
				Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
				Chartboost.didCloseInterstitial += didCloseInterstitial;
				Chartboost.didClickInterstitial += didClickInterstitial;
				Chartboost.didDisplayInterstitial += didDisplayInterstitial;
				
				Chartboost.showInterstitial (CBLocation.Default);
			});
		}
	}

	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) 
	{
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;

		//請求廣告失敗
		Debug.Log (string.Format ("didFailToLoadInterstitial: {0} at location {1}", error, location));
	}
	
	void didClickInterstitial(CBLocation location) 
	{
		//回報如果全螢幕廣告影響跳轉到一個網網站
		Debug.Log("didClickInterstitial");
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.cacheInterstitial ( CBLocation.Default );
	}
	
	void didDisplayInterstitial(CBLocation location)
	{
		//當一個影片遊戲內容被展現時回報。
		Debug.Log("didDisplayInterstitial");
		
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		UIAdBoard.Hide ();
	}
	
	void didCloseInterstitial(CBLocation location) 
	{
		//全螢幕關閉回報
		Debug.Log("didCloseInterstitial");

		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.cacheInterstitial ( CBLocation.Default );
	}

	/// <summary>
	/// Removes all four interstitial handlers at once.
	/// </summary>
	void UnRegisterChartboostEvent()
	{
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
	}
}
