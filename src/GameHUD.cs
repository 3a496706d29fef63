/*
 * Runs the in-game HUD for one stage round and its finish sequence. Update adds frame time to
 * m_NowTime while IsFinish is false, and DisplayTimeLabel shows that time counting up, or counting
 * down when the stage has a time limit, failing the round once the limit passes. Finish starts
 * ProcesFinish, which locks input, saves a successful time, plays the timeout or success
 * animation, may open the bookcase to reveal a dropped item, then hands this HUD to ResultPanel.
 * Restart leads, after an optional tutorial, into ProcessRestart's 3-2-1 countdown, which clears
 * the flags and re-enables input.
 */
using System.Collections;
using Assets.Scripts.User;
using Game;
using SyreVik.Framework;
using SyreVik.Localization;
using SyreVik.UI;
using UnityEngine;


public class GameHUD : MonoBehaviour
{
	public tk2dTextMesh m_TimeLabel;
	public tk2dTextMesh m_BestTimeLabel;
	public Dynamic3DText	m_BookCountLabel;
	public GameObject		Navigator;
	public GameObject		NavigatorMask;

	public OperatorAreaControl	OperatorAreaControl;
	public BookcaseControl		BookcaseControl;

	public float FinishHandSpeed = 20f;
	public float BookOpenSpeed = 2f;
	public ParticleSystem FinishParticle;

	public tk2dSprite StartAnimationSprite;
	public tk2dSprite TimeOutSprite;
	public Animator TimeOutObject;
	public tk2dSprite FinishSprite;
	public Animator FinishAnimator;
	public tk2dUIItem PuaseButton;

	public Animator FinishHand;

	/// <summary>
	/// Current stage, read in Awake. A Time of 0 means a count-up stage; a positive Time is a limit
	/// in seconds that DisplayTimeLabel counts down from.
	/// </summary>
	[HideInInspector]
	public StageSetting m_Setting = null;
	[HideInInspector]
	public float m_NowTime = 0;
	/// <summary>
	/// Starts true so Update counts no time until ProcessRestart's countdown ends; ProcesFinish
	/// sets it again to stop the clock.
	/// </summary>
	[HideInInspector]
	public bool IsFinish = true;
	[HideInInspector]
	public float m_BestTime = 0;
	/// <summary>
	/// Set by DisplayTimeLabel when the limit runs out, and read by ProcesFinish and ResultPanel to
	/// choose the fail path; cleared when a new round starts.
	/// </summary>
	[HideInInspector]
	public bool IsFail = false;
	private CameraShake m_CameraShake;

	/// <summary>
	/// Reset to 0 for each round here; stored with a successful time and shown by ResultPanel.
	/// </summary>
	public int HandCount = 0;

	/// <summary>
	/// Makes the hurry-up voice play only once per round; Restart clears it.
	/// </summary>
	private bool IsSendCounDownWarning = false;

	/// <summary>
	/// Navigator track captured once in Start: the mask's renderer bounds with the center moved to
	/// the mask's position. ProcessNavigator places the mask inside this track, so later scaling of
	/// the mask does not change the track.
	/// </summary>
	Bounds m_NavigatorBounds;

	/// <summary>
	/// Looks up CameraShake on the operator camera on first use and caches it.
	/// </summary>
	private CameraShake CameraShake
	{
		get{
			if (m_CameraShake == null) {
				m_CameraShake = OperatorAreaControl.TargetCamera.GetComponent<CameraShake>();
			}
			return m_CameraShake;
		}
	}

	void Awake()
	{
		m_Setting = GameManager.GetFramework<GameSceneManager> ().NowStageSetting;

		int theHandCount = 0;
		// Only the best time is used here; the stored hand count is discarded.
		m_BestTime = GameManager.GetFramework<UserManager> ().GetTime (m_Setting.ID, out theHandCount);

		// Countdown stages show the clock in red.
		if(m_Setting.Time > 0){
			m_TimeLabel.color = Color.red;
		}

		m_BestTimeLabel.text = GetTimeString (m_BestTime);

		// Falls back to a scene search only when the operator area was not assigned; the bookcase
		// reference is then replaced too.
		if (OperatorAreaControl == null) {
			OperatorAreaControl = FindObjectOfType<OperatorAreaControl>();
			BookcaseControl = FindObjectOfType<BookcaseControl>();
		}
	}

