/*
 * Shows a paged tutorial. Each page pairs the texture in SpriteList with the localization key in
 * TutorialTextList at the same index. ShowTutorial opens the panel and stores a callback. Each
 * click or back press moves to the next page, and after the last page the callback runs and the
 * panel hides.
 */
using System.Collections.Generic;
using UnityEngine;
using SyreVik.UI;
using SyreVik.Framework;
using SyreVik.Analysis;
using SyreVik;

public class TutorialPanel : UIBasePanel {

    public static string Name = "Tutorial/TutorialPanel";
    public static void ShowTutorial(System.Action inCallback)
    {
        // The panel registered under Name must be a TutorialPanel, or the callback cannot be
        // stored.
        TutorialPanel panel = GameManager.GetFramework<SyreVik.UI.UIManager>().ShowPanel(Name, "AnchorCenter") as TutorialPanel;
        panel.Callback = inCallback;
    }

    public List<Texture> SpriteList = new List<Texture>();
    public List<string> TutorialTextList = new List<string>();
    public tk2dSpriteFromTexture Sprite;
    public SyreVik.UI.Dynamic3DText TutorialText;
    System.Action Callback;
    private int m_NowIndex;

	void Start () {

        if (SpriteList.Count > 0)
            DisplayInfoByNowIndex();
	}
	
	void Update () {

	}

    protected override void OnShow(object data)
    {
        RegisterBackButton();
        DisplayInfoByNowIndex();
    }

    void OnClick()
    {
        // With three pages, clicks move from 0 to 1 to 2. The third click reaches 3, runs the
        // callback, resets to page 0, draws it and hides, so the next showing starts from the
        // first page.
        m_NowIndex += 1;
        if (m_NowIndex >= SpriteList.Count)
        {
            if (Callback != null)
            {
                Callback();
            }
            m_NowIndex = 0;
            DisplayInfoByNowIndex();
            Hide();
        }
        if (m_NowIndex < SpriteList.Count)
        {
            DisplayInfoByNowIndex();
        }

    }

    void DisplayInfoByNowIndex()
    {
        // TutorialTextList needs an entry at every index SpriteList has. ForceBuild rebuilds the
        // sprite from the new texture.
        Sprite.texture = SpriteList[m_NowIndex];
        Sprite.ForceBuild();
        TutorialText.Text = SyreVik.Localization.WelviraLocalization.Localize(TutorialTextList[m_NowIndex]);

    }

    void RegisterBackButton()
    {
        AndroidBackButtonManager.Instance.AddListener(this.gameObject, delegate() { OnClick(); });
    }
}
