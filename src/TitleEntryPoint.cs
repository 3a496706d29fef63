/*
 * Entry point for the title scene. On awake it starts the analytics, ads and more-games helpers,
 * obtains the server push framework and requests a bottom banner ad. Start then sets up the daily
 * local notification, shows the title menu, hooks the Android back button, may fetch the login ad,
 * and loops the main music. Scene changes wait for the fade transition when one is assigned.
 */
using UnityEngine;
using SyreVik;
using SyreVik.UI;
using SyreVik.Framework;
using SyreVik.Localization;
using Assets.Scripts.User;
using SyreVik.Analysis;
using SyreVik.CrossPromotion;
using SyreVik.Ads;

public class TitleEntryPoint : BaseEntryPoint
{
    public SyreVik.Transition.BaseTransition FadeTransition;
    
    protected override void OnAwake()
    {
        FlurryHelper.Init();
        IMobileAdsHelper.Init();
        MoreGamesHelper.Init();
        // The returned instance is not kept; the call is made only so that this framework is
        // obtained at startup.
        GameManager.GetFramework<ServerPushManager>();
        WelviraAdMobManager.RequestAdBanner(GoogleMobileAds.Api.AdPosition.Bottom);
    }

    private void Start()
    {        
        InitLocalNotification();
        InitUI();
        RegisterBackButton();
        ShowLoginAd();

        GameManager.GetFramework<AudioPlayer>().PlayMusic(GameDefine.BGM_MAIN, true);
    }

    void InitLocalNotification()
    {
        LocalNotificationManager.NotificationInstance.RegularNotificationTime = GameDefine.NOTIFICATION_TIME;
        LocalNotificationManager.NotificationInstance.RegularNotificationMsg = WelviraLocalization.Localize("LOCAL_NOTIFICATION_MSG");
    }

    void InitUI()
    {
        GameManager.GetFramework<UIManager>().ShowPanel("Title/PanelTitleMenu", "AnchorBottomRight");
    }

    void ShowLoginAd()
    {
        // The static flag skips the fetch once the login ad has been obtained. The asset bundle
        // starts loading, as a coroutine on this object, only after the settings callback arrives.
        if (!WelviraCrossPromotion.sIsLoginAdGet)
        {
            if (LoginAdPanel.CheckNeedLoginAD())
            {
                WelviraCrossPromotion.GetLoginSetting(CrossPromotionSettings.AppName, delegate(AdDataSetting inSetting)
                {
                    StartCoroutine(WelviraCrossPromotion.LoadLoginADAssetBundle());
                });
            }
        }
    }


    protected override void OnGoToNextScene(string nextScene)
    {
        // With no transition assigned, the scene changes at once; otherwise GoNextScene runs from
        // the Exit callback after the fade ends.
        if (FadeTransition != null)
            FadeTransition.Exit(delegate()
            {
                GoNextScene();
            });
        else
            GoNextScene();
    }

    void RegisterBackButton()
    {
        AndroidBackButtonManager.Instance.AddListener(this.gameObject, OnBackButtonClicked);
    }

    void OnBackButtonClicked()
    {
		// Confirming quits the application; cancelling does nothing.
		ConfirmWindow.ShowWithMsg(WelviraLocalization.Localize("CONFIRM_QUIT_GAME"), delegate() { Application.Quit(); }, delegate() {});
    }
}