	void Start()
	{
		FinishParticle.Stop ();
		// Taken in Start, before the first Update runs ProcessNavigator and rescales the mask, so
		// the bounds reflect the unscaled mask.
		m_NavigatorBounds = NavigatorMask.GetComponent <MeshRenderer>().bounds;
		m_NavigatorBounds.center = NavigatorMask.transform.position;
	}
	void Update()
	{
		// Runs before the finish check so the navigator keeps tracking the camera during the
		// finish and reveal animations, which move the camera.
		ProcessNavigator ();
		if (IsFinish == true)return;

		m_NowTime += Time.deltaTime;

		DisplayTimeLabel ();
	}

	void DisplayTimeLabel()
	{
		if (m_Setting.Time == 0) {
			m_TimeLabel.text = GetTimeString(m_NowTime);
		} else {
			//計時模式
			float theNowTime = m_Setting.Time - m_NowTime;
			// Warns when 20% of the limit remains: with a Time of 60, the voice fires once the
			// remaining time is 12 seconds or less.
			if (IsSendCounDownWarning == false && theNowTime <= m_Setting.Time * 0.2f) {
				IsSendCounDownWarning = true;
				GirlVoiceHelper.HurryUp();
			} 
			// IsFail is set before Finish so ProcesFinish takes the timeout path. ProcesFinish
			// sets IsFinish before its first yield, so Update stops calling this on the next
			// frame. The label is clamped to 00:00.00.
			if (theNowTime < 0) {
				IsFail = true;
				Finish ();
				theNowTime = 0;
			}

			m_TimeLabel.text = GetTimeString(theNowTime);
		}
	}

	public static string GetTimeString(float inTime)
	{
		// Formats seconds as mm:ss.hh by truncation: 75.456 gives 1 minute, 15 seconds and 7545.6
		// % 100 = 45 hundredths, so 01:15.45.
		return string.Format("{0:00}:{1:00}.{2:00}",(int)inTime/60,(int)inTime%60,(int)((inTime*100)%100));
	}

	public void Finish()
	{
		// Cancels a running countdown or an earlier finish sequence so only one finish runs.
		StopAllCoroutines ();
		StartCoroutine (ProcesFinish ());
	}

	IEnumerator ProcesFinish()
	{
		IsFinish = true;

		PuaseButton.enabled = false;

		OperatorAreaControl.HandControl.BookcaseControl.OnPushBook ();

		OperatorAreaControl.CanOperator = false;

		// Only successful rounds are saved; the best time is then read back so the label shows
		// what storage now holds.
		if (IsFail == false) {
			GameManager.GetFramework<UserManager> ().SetTime (m_Setting.ID,m_NowTime, HandCount);
		}

		int theHandCount = 0;
		m_BestTime = GameManager.GetFramework<UserManager> ().GetTime (m_Setting.ID, out theHandCount);
		m_BestTimeLabel.text = GetTimeString(m_BestTime);

		//處理結算畫面

		if (IsFail == true) {

			TimeOutObject.gameObject.SetActive(true);

			GirlVoiceHelper.GameFail();

			// Picks the timeout sprite by the current language; the _jp sprite is used for every
			// language other than Traditional Chinese and English.
			if(WelviraLocalization.instance.currentLanguage == SystemLanguage.ChineseTraditional.ToString())
			{
				TimeOutSprite.SetSprite("timeout_tw");
			}
			else if(WelviraLocalization.instance.currentLanguage == SystemLanguage.English.ToString())
			{
				TimeOutSprite.SetSprite("timeout_us");
			}
			else
			{
				TimeOutSprite.SetSprite("timeout_jp");
			}
			 
			// Waits until the animator's current state on layer 0 is 95% done, then holds it for
			// 0.65 seconds before hiding it.
			while (TimeOutObject.GetCurrentAnimatorStateInfo (0).normalizedTime < 0.95f) {
				yield return new WaitForEndOfFrame ();
			}

			yield return new WaitForSeconds (0.65f);

			TimeOutObject.gameObject.SetActive(false);

		} else {

			FinishParticle.Play();

			FinishHand.gameObject.SetActive(true);

			yield return new WaitForSeconds(0.1f);

			// Uses the same 95% wait as the timeout path, first for the hand animation and then
			// for the finish banner.
			while (FinishHand.GetCurrentAnimatorStateInfo (0).normalizedTime < 0.95f) {
				yield return new WaitForEndOfFrame ();
			}

			FinishHand.gameObject.SetActive(false);

			FinishAnimator.gameObject.SetActive(true);

			GirlVoiceHelper.GameFinish();

			if(WelviraLocalization.instance.currentLanguage == SystemLanguage.ChineseTraditional.ToString())
			{
				FinishSprite.SetSprite("goodjob_tw");
			}
			else if(WelviraLocalization.instance.currentLanguage == SystemLanguage.English.ToString())
			{
				FinishSprite.SetSprite("goodjob_us");
			}
			else
			{
				FinishSprite.SetSprite("goodjob_jp");
			}
			
			while (FinishAnimator.GetCurrentAnimatorStateInfo (0).normalizedTime < 0.95f) {
				yield return new WaitForEndOfFrame ();
			}

			yield return new WaitForSeconds (0.65f);

			FinishAnimator.gameObject.SetActive(false);

			FinishParticle.Stop();

			// The drop depends on the round time; a null result skips the bookcase reveal.
			Collection.ItemSetting theItem = m_Setting.GetRandomDropItem(m_NowTime);

			if(theItem != null){
				// Yielding the nested coroutine holds back the result panel until the reveal
				// finishes.
				yield return StartCoroutine(ProcesOpenBookcase(theItem));
			}
		}

		// Pause is re-enabled only after every finish animation; ResultPanel then reads this HUD's
		// fields.
		PuaseButton.enabled = true;

		//顯示結算畫面
		ResultPanel theResultPanel = GameManager.GetFramework<UIManager>().ShowPanel(ResultPanel.NAME, "AnchorCenter") as ResultPanel;
		theResultPanel.ShowResult(this);
	}

