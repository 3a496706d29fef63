/*
 * These tests check platform services: local notifications on pause and resume, ad spot startup,
 * social login, the canvas panel host and the message box. Device calls and log lines recorded by
 * EngineHost are compared as plain strings. Tests set static state through FB test users and
 * IMobileSettings, and Dispose clears both before TestHost's own cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.User;
using SyreVik.Ads;
using SyreVik.Framework;
using SyreVik.UUI;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Notifications, ads, Facebook, CanvasControl and MessageBox.</summary>
	public class ServicesPlatformTests : TestHost
	{
		/// <summary>
		/// Class-name prefix that every recorded notification call is expected to start with.
		/// </summary>
		const string NOTE = "com.kskkbys.unitygcmplugin.UnityLocalNotification.";

		/// <summary>
		/// Resets the static test user and ad settings first, so they do not carry into the next
		/// test.
		/// </summary>
		public override void Dispose()
		{
			FB.SetTestUser(null, false);
			SetStatic(typeof(IMobileSettings), "instance", null);
			base.Dispose();
		}

		static UserManager User { get { return GameManager.GetFramework<UserManager>(); } }

		[Fact]
		public void TitlePauseSchedulesNotificationAndResumeCancels()
		{
			Title();
			EngineHost.DeviceCalls.Clear();
			Do("pause");
			// Pausing on the title schedules one notification carrying its message and a delay.
			// The pattern accepts the round delay or a slightly smaller value with a fraction.
			Assert.Matches(@"UnityLocalNotification\.startNotification\(The bookcase is waiting for you\..*, 172(79\d[\d.]*|800)\)$", EngineHost.DeviceCalls.Single());
			Do("resume");
			// Resuming cancels every pending notification.
			Assert.Equal(NOTE + "cancelAllNotification()", EngineHost.DeviceCalls[1]);
		}

		[Fact]
		public void NotificationUnsetOrPastSendsNothing()
		{
			var theNotification = LocalNotificationManager.NotificationInstance;
			// Creating the notification instance cancels all notifications once.
			Assert.Equal(new[] { NOTE + "cancelAllNotification()" }, EngineHost.DeviceCalls);
			EngineHost.DeviceCalls.Clear();
			EngineHost.SendApplicationPause(true);
			EngineHost.SendApplicationPause(false);
			theNotification.Send("late", DateTime.Now.AddSeconds(-5));
			// A pause and resume with nothing scheduled, and a send time already past, make no
			// device calls.
			Assert.Empty(EngineHost.DeviceCalls);
		}

		[Fact]
		public void TitleStartsBothAdSpotsAndBanner()
		{
			IMobileSettings.AndroidPublisherId = "P";
			IMobileSettings.AndroidMediaId = "M";
			IMobileSettings.AndroidWallSpotId = "W";
			IMobileSettings.AndroidIconSpotId = "I";
			Title();
			const string AD = "Log: IMobileSdkAdsUnityPlugin.";
			string[] theAds = EngineHost.Logs.Where(x => x.StartsWith(AD)).Select(x => x.Substring(AD.Length)).ToArray();
			// Once the ids are set, the title registers and starts the wall spot, then the icon
			// spot, and asks for a bottom banner.
			Assert.Equal(new[] { "registerFullScreen(P, M, W)", "start(W)", "registerInline(P, M, I)", "start(I)" }, theAds);
			Assert.Contains("Log: WelviraAdMobManager.RequestAdBanner(Bottom)", EngineHost.Logs);
			int theView = IMobileAdsHelper.ShowIconAd(10, 20);
			// ShowIconAd returns a view id, which SetAdVisible later uses to hide that view.
			Assert.EndsWith("show(I, Inline, 10, 20, iconTitleEnable=True) -> " + theView, EngineHost.Logs.Last());
			IMobileAdsHelper.SetAdVisible(theView, false);
			Assert.EndsWith("setVisibility(" + theView + ", False)", EngineHost.Logs.Last());
		}

		[Fact]
		public void LoginFBLoadsNameAndPictureThenCallsBack()
		{
			Texture2D thePicture = new Texture2D(2, 2);
			FB.TestUser = new FB.User { Id = "42", Name = "Fay", Picture = thePicture };
			int theEvents = 0, theCalls = 0;
			// Login raises OnUpdataEvent with FBHelper as sender, which the test counts.
			ObjectEventControl.Instance.OnUpdataEvent += (s, d) => theEvents += s is FBHelper ? 1 : 0;
			FBHelper.Instance.LoginFB(() => theCalls++);
			Assert.Equal(1, theCalls);
			Assert.True(theEvents > 0);
			Assert.Same(thePicture, FBHelper.Instance.FBPicture);
			Assert.Equal("Fay", User.GetName());
			User.SetName("Ann");
			// A second login runs the callback again but keeps the name already set.
			FBHelper.Instance.LoginFB(() => theCalls++);
			Assert.Equal("Ann", User.GetName());
			Assert.Equal(2, theCalls);
			FB.TestUser = null;
			// With no test user the login never calls back, so the count stays at 2.
			FBHelper.Instance.LoginFB(() => theCalls++);
			Assert.Equal(2, theCalls);
		}

		[Fact]
		public void FBHelperStartLoadsKeptLogin()
		{
			Texture2D thePicture = new Texture2D(2, 2);
			// A kept login lets FBHelper load picture and name on startup without calling LoginFB.
			FB.SetTestUser(new FB.User { Id = "42", Name = "Fay", Picture = thePicture }, true);
			Assert.Same(thePicture, FBHelper.Instance.FBPicture);
			Assert.Equal("Fay", FBHelper.Instance.UserName);
			Assert.Equal("Fay", User.GetName());
		}

		[Fact]
		public void MessageBoxAnswersOnlyTheLastDialog()
		{
			Title();
			List<object> theAnswers = new List<object>();
			// One shared box serves every dialog. Each Show call replaces the pending callback, so
			// only the last dialog is answered.
			MessageBox.ShowMessage("T", "M", () => theAnswers.Add("ok"));
			MessageBox theBox = Find<MessageBox>();
			// Cancelling a plain message still runs its callback, giving "ok".
			theBox.OnCancel();
			MessageBox.ShowConfirmMessage("T", "M", x => theAnswers.Add(x));
			theBox.OnConfirm();
			MessageBox.ShowConfirmMessage("T", "M", x => theAnswers.Add(x));
			theBox.OnCancel();
			MessageBox.ShowInputMessage("T", "M", x => theAnswers.Add(x));
			theBox.Input.text = "Ann";
			theBox.OnConfirm();
			// The "dropped" callback is replaced before any answer, and cancelling the input
			// dialog gives null.
			MessageBox.ShowMessage("T", "M", () => theAnswers.Add("dropped"));
			MessageBox.ShowInputMessage("T", "M", x => theAnswers.Add(x));
			theBox.OnCancel();
			// A callback that opens a new dialog leaves the box active for that dialog, and
			// cancelling it gives false.
			MessageBox.ShowMessage("T", "M", () => MessageBox.ShowConfirmMessage("T", "M", x => theAnswers.Add(x)));
			theBox.OnConfirm();
			Assert.True(theBox.gameObject.activeSelf);
			theBox.OnCancel();
			Assert.Equal(new object[] { "ok", true, false, "Ann", null, false }, theAnswers);
		}

		[Fact]
		public void CanvasMakesPanelOnceAndShowsItLast()
		{
			Title();
			CanvasControl theCanvas = CanvasControl.Instance;
			MessageBox.ShowMessage("T", "M", null);
			new GameObject("Other").transform.SetParent(theCanvas.transform, false);
			MessageBox.ShowMessage("T", "M", null);
			MessageBox theBox = theCanvas.GetPanel<MessageBox>(MessageBox.Name);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<MessageBox>());
			// The panel is made once, and showing it again moves it to the last sibling, after
			// other children.
			Assert.Same(theBox.transform, theCanvas.transform.Cast<Transform>().Last());
			// An unknown prefab path and a mismatched component type both return null.
			Assert.Null(theCanvas.ShowPanel<MessageBox>("UIPrefabs/NoSuchPanel"));
			Assert.Null(theCanvas.GetPanel<CanvasControl>(MessageBox.Name));
		}
	}
}
