/*
 * Each test drives one small component on fresh GameObjects and asserts what it visibly does. The
 * components cover event dispatch, self-destroying effects, camera shake, sound channels, ad
 * ordering, panel anchoring, stage tables, stored user data, error text and back-button handling.
 * Tests advance the engine through EngineHost.Frame, timed EngineHost.Run calls or simulated key
 * presses, then read the results from object state or from EngineHost records such as PlayedClips.
 * Title and RunUntil come from TestHost and load the title scene or wait across frames.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.User;
using Game;
using SyreVik.CrossPromotion;
using SyreVik.Framework;
using SyreVik.UI;
using SyreVik.Util;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Unity's overloaded == null reports a destroyed object as null, so several tests check
	/// destruction by comparing components with null.
	/// </summary>
	public class PartsSmallTests : TestHost
	{
		[Fact]
		public void ObjectEventControlFiresAndIsRecreated()
		{
			// Instance is a singleton. Handlers attached here belong to this one object only.
			ObjectEventControl theControl = ObjectEventControl.Instance;
			List<string> theSeen = new List<string>();
			theControl.OnUpdataEvent += (s, d) => theSeen.Add("u" + s + d);
			theControl.OnCreateEvent += (s, d) => theSeen.Add("c" + s + d);
			theControl.OnDeleteEvent += (s, d) => theSeen.Add("d" + s + d);
			theControl.FireDataUpdateEvent(1, 2);
			theControl.FireDataCreateEvent(3, 4);
			theControl.FireDataDeleteEvent(5, 6);
			// Each Fire call hands its two integers straight to the matching event, in call order.
			// Firing (1,2), (3,4) and (5,6) gives "u12", "c34", "d56".
			Assert.Equal(new[] { "u12", "c34", "d56" }, theSeen);
			Object.Destroy(theControl.gameObject);
			// Destroy only takes effect when the frame ends, so a frame must pass before Instance
			// can hand back a replacement.
			EngineHost.Frame();
			Assert.NotSame(theControl, ObjectEventControl.Instance);
			ObjectEventControl.Instance.FireDataUpdateEvent(1, 2);
			// The recreated instance has no subscribers, so firing on it leaves the list at the
			// three earlier entries.
			Assert.Equal(3, theSeen.Count);
		}

		[Fact]
		public void FXAndAnimatorControlsDestroyTheirObjects()
		{
			FXControl theFX = new GameObject("FX").AddComponent<FXControl>();
			ParticleSystem theSystem = new GameObject("P").AddComponent<ParticleSystem>();
			theSystem.transform.SetParent(theFX.transform);
			theSystem.Play();
			// An FXControl with no particle children is expected to remove itself within the first
			// run. One whose child system is still playing stays alive.
			FXControl theEmpty = new GameObject("Empty").AddComponent<FXControl>();
			Animator theAnimator = new GameObject("Anim").AddComponent<Animator>();
			theAnimator.gameObject.AddComponent<AnimatorDeadControl>();
			// After 1.85 s the animator object must still exist. After 0.1 s more, 1.95 s in all,
			// it must be gone, still short of its Length of 2.
			theAnimator.Length = 2;
			EngineHost.Run(1.85f);
			Assert.True(theEmpty == null);
			Assert.False(theFX == null || theAnimator == null);
			// Once the child system stops, its FXControl destroys itself within the next 0.1 s.
			theSystem.Stop();
			EngineHost.Run(0.1f);
			Assert.True(theFX == null && theAnimator == null);
		}

		[Fact]
		public void CameraShakeMovesAndStopRestores()
		{
			CameraShake theShake = new GameObject("Cam").AddComponent<CameraShake>();
			theShake.StopShake();
			theShake.transform.position = new Vector3(1, 2, -10);
			theShake.StartShake(0.5f);
			// StartShake(0.5) moves y by +0.5 at once, so 2 becomes 2.5. After 0.04 s the offset
			// has flipped to -0.5, giving 1.5.
			Assert.Equal(2.5f, theShake.transform.position.y);
			EngineHost.Run(0.04f);
			Assert.Equal(1.5f, theShake.transform.position.y);
			theShake.StartShake(0.5f);
			// StopShake right after a restart puts the camera back at (1, 2, -10). No later frame
			// moves it again.
			theShake.StopShake();
			EngineHost.Run(0.1f);
			Assert.Equal(new Vector3(1, 2, -10), theShake.transform.position);
		}

		[Fact]
		public void PixelateSoundListenerPlaysGetItemOnChannel11()
		{
			new GameObject("Main") { tag = "MainCamera" }.AddComponent<Camera>();
			new GameObject("L").AddComponent<PixelateSoundListener>().OnAnimationEnd();
			AudioPlayer thePlayer = GameManager.GetFramework<AudioPlayer>();
			// Playing on channel 11 leaves SoundAudioSources with 12 entries, so index 11 exists
			// and holds the get_item clip.
			Assert.Equal(12, thePlayer.SoundAudioSources.Count);
			Assert.Equal("get_item", thePlayer.SoundAudioSources[11].clip.name);
			Assert.Equal(new[] { "get_item" }, EngineHost.PlayedClips);
		}

		[Fact]
		public void AdPlayListRanksOrderedFirst()
		{
			AdDataSetting theSetting = new AdDataSetting();
			foreach (int i in new[] { 0, 3, -1, 1, 2 })
				theSetting.m_AdList.Add(new AdData { Order = i });
			// Ads with Order above 0 come first in ascending order (1, 2, 3). Those at 0 or below
			// follow in no fixed order, which is why they are sorted before the compare.
			// m_PlayListOrder ends as the indices 0 to 4 of the reordered list.
			theSetting.CreatePlayListOrder();
			Assert.Equal(new[] { 1, 2, 3 }, theSetting.m_AdList.Take(3).Select(x => x.Order));
			Assert.Equal(new[] { -1, 0 }, theSetting.m_AdList.Skip(3).Select(x => x.Order).OrderBy(x => x));
			Assert.Equal(new[] { 0, 1, 2, 3, 4 }, theSetting.m_PlayListOrder);
		}

		[Fact]
		public void UIManagerShowsTitleMenuOnAnchor()
		{
			Title();
			UIManager theUI = GameManager.GetFramework<UIManager>();
			const string MENU = "Title/PanelTitleMenu";
			UIBasePanel theMenu = theUI.GetPanel(MENU);
			Assert.True(theUI.IsPanelOpen(MENU));
			Transform theAnchor = theMenu.transform.parent;
			// A panel shown with an anchor sits under that anchor object, and the anchor is a
			// child of tk2dCamera. AnchorBottomRight is set to LowerRight.
			Assert.Equal(("AnchorBottomRight", "tk2dCamera"), (theAnchor.name, theAnchor.parent.name));
			Assert.Equal(tk2dBaseSprite.Anchor.LowerRight, theAnchor.GetComponent<tk2dCameraAnchor>().AnchorPoint);
			Assert.Same(theAnchor, theUI.GetAnchor("AnchorBottomRight"));
			theUI.HidePanel(MENU);
			Assert.False(theUI.IsPanelOpen(MENU));
			// ShowPanelWithoutAnchor reuses the hidden instance and parents it directly to
			// tk2dCamera.
			Assert.Same(theMenu, theUI.ShowPanelWithoutAnchor(MENU));
			Assert.Equal("tk2dCamera", theMenu.transform.parent.name);
			Assert.True(theUI.IsPanelOpen(MENU));
			Object.Destroy(theMenu.gameObject);
			EngineHost.Frame();
			// After the panel object is destroyed, ShowPanel builds a fresh one and GetPanel
			// returns that new one.
			UIBasePanel theAgain = theUI.ShowPanel(MENU, "AnchorBottomRight");
			Assert.Same(theAgain, theUI.GetPanel(MENU));
			Assert.True(theUI.IsPanelOpen(MENU));
			// The pause menu is loaded but not shown, so it is kept under DisableZone.
			UIBasePanel theParked = theUI.GetPanel(PanelPauseMenu.NAME);
			Assert.Same(theUI.DisableZone, theParked.transform.parent);
			// Loading another scene destroys both panel objects. GetPanel then gives one stable
			// new instance that is not open.
			Application.LoadLevel("StageSelectScene");
			EngineHost.Frame();
			Assert.True(theMenu == null && theParked == null);
			Assert.Same(theUI.GetPanel(MENU), theUI.GetPanel(MENU));
			Assert.False(theUI.IsPanelOpen(MENU));
		}

		[Fact]
		public void UIManagerAnchorsAndMissingPanels()
		{
			UIAnchorTk2d theAnchors = new UIAnchorTk2d();
			// GetSide reads the anchor name case-sensitively, and an unrecognised name such as
			// "anchortop" falls back to MiddleCenter.
			Assert.Equal(tk2dBaseSprite.Anchor.UpperLeft, theAnchors.GetSide("AnchorTopLeft"));
			Assert.Equal(tk2dBaseSprite.Anchor.MiddleRight, theAnchors.GetSide("AnchorCenterRight"));
			Assert.Equal(tk2dBaseSprite.Anchor.LowerCenter, theAnchors.GetSide("AnchorBottom"));
			Assert.Equal(tk2dBaseSprite.Anchor.MiddleCenter, theAnchors.GetSide("anchortop"));
			UIManager theUI = GameManager.GetFramework<UIManager>();
			// With no tk2dCamera object in the scene, anchor lookup and anchorless display both
			// return null.
			Assert.Null(theUI.GetAnchor("AnchorTop"));
			Assert.Null(theUI.ShowPanelWithoutAnchor("Title/PanelTitleMenu"));
			new GameObject("tk2dCamera").AddComponent<Camera>();
			Assert.Null(theUI.GetPanel("Nope"));
			Assert.Null(theUI.ShowPanel("Nope", "AnchorTop"));
			theUI.HidePanel("Nope");
			Assert.False(theUI.IsPanelOpen("Nope"));
			// After the failed calls for "Nope", tk2dCamera has exactly one child, so a missing
			// prefab adds no panel under it.
			Assert.Single(GameObject.Find("tk2dCamera").transform.Cast<Transform>());
		}

		[Fact]
		public void StageSettingListsAndBookColours()
		{
			// The stage table splits into IDs 5 to 7 for true and 1 to 4 for false, seven in all.
			Assert.Equal(new[] { "5", "6", "7" }, StageSetting.GetSettings(true).Select(x => x.ID).OrderBy(x => x));
			Assert.Equal(new[] { "1", "2", "3", "4" }, StageSetting.GetSettings(false).Select(x => x.ID).OrderBy(x => x));
			Assert.Equal(7, StageSetting.GetAllSetting().Count);
			// The book colour follows the letter after the prefix: B is magenta (1,0,1), C blue, D
			// green and A white. A bare "B_" with no prefix stays white.
			Assert.Equal(new Color(1, 0, 1), StageSetting.GetBookColor("TimeB_"));
			Assert.Equal(Color.blue, StageSetting.GetBookColor("ComicC_"));
			Assert.Equal(Color.green, StageSetting.GetBookColor("TimeD_"));
			Assert.Equal(Color.white, StageSetting.GetBookColor("ComicA_"));
			Assert.Equal(Color.white, StageSetting.GetBookColor("B_"));
		}

		[Fact]
		public void UserManagerKeepsNamesIdsAndItems()
		{
			UserManager theUser = GameManager.GetFramework<UserManager>();
			Assert.Equal("", theUser.GetName());
			theUser.SetName("Ann & Bo");
			// SetName stores the URL-escaped text under the PlayerPrefs key "Name", and GetName
			// unescapes it on read.
			Assert.Equal(WWW.EscapeURL("Ann & Bo"), PlayerPrefs.GetString("Name", string.Empty));
			Assert.NotEqual("Ann & Bo", PlayerPrefs.GetString("Name", string.Empty));
			Assert.Equal("Ann & Bo", theUser.GetName());
			Assert.Null(theUser.GetID("3"));
			theUser.SetID("3", "abc");
			Assert.Equal("abc", theUser.GetID("3"));
			// Only items whose count is above 0 are counted. 101 holds 2 and 104 holds 1, while
			// 102 holds 0, so the count is 2.
			Assert.Equal(0, theUser.GetCollectionCount());
			theUser.SetItemCount("101", 2);
			theUser.SetItemCount("102", 0);
			theUser.SetItemCount("104", 1);
			Assert.Equal(2, theUser.GetItemCount("101"));
			Assert.Equal(2, theUser.GetCollectionCount());
		}

		[Fact]
		public void WWWErrorJoinsIdAndMessage()
		{
			// ToString joins the error id and the message with an underscore.
			Assert.Equal("E0001_timeout", new WWWError(WWWError.WWW_ERROR, "timeout").ToString());
		}

		[Fact]
		public void BackButtonCallsNewestActiveListener()
		{
			// Escape calls only the most recently added listener whose source object is active.
			// Presses give "a" (newest), then "C" once A is inactive, then "B" once C is removed.
			// The fourth press adds nothing because B is destroyed.
			AndroidBackButtonManager theManager = AndroidBackButtonManager.Instance;
			GameObject theA = new GameObject("A"), theB = new GameObject("B"), theC = new GameObject("C");
			string theCalled = "";
			theManager.AddListener(theA, () => theCalled += "A");
			theManager.AddListener(theB, () => theCalled += "B");
			theManager.AddListener(theC, () => theCalled += "C");
			theManager.AddListener(theA, () => theCalled += "a");
			// Back presses Escape and then advances a frame so that the manager's per-frame check
			// sees the key.
			System.Action Back = () => { EngineHost.PressEscape(); EngineHost.Frame(); };
			Back();
			theA.SetActive(false);
			Back();
			theManager.RemoveListnerBySource(theC.transform);
			Back();
			Object.Destroy(theB);
			EngineHost.Frame();
			Back();
			Assert.Equal("aCB", theCalled);
		}

		[Fact]
		public void TitleGoesToTheNextSceneAfterItsFade()
		{
			Title();
			EntryPointHelper.SendEvent(EntryEvent.UI_GO_NEXT_SCENE, "StageSelectScene");
			// The switch happens only after the title's fade, so the test waits frames until the
			// new scene is loaded.
			RunUntil(() => Application.loadedLevelName == "StageSelectScene");
			Assert.Null(Find<TitleEntryPoint>());
		}
	}
}