	IEnumerator ProcesOpenBookcase(Collection.ItemSetting theItem)
	{
		// The item count goes up by one before the reveal plays.
		GameManager.GetFramework <UserManager> ().SetItemCount(theItem.ID, GameManager.GetFramework<UserManager>().GetItemCount(theItem.ID) + 1);

		GameManager.GetFramework <AudioPlayer> ().PlayAudio (SoundPriority.Medium, GameDefine.SOUND_BOOKCASE_OPEN);

		BookcaseControl theBookcaseControl = OperatorAreaControl.HandControl.BookcaseControl;

		theBookcaseControl.SecretObject.gameObject.SetActive(true);
		// The collectible's animator is frozen at speed 0 until the bookcase has opened.
		theBookcaseControl.SecretObject.speed = 0;

		theBookcaseControl.m_ResultSprite.SetSprite (theItem.SpriteName);
		theBookcaseControl.m_PixlateResultSprite.SetSprite (theItem.SpriteName);

		Transform theCameraTransform = OperatorAreaControl.TargetCamera.transform;
		Vector3 theCameraPosition = theCameraTransform.position;
		// Only x changes, so the camera slides sideways to the result. A Lerp with t = deltaTime ×
		// 10 closes a share of the gap each frame, and the loop stops once the squared distance is
		// 0.1 or less, about 0.32 units. OperatorAreaControl's smoothing target is kept on the
		// same point.
		theCameraPosition.x = theBookcaseControl.m_ResultGameObject.transform.position.x;

		while ((theCameraTransform.position - theCameraPosition).sqrMagnitude > 0.1f) {
			theCameraTransform.position = Vector3.Lerp(theCameraTransform.position,theCameraPosition,Time.deltaTime * 10f);
			OperatorAreaControl.m_CameraSmoothTarget = theCameraTransform.position;
			yield return new WaitForEndOfFrame();
		}
		
		// A stronger 0.03 shake runs for half a second, then a 0.02 shake lasts until the doors
		// finish opening.
		CameraShake.StartShake(0.03f);
	
		yield return new WaitForSeconds (0.5f);

		CameraShake.StopShake ();
		CameraShake.StartShake (0.02f);

		// Books are split by traversal order across all sets: the first half of the stage's book
		// count goes under the left group and the rest under the right. With 10 books, the first 5
		// move left. Each book's range sprite is hidden first.
		int theHalfBookCount = m_Setting.GetBookCount() / 2;
		GameObject theLeftBookSetObject = new GameObject();
		GameObject theRightBookSetObject = new GameObject();

		for (int setIndex = 0; setIndex < theBookcaseControl.BookSetList.Count; setIndex++) {
			for(int bookIndex = 0 ; bookIndex < theBookcaseControl.BookSetList[setIndex].BookList.Count ; bookIndex++)
			{
				BookControl theBook = theBookcaseControl.BookSetList[setIndex].BookList[bookIndex];
				theBook.RangeSprite.gameObject.SetActive(false);
				if(theLeftBookSetObject.transform.childCount < theHalfBookCount)
				{
					theBook.transform.parent = theLeftBookSetObject.transform;
				}
				else
				{
					theBook.transform.parent = theRightBookSetObject.transform;
				}
			}
		}

		// Each side moves outward by 55% of the result background's size: a background 4 units
		// wide moves each side 2.2 units.
		Bounds theResultBounds = theBookcaseControl.m_ResultBackgroundSprite.renderer.bounds;
		theResultBounds.size *= 0.55f;

		Vector3 theLeftSprtiePoint =
			theBookcaseControl.m_LeftSideObject.transform.position - new Vector3(theResultBounds.size.x,0,0);

		Vector3 theLeftBackgoundPoint =
			theBookcaseControl.m_LeftBackgroundObject.transform.position - new Vector3(theResultBounds.size.x,0,0);

		Vector3 theLeftBookPosition = theLeftBookSetObject.transform.position - new Vector3(theResultBounds.size.x,0,0);

		Vector3 theRightSprtiePoint = 
			theBookcaseControl.m_RightSideObject.transform.position + new Vector3(theResultBounds.size.x,0,0);

		Vector3 theRightBackgoundPoint =
			 theBookcaseControl.m_RightBackgroundObject.transform.position + new Vector3(theResultBounds.size.x,0,0);

		Vector3 theRightBookPosition = theRightBookSetObject.transform.position + new Vector3(theResultBounds.size.x,0,0);

		foreach(ParticleSystem theParticleSystem in theBookcaseControl.OpenBookcaseParticles)
		{
			theParticleSystem.Play ();
		}

		// Only the left side is tested; the other five objects travel the same distance at the
		// same rate, so they arrive together.
		while ((theBookcaseControl.m_LeftSideObject.transform.position - theLeftSprtiePoint).sqrMagnitude > 0.1f) {
			theBookcaseControl.m_LeftSideObject.transform.position = Vector3.Lerp (theBookcaseControl.m_LeftSideObject.transform.position,theLeftSprtiePoint,Time.deltaTime * BookOpenSpeed);
			theBookcaseControl.m_LeftBackgroundObject.transform.position = Vector3.Lerp (theBookcaseControl.m_LeftBackgroundObject.transform.position,theLeftBackgoundPoint,Time.deltaTime * BookOpenSpeed);
			theLeftBookSetObject.transform.position = Vector3.Lerp (theLeftBookSetObject.transform.position,theLeftBookPosition,Time.deltaTime * BookOpenSpeed);
			theBookcaseControl.m_RightSideObject.transform.position = Vector3.Lerp (theBookcaseControl.m_RightSideObject.transform.position,theRightSprtiePoint,Time.deltaTime * BookOpenSpeed);
			theBookcaseControl.m_RightBackgroundObject.transform.position = Vector3.Lerp (theBookcaseControl.m_RightBackgroundObject.transform.position,theRightBackgoundPoint,Time.deltaTime * BookOpenSpeed);
			theRightBookSetObject.transform.position = Vector3.Lerp (theRightBookSetObject.transform.position,theRightBookPosition,Time.deltaTime * BookOpenSpeed);

			yield return new WaitForEndOfFrame();
		}
		
		foreach(ParticleSystem theParticleSystem in theBookcaseControl.OpenBookcaseParticles)
		{
			theParticleSystem.Stop ();
		}
		
		CameraShake.StopShake ();
		//開啟結束，將收集物喚醒讓他繼續動畫
		theBookcaseControl.SecretObject.speed = 0.45f;

		// Leaves 3 seconds for the collectible's animation before ProcesFinish shows the result
		// panel.
		yield return new WaitForSeconds (3);
	}

