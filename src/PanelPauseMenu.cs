/*
 * Pause menu panel: showing it freezes the game with Time.timeScale 0 and maps the Android back
 * button to resume; hiding it restores normal time and removes the listener.
 */
using UnityEngine;
using SyreVik.UI;
using SyreVik.Framework;

public class PanelPauseMenu : UIBasePanel
{
	public const string NAME = "Game/PanelPauseMenu";

	private BookcaseControl m_BookcaseControl;

	void Start()
	{
		m_BookcaseControl = FindObjectOfType<BookcaseControl> ();
	}

	protected override void OnShow(object data)
	{
		RegisterBackButton ();
		Time.timeScale = 0;
	}

	protected override void OnHide()
	{
		AndroidBackButtonManager.Instance.RemoveListnerBySource (this);
		Time.timeScale = 1;
	}

	void OnDestroy()
	{
		// Also restores normal time if the panel is destroyed without being hidden.
		Time.timeScale = 1;
	}

	private void OnResumeClicked()
	{
		Hide ();
	}

	private void OnRestartClicked()
	{
		m_BookcaseControl.Init ();
		Hide ();
	}

	private void OnBackToStageList()
	{
		EntryPointHelper.SendEvent (EntryEvent.UI_GO_NEXT_SCENE, "StageSelectScene");
	}

	private void RegisterBackButton()
	{
		AndroidBackButtonManager.Instance.AddListener (gameObject, () => {
			OnResumeClicked();
		});
	}
}
