/*
 * Sets up the game scene. On awake it fetches the UI manager and asks the ad SDK to cache a
 * default interstitial. On start it plays a random game track, after the fade-in when one is set,
 * and registers the back button to open the pause panel. Leaving stops the music and fades out
 * before GoNextScene.
 */
using SyreVik;
using UnityEngine;
using SyreVik.UI;
using SyreVik.Framework;
using SyreVik.Transition;

public class GameEntryPoint : BaseEntryPoint {

	public BaseTransition FadeTransition;
	public GameHUD GameHUD;

	protected override void OnAwake ()
	{
		base.OnAwake ();

		GameManager.GetFramework<UIManager>();
		ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
	}

	private void Start()
	{
		if (FadeTransition != null)
		{
			FadeTransition.Enter(() =>
			{
				Init();
			});
		}
		else
		{
			Init();
		}

		RegisterBackButton();
	}

	private void Init()
	{
		PlayMusic();
	}

	private void PlayMusic()
	{
		GameManager.GetFramework<AudioPlayer>().StopMusic();
		// The integer overload excludes the maximum, so this is 0 or 1, giving each track equal
		// odds.
		int theRandomIndex = Random.Range (0, 2);
		string theMusicName = GameDefine.BGM_GAME;
		if (theRandomIndex == 1) {
			theMusicName = GameDefine.BGM_GAME2;
		}
		GameManager.GetFramework<AudioPlayer>().PlayMusic(theMusicName, true);
	}

	protected override void OnGoToNextScene(string nextScene)
    {
		GameManager.GetFramework<AudioPlayer>().StopMusic();
        if (FadeTransition != null)
        {
            FadeTransition.Exit(() =>
            {
                GoNextScene();
            });
        }
        else
        {
            GoNextScene();
        }
    }

	private void RegisterBackButton(){
		AndroidBackButtonManager.Instance.AddListener(gameObject, () =>
		{
			SyreVik.Framework.GameManager.GetFramework<SyreVik.UI.UIManager>().ShowPanel(PanelPauseMenu.NAME, "AnchorCenter");
		});
	}
}