	public void Restart()
	{
		IsSendCounDownWarning = false;
		StopAllCoroutines ();
		FinishAnimator.gameObject.SetActive (false);
		// The IsSeeTutorial pref is 1 once the tutorial has been seen. The first time, the
		// countdown starts only from the tutorial's callback, after the flag is saved.
		bool isTutorailDone = PlayerPrefs.GetInt ("IsSeeTutorial", 0) == 1;
		if (isTutorailDone) {
			StartCoroutine (ProcessRestart ());
		} else {
			TutorialPanel.ShowTutorial(() => {
				PlayerPrefs.SetInt ("IsSeeTutorial", 1);
				StartCoroutine (ProcessRestart ());
			});
		}
	}

	IEnumerator ProcessRestart()
	{
		// IsFinish stays true during the countdown so the clock does not run; with m_NowTime at 0,
		// the label shows 00:00.00 or the full limit.
		IsFinish = true;
		m_NowTime = 0;
		HandCount = 0;
		DisplayTimeLabel ();
		OperatorAreaControl.CanOperator = false;
		CameraShake.StopShake ();
		foreach(ParticleSystem theParticleSystem in BookcaseControl.OpenBookcaseParticles)
		{
			theParticleSystem.Stop ();
		}
		// The best-time label is shown only on count-up stages.
		if (m_Setting.Time == 0) {
			m_BestTimeLabel.gameObject.SetActive (true);
		} else {
			m_BestTimeLabel.gameObject.SetActive (false);
		}

		StartAnimationSprite.gameObject.SetActive (true);

		// Shows 3, 2 and 1 for one second each, then the localized start sprite for 0.35 seconds,
		// about 3.35 seconds in all.
		StartAnimationSprite.SetSprite ("3");
		yield return new WaitForSeconds (1f);

		StartAnimationSprite.SetSprite ("2");
		yield return new WaitForSeconds (1f);

		StartAnimationSprite.SetSprite ("1");
		yield return new WaitForSeconds (1f);

		GirlVoiceHelper.GameStart();
		
		if(WelviraLocalization.instance.currentLanguage == SystemLanguage.ChineseTraditional.ToString())
		{
			StartAnimationSprite.SetSprite("start_tw");
		}
		else if(WelviraLocalization.instance.currentLanguage == SystemLanguage.English.ToString())
		{
			StartAnimationSprite.SetSprite("start_us");
		}
		else
		{
			StartAnimationSprite.SetSprite("start_jp");
		}

		yield return new WaitForSeconds (0.35f);

		StartAnimationSprite.gameObject.SetActive (false);

		// Play is unlocked only after the countdown, and the collectible from an earlier reveal is
		// hidden for the new round.
		IsFinish = false;
		IsFail = false;
		OperatorAreaControl.CanOperator = true;
		m_NowTime = 0;
		BookcaseControl theBookcaseControl = OperatorAreaControl.HandControl.BookcaseControl;
		theBookcaseControl.SecretObject.gameObject.SetActive(false);
	}

