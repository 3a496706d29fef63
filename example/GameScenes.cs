// The host's part that Unity's asset and scene files play: blank placeholder art, the panel prefabs,
// and the Title and Game scenes with the fields that the scene files would set.
using System;
using System.Collections.Generic;
using Collection;
using Game;
using SyreVik.Framework;
using SyreVik.Transition;
using SyreVik.UI;
using SyreVik.UUI;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Builds every asset and scene in code; Program.Setup calls Register before any scene loads,
	/// and PlayStage then loads the registered Game scene.
	/// </summary>
	public static class GameScenes
	{
		public const string TITLE = "Title";
		public const string GAME = "Game";
		public const string STAGE_SELECT = "StageSelectScene";
		public const string UI_CAMERA = "tk2dCamera";

		/// <summary>
		/// The UI camera looks at a place of its own, far from the bookcase, so UI and world colliders
		/// never meet.
		/// </summary>
		public static readonly Vector3 UICameraPosition = new Vector3(1000, 0, -10);

		/// <summary>
		/// Sound effects and voice lines, each registered as an AudioClip under Sounds/ plus its
		/// name, with the name kept on the clip.
		/// </summary>
		static readonly string[] Sounds =
		{
			GameDefine.SOUND_BOOK_PUSH, GameDefine.SOUND_BOOK_GET, GameDefine.SOUND_BOOK_MOVE, GameDefine.SOUND_BOOK_GROUPSET,
			GameDefine.SOUND_BOOKSET_DONE, GameDefine.SOUND_BOOKCASE_OPEN, GameDefine.SOUND_GET_ITEM,
			GirlVoiceHelper.VOICE_START, GirlVoiceHelper.VOICE_HURRY_UP, GirlVoiceHelper.VOICE_FAIL, GirlVoiceHelper.VOICE_FINISH,
		};
		/// <summary>
		/// Music tracks, registered under BGM/ and given a length of 60, which the sound clips do
		/// not get.
		/// </summary>
		static readonly string[] Music = { GameDefine.BGM_MAIN, GameDefine.BGM_GAME, GameDefine.BGM_GAME2 };

		public static void Register()
		{
			foreach (string theName in Sounds)
				EngineHost.RegisterAsset("Sounds/" + theName, new AudioClip { name = theName });
			foreach (string theName in Music)
				EngineHost.RegisterAsset("BGM/" + theName, new AudioClip { name = theName, length = 60 });

			// Panels that need no children are bare objects carrying only their panel component;
			// the others come from the Build methods below, each registered under the path its
			// panel class declares.
			EngineHost.RegisterAsset("Title/PanelTitleMenu", EngineHost.BuildAsset(() => Panel<UIBasePanel>("PanelTitleMenu")));
			EngineHost.RegisterAsset(PanelPauseMenu.NAME, EngineHost.BuildAsset(() => Panel<PanelPauseMenu>("PanelPauseMenu")));
			EngineHost.RegisterAsset(PanelLoading.NAME, EngineHost.BuildAsset(() => Panel<PanelLoading>("PanelLoading")));
			EngineHost.RegisterAsset(ResultPanel.NAME, EngineHost.BuildAsset(BuildResultPanel));
			EngineHost.RegisterAsset(TutorialPanel.Name, EngineHost.BuildAsset(BuildTutorialPanel));
			EngineHost.RegisterAsset(RankingPanel.NAME, EngineHost.BuildAsset(BuildRankingPanel));
			EngineHost.RegisterAsset(CollectionItemListPanel.NAME, EngineHost.BuildAsset(BuildCollectionListPanel));
			EngineHost.RegisterAsset(CollectionItemInfoPanel.NAME, EngineHost.BuildAsset(BuildCollectionInfoPanel));
			EngineHost.RegisterAsset(MessageBox.Name, EngineHost.BuildAsset(BuildMessageBox));

			// Each scene is registered with the method that creates its objects.
			EngineHost.RegisterScene(TITLE, BuildTitle);
			EngineHost.RegisterScene(GAME, BuildGame);
			EngineHost.RegisterScene(STAGE_SELECT, () => Console.WriteLine("Scene loaded: " + STAGE_SELECT));
		}

		/// <summary>
		/// Chooses the stage as the stage-select scene would, then loads the Game scene. False for an
		/// unknown stage ID.
		/// </summary>
		public static bool PlayStage(string inStageID)
		{
			// List.Find gives null when no setting has the ID, which is the false case.
			StageSetting theStage = StageSetting.GetAllSetting().Find(x => x.ID == inStageID);
			if (theStage == null)
				return false;
			// The chosen stage is stored on the GameSceneManager, which lives on the persistent
			// GameManager object, before the Game scene loads.
			GameManager.GetFramework<GameSceneManager>().NowStageSetting = theStage;
			Application.LoadLevel(GAME);
			return true;
		}

		// ---- building blocks ----

		static GameObject Make(string inName, Transform inParent, Vector3 inLocalPosition, bool isActive = true)
		{
			GameObject theObject = new GameObject(inName);
			// A null parent leaves the object at the root; with worldPositionStays false, the
			// local position set next is measured from the parent.
			if (inParent != null)
				theObject.transform.SetParent(inParent, false);
			theObject.transform.localPosition = inLocalPosition;
			// Activation is set here, before Add<T> attaches its component, so an object made with
			// isActive false, and anything later parented under it, starts hidden in the
			// hierarchy.
			theObject.SetActive(isActive);
			return theObject;
		}

		static T Add<T>(string inName, Transform inParent, Vector3 inLocalPosition, bool isActive = true) where T : Component
		{
			return Make(inName, inParent, inLocalPosition, isActive).AddComponent<T>();
		}

		/// <summary>A box of the given size centred on its object, as a mesh with its renderer.</summary>
		static MeshRenderer Box(string inName, Transform inParent, Vector3 inLocalPosition, Vector3 inSize)
		{
			GameObject theObject = Make(inName, inParent, inLocalPosition);
			// The mesh holds only a name and bounds of inSize centred on zero, so a box 1 wide
			// reaches from -0.5 to 0.5 around its local position.
			theObject.AddComponent<MeshFilter>().mesh = new Mesh { name = inName, bounds = new Bounds(Vector3.zero, inSize) };
			MeshRenderer theRenderer = theObject.AddComponent<MeshRenderer>();
			theRenderer.sharedMaterial = new Material { name = inName };
			return theRenderer;
		}

		static tk2dSprite Sprite(string inName, Transform inParent, Vector3 inLocalPosition, string inSpriteName, bool isActive = true)
		{
			tk2dSprite theSprite = Add<tk2dSprite>(inName, inParent, inLocalPosition, isActive);
			theSprite.SetSprite(inSpriteName);
			return theSprite;
		}

		static tk2dSlicedSprite Sliced(string inName, Transform inParent, Vector2 inDimensions)
		{
			tk2dSlicedSprite theSprite = Add<tk2dSlicedSprite>(inName, inParent, Vector3.zero);
			// The book uses 10 by 250 side lights, 100 by 10 top and bottom strips and a 100 by 20
			// range sprite.
			theSprite.dimensions = inDimensions;
			return theSprite;
		}

		static BoxCollider2D Area(string inName, Transform inParent, Vector3 inPosition, Vector2 inSize)
		{
			// The book area, 20 by 5 at y -2.5, spans y -5 to 0.
			BoxCollider2D theCollider = Add<BoxCollider2D>(inName, inParent, inPosition);
			theCollider.size = inSize;
			return theCollider;
		}

		static Camera MakeCamera(string inName, Vector3 inPosition, string inTag)
		{
			Camera theCamera = Add<Camera>(inName, null, inPosition);
			// With size 5, an orthographic view spans 5 units above and below the camera, matching
			// the book area (y -5 to 0) and the scroll area (0 to 5) under the main camera at y 0.
			theCamera.orthographicSize = 5;
			// The tag decides which camera Camera.main returns; Commands.Show uses it to turn book
			// positions into screen x.
			theCamera.gameObject.tag = inTag;
			return theCamera;
		}

		static T Panel<T>(string inName) where T : UIBasePanel
		{
			return new GameObject(inName).AddComponent<T>();
		}

		static Texture2D Picture(string inName)
		{
			// Opaque, but for a transparent corner, as a cut-out picture has.
			Texture2D theTexture = new Texture2D(64, 64) { name = inName };
			// Clears the 16 by 16 block at pixels 0 to 15 on both axes of the 64 by 64 texture;
			// Apply then commits the SetPixel changes.
			for (int x = 0; x < 16; x++)
				for (int y = 0; y < 16; y++)
					theTexture.SetPixel(x, y, Color.clear);
			theTexture.Apply();
			return theTexture;
		}

		// ---- panels ----

		static ResultPanel BuildResultPanel()
		{
			// The four labels stack at y 3, 2, 1 and 0; the evaluation sprite sits to their right
			// at x 3, inside an object that starts hidden.
			ResultPanel thePanel = Panel<ResultPanel>("ResultPanel");
			Transform theRoot = thePanel.transform;
			thePanel.ResultLabel = Add<Dynamic3DText>("ResultLabel", theRoot, new Vector3(0, 3, 0));
			thePanel.ThisTimeLabel = Add<Dynamic3DText>("ThisTimeLabel", theRoot, new Vector3(0, 2, 0));
			thePanel.BestTimeLabel = Add<Dynamic3DText>("BestTimeLabel", theRoot, new Vector3(0, 1, 0));
			thePanel.HandCountLabel = Add<Dynamic3DText>("HandCountLabel", theRoot, new Vector3(0, 0, 0));
			thePanel.EvaluateObject = Make("Evaluate", theRoot, new Vector3(3, 1, 0), false);
			thePanel.EvaluateSprite = Sprite("EvaluateSprite", thePanel.EvaluateObject.transform, Vector3.zero, string.Empty);
			return thePanel;
		}

		static TutorialPanel BuildTutorialPanel()
		{
			TutorialPanel thePanel = Panel<TutorialPanel>("TutorialPanel");
			// Two pictures and two text keys, given in the same order.
			thePanel.SpriteList = new List<Texture> { Picture("tutorial_1"), Picture("tutorial_2") };
			thePanel.TutorialTextList = new List<string> { "TUTORIAL_1", "TUTORIAL_2" };
			thePanel.Sprite = Add<tk2dSpriteFromTexture>("Page", thePanel.transform, Vector3.zero);
			thePanel.Sprite.gameObject.AddComponent<tk2dSprite>();
			thePanel.TutorialText = Add<Dynamic3DText>("TutorialText", thePanel.transform, new Vector3(0, -3, 0));
			return thePanel;
		}

		static RankingPanel BuildRankingPanel()
		{
			RankingPanel thePanel = Panel<RankingPanel>("RankingPanel");
			// Five rank labels one unit apart, from y 2 for rank 1 down to y -2 for rank 5.
			for (int i = 0; i < 5; i++)
				thePanel.RankLabels.Add(Add<Dynamic3DText>("Rank" + (i + 1), thePanel.transform, new Vector3(0, 2 - i, 0)));
			return thePanel;
		}

		/// <summary>One picture an item, named by its ID, in a row.</summary>
		static CollectionItemListPanel BuildCollectionListPanel()
		{
			CollectionItemListPanel thePanel = Panel<CollectionItemListPanel>("CollectionItemListPanel");
			List<ItemSetting> theItems = ItemSetting.GetAllSetting();
			for (int i = 0; i < theItems.Count; i++)
			{
				// Pictures are 1.5 wide, 2 apart and centred on x 0: with three items, i = 0, 1
				// and 2 give (i - 1) * 2 = -2, 0 and 2; with four, x is -3, -1, 1 and 3.
				MeshRenderer thePicture = Box(theItems[i].ID, thePanel.transform, new Vector3((i - (theItems.Count - 1) / 2f) * 2, 0, 0), new Vector3(1.5f, 1.5f, 0.1f));
				thePicture.material.mainTexture = Picture(theItems[i].SpriteName);
				thePicture.gameObject.AddComponent<tk2dSprite>().SetSprite(theItems[i].SpriteName);
				// Each picture's MeshCollider goes into the panel's list in item order;
				// Commands.Show leaves out sprites that carry such a collider.
				thePanel.MeshColliderList.Add(thePicture.gameObject.AddComponent<MeshCollider>());
			}
			return thePanel;
		}

		static CollectionItemInfoPanel BuildCollectionInfoPanel()
		{
			CollectionItemInfoPanel thePanel = Panel<CollectionItemInfoPanel>("CollectionItemInfoPanel");
			Transform theRoot = thePanel.transform;
			// Sprite and labels sit at z -1, in front of the panel root, with the name on top at y
			// 3.
			thePanel.InfoSprite = Sprite("InfoSprite", theRoot, new Vector3(0, 1, -1), string.Empty);
			thePanel.NameLabel = Add<Dynamic3DText>("NameLabel", theRoot, new Vector3(0, 3, -1));
			thePanel.InfoLabel = Add<Dynamic3DText>("InfoLabel", theRoot, new Vector3(0, -1, -1));
			thePanel.CountLabel = Add<Dynamic3DText>("CountLabel", theRoot, new Vector3(0, -2, -1));
			return thePanel;
		}

		static MessageBox BuildMessageBox()
		{
			MessageBox theBox = new GameObject("MessageBox").AddComponent<MessageBox>();
			Transform theRoot = theBox.transform;
			// Laid out down the middle in UI units: title at y 100, message at 0, input at -50 and
			// the three buttons at -100, with Confirm at x -80 and Cancel at x 80.
			theBox.Title = Add<Text>("Title", theRoot, new Vector3(0, 100, 0));
			theBox.Message = Add<Text>("Message", theRoot, Vector3.zero);
			theBox.Input = Add<InputField>("Input", theRoot, new Vector3(0, -50, 0));
			// The buttons are plain named objects; Commands' click command finds them by name and
			// sends them a method name.
			theBox.MessageOKButton = Make("OKButton", theRoot, new Vector3(0, -100, 0));
			theBox.ConfirmButton = Make("ConfirmButton", theRoot, new Vector3(-80, -100, 0));
			theBox.CancelButton = Make("CancelButton", theRoot, new Vector3(80, -100, 0));
			return theBox;
		}

		// ---- scenes ----

		static void MakeCameras(out Camera outMain, out Camera outUI)
		{
			// Both scenes use this camera pair plus a Canvas object carrying CanvasControl.
			outMain = MakeCamera("MainCamera", new Vector3(0, 0, -10), "MainCamera");
			// The UI camera is left Untagged, so Camera.main keeps returning the main camera.
			outUI = MakeCamera(UI_CAMERA, UICameraPosition, "Untagged");
			new GameObject("Canvas").AddComponent<CanvasControl>();
		}

		static BaseTransition MakeFade(Camera inUICamera)
		{
			BaseTransition theFade = Add<BaseTransition>("FadeTransition", null, Vector3.zero);
			// The cover is a child of the UI camera, 1 unit in front of it, and starts as
			// Color.clear, so its alpha is 0 and Commands.Show skips it.
			theFade.Cover = Sprite("FadeCover", inUICamera.transform, new Vector3(0, 0, 1), "fade");
			theFade.Cover.color = Color.clear;
			return theFade;
		}

		static void BuildTitle()
		{
			Camera theMain, theUI;
			MakeCameras(out theMain, out theUI);
			// The Title scene is only the cameras, the canvas and an entry point with a fade.
			TitleEntryPoint theEntry = Add<TitleEntryPoint>("TitleEntryPoint", null, Vector3.zero);
			theEntry.FadeTransition = MakeFade(theUI);
		}

		/// <summary>
		/// Books are 1 wide and 2.5 high; the row starts at the prefab book's lower left corner,
		/// (-6.5, -3.25). The book area is below world y 0 and the scroll area above it.
		/// </summary>
		static void BuildGame()
		{
			Camera theMain, theUI;
			MakeCameras(out theMain, out theUI);
			theMain.gameObject.AddComponent<CameraShake>();
			Transform theUIRoot = theUI.transform;

			GameEntryPoint theEntry = Add<GameEntryPoint>("GameEntryPoint", null, Vector3.zero);
			theEntry.FadeTransition = MakeFade(theUI);

			// The operator area: hand, book and scroll areas in the world, edge buttons on the UI camera.
			OperatorAreaControl theOperator = Add<OperatorAreaControl>("OperatorArea", null, Vector3.zero);
			theOperator.TargetCamera = theMain;
			theOperator.UICamera = theUI;
			theOperator.HandControl = Add<HandControl>("Hand", null, new Vector3(0, 0, -1));
			// Both world areas are 20 wide and 5 high and meet at y 0: the book area spans y -5 to
			// 0, the scroll area 0 to 5.
			theOperator.m_BookControlCollider2D = Area("BookArea", theOperator.transform, new Vector3(0, -2.5f, 0), new Vector2(20, 5));
			theOperator.m_ScrollCollider2D = Area("ScrollArea", theOperator.transform, new Vector3(0, 2.5f, 0), new Vector2(20, 5));
			// The edge buttons hang on the UI camera at local z 10; with the camera at world z -10
			// they sit at z 0, at x -8.4 and 8.4 from its centre, each 1 by 6.
			theOperator.m_MoveLeftCollider2D = Area("MoveLeftButton", theUIRoot, new Vector3(-8.4f, 0, 10), new Vector2(1, 6));
			theOperator.m_MoveRightCollider2D = Area("MoveRightButton", theUIRoot, new Vector3(8.4f, 0, 10), new Vector2(1, 6));

			// The bookcase.
			BookcaseControl theBookcase = Add<BookcaseControl>("Bookcase", null, Vector3.zero);
			theBookcase.OperatorAreaControl = theOperator;
			theBookcase.BookPrefab = BuildBook(theBookcase.transform);
			// Sides are 1 by 7 boxes centred at x -7 and 7, y -2, so they span y -5.5 to 1.5; the
			// backgrounds sit at x -3 and 3, one unit further back at z 1.
			theBookcase.m_LeftSideObject = Box("LeftSide", null, new Vector3(-7, -2, 0), new Vector3(1, 7, 1));
			theBookcase.m_RightSideObject = Box("RightSide", null, new Vector3(7, -2, 0), new Vector3(1, 7, 1));
			theBookcase.m_LeftBackgroundObject = Box("LeftBackground", null, new Vector3(-3, -2, 1), new Vector3(1, 7, 0.1f));
			theBookcase.m_RightBackgroundObject = Box("RightBackground", null, new Vector3(3, -2, 1), new Vector3(1, 7, 0.1f));
			// The result group sits at z 0.5, between the books at z 0 and the backgrounds at z 1.
			theBookcase.m_ResultGameObject = Make("Result", null, new Vector3(0, -2, 0.5f));
			Transform theResult = theBookcase.m_ResultGameObject.transform;
			theBookcase.m_ResultBackgroundSprite = Box("ResultBackground", theResult, Vector3.zero, new Vector3(4, 4, 0.1f));
			// The secret animator starts hidden; both result sprites are its children, so they
			// hide and show with it.
			theBookcase.SecretObject = Add<Animator>("SecretObject", theResult, Vector3.zero, false);
			theBookcase.SecretObject.gameObject.AddComponent<PixelateSoundListener>();
			theBookcase.m_ResultSprite = Sprite("ResultSprite", theBookcase.SecretObject.transform, Vector3.zero, string.Empty);
			theBookcase.m_PixlateResultSprite = Sprite("PixelateResultSprite", theBookcase.SecretObject.transform, Vector3.zero, string.Empty);
			for (int i = 0; i < 2; i++)
				theBookcase.OpenBookcaseParticles.Add(Add<ParticleSystem>("OpenParticle" + i, theResult, Vector3.zero));

			// The HUD on the UI camera.
			GameHUD theHUD = Add<GameHUD>("GameHUD", theUIRoot, new Vector3(0, 0, 10));
			Transform theHUDRoot = theHUD.transform;
			theEntry.GameHUD = theHUD;
			theHUD.OperatorAreaControl = theOperator;
			theHUD.BookcaseControl = theBookcase;
			// The top row is at y 4.5: best time at x -6, time at 0, book count at 6 and the pause
			// button at 8; the navigator sits just below at 3.8.
			theHUD.m_TimeLabel = Add<tk2dTextMesh>("TimeLabel", theHUDRoot, new Vector3(0, 4.5f, 0));
			theHUD.m_BestTimeLabel = Add<tk2dTextMesh>("BestTimeLabel", theHUDRoot, new Vector3(-6, 4.5f, 0));
			theHUD.m_BookCountLabel = Add<Dynamic3DText>("BookCountLabel", theHUDRoot, new Vector3(6, 4.5f, 0));
			theHUD.Navigator = Make("Navigator", theHUDRoot, new Vector3(0, 3.8f, 0));
			theHUD.NavigatorMask = Box("NavigatorMask", theHUD.Navigator.transform, Vector3.zero, new Vector3(6, 0.4f, 0.1f)).gameObject;
			theHUD.FinishParticle = Add<ParticleSystem>("FinishParticle", theHUDRoot, Vector3.zero);
			// The start, time-out and finish pieces start hidden; the time-out and finish sprites
			// sit inside their hidden animator objects.
			theHUD.StartAnimationSprite = Sprite("StartAnimationSprite", theHUDRoot, Vector3.zero, string.Empty, false);
			theHUD.TimeOutObject = Add<Animator>("TimeOut", theHUDRoot, Vector3.zero, false);
			theHUD.TimeOutSprite = Sprite("TimeOutSprite", theHUD.TimeOutObject.transform, Vector3.zero, string.Empty);
			theHUD.FinishAnimator = Add<Animator>("Finish", theHUDRoot, Vector3.zero, false);
			theHUD.FinishSprite = Sprite("FinishSprite", theHUD.FinishAnimator.transform, Vector3.zero, string.Empty);
			theHUD.FinishHand = Add<Animator>("FinishHand", theHUDRoot, Vector3.zero, false);
			theHUD.PuaseButton = Add<tk2dUIItem>("PauseButton", theHUDRoot, new Vector3(8, 4.5f, 0));
			// The pause button takes a 3D BoxCollider, 1 by 1 and 0.2 deep, while the operator
			// areas use 2D colliders.
			BoxCollider thePauseCollider = theHUD.PuaseButton.gameObject.AddComponent<BoxCollider>();
			thePauseCollider.size = new Vector3(1, 1, 0.2f);
		}

		/// <summary>The book that the bookcase clones: its mesh, side lights, effects and hand.</summary>
		static BookControl BuildBook(Transform inParent)
		{
			// Centre (-6, -2), minus half of the 1 by 2.5 mesh, gives the corner (-6.5, -3.25).
			BookControl theBook = Add<BookControl>("Book", inParent, new Vector3(-6, -2, 0));
			Transform theRoot = theBook.transform;
			// The mesh is 0.5 deep, so its front face is at z -0.25, and the number, gas and hand
			// pieces at z -0.3 and -0.4 sit in front of it.
			theBook.MeshRenderer = Box("Mesh", theRoot, Vector3.zero, new Vector3(1, 2.5f, 0.5f));
			// The number label is not stored on the book; Commands.Show skips text meshes under a
			// BookControl and prints GetBookNumber instead.
			Add<tk2dTextMesh>("Number", theRoot, new Vector3(0, 0.8f, -0.3f));
			theBook.BookParticle = Add<ParticleSystem>("BookParticle", theRoot, Vector3.zero);
			theBook.LeftSideLight = Sliced("LeftSideLight", theRoot, new Vector2(10, 250));
			theBook.LeftSideLight.gameObject.AddComponent<Animator>();
			theBook.RighSideLight = Sliced("RightSideLight", theRoot, new Vector2(10, 250));
			theBook.TopSideLight = Sliced("TopSideLight", theRoot, new Vector2(100, 10));
			theBook.BottomSideLight = Sliced("BottomSideLight", theRoot, new Vector2(100, 10));
			theBook.RangeSprite = Sliced("RangeSprite", theRoot, new Vector2(100, 20));
			// The push gas sits at y -1.25, the bottom edge of the 2.5-high book; the get gases
			// sit at x 0.5 and -0.5, its side edges.
			theBook.PushBookGasAnimator = Add<Animator>("PushGas", theRoot, new Vector3(0, -1.25f, -0.3f), false);
			theBook.RightGetBookGasAnimator = Add<Animator>("RightGetGas", theRoot, new Vector3(0.5f, 0, -0.3f), false);
			theBook.RightGetBookGasAnimator.gameObject.AddComponent<AnimatorDeadControl>();
			theBook.LeftGetBookGasAnimator = Add<Animator>("LeftGetGas", theRoot, new Vector3(-0.5f, 0, -0.3f), false);
			theBook.LeftGetBookGasAnimator.gameObject.AddComponent<AnimatorDeadControl>();
			theBook.HandSprite = Sprite("HandSprite", theRoot, new Vector3(0.3f, -0.5f, -0.4f), "hand1", false);
			theBook.ReverHandPosition = Make("ReverseHandPosition", theRoot, new Vector3(0, 0.5f, -0.4f)).transform;
			return theBook;
		}
	}
}