	void ProcessNavigator()
	{
		// Builds a minimap of the bookcase's full width. For example, with a bookcase 30 units
		// wide, a screen 10 units wide and the camera 15 units right of the bookcase's left edge,
		// the mask is scaled to 1/3 in x and placed at 0.5 of the track, its center.
		Vector3 theLeftScreenPosition = OperatorAreaControl.TargetCamera.ScreenToWorldPoint(new Vector2(0,0));

		Vector3 theLeftMargin = OperatorAreaControl.HandControl.BookcaseControl.m_LeftSideObject.bounds.min;

		Vector3 theRightScreenPosition = OperatorAreaControl.TargetCamera.ScreenToWorldPoint(new Vector2(Screen.width,0));

		Vector3 theRightMargin = OperatorAreaControl.HandControl.BookcaseControl.m_RightSideObject.bounds.max;

		float theTotalWidth = theRightMargin.x - theLeftMargin.x;

		float theScreenWidth = theRightScreenPosition.x - theLeftScreenPosition.x;

		// When the whole bookcase fits on screen, the navigator is hidden.
		if (theTotalWidth < theScreenWidth) {
			//寬度不足畫一個navigator吧
			Navigator.gameObject.SetActive(false);
			return;
		}

		Vector3 theScale = NavigatorMask.transform.localScale;
		theScale.x = theScreenWidth / theTotalWidth;
		NavigatorMask.transform.localScale = theScale;

		float theNowX = OperatorAreaControl.TargetCamera.transform.position.x - theLeftMargin.x;
		float thePercent = theNowX / theTotalWidth;
		Vector3 theNavigatorPosition = m_NavigatorBounds.center;
		theNavigatorPosition.x = theNavigatorPosition.x - m_NavigatorBounds.size.x / 2f + (m_NavigatorBounds.size.x) * thePercent;
		NavigatorMask.transform.position = theNavigatorPosition;
	}

	/// <summary>
	/// Opens the pause panel, which sets Time.timeScale to 0 while it is shown.
	/// </summary>
	void OnPause()
	{
		GameManager.GetFramework<UIManager> ().ShowPanel (PanelPauseMenu.NAME, "AnchorCenter");
	}
}
