/*
 * Shows a paged tutorial in which each page pairs a texture from SpriteList with a localization
 * key at the same index in TutorialTextList. ShowTutorial opens the panel through UIManager at the
 * centre anchor and stores the callback. Each click or Android back press moves one page forward.
 * Passing the last page runs the callback, rewinds to page 0 and hides the panel, while hiding by
 * any other path runs the callback from OnHide.
 */
using UnityEngine;
using SyreVik.UI;
using SyreVik.Framework;
using System.Collections.Generic;
using System;
using SyreVik.Localization;

namespace SyreVik.Ranking
{
    public class TutorialPanel : UIBasePanel
    {
        public static string Name = "Tutorial/TutorialPanel";

        public List<Texture> SpriteList = new List<Texture>();
        public List<string> TutorialTextList = new List<string>();
        public tk2dSpriteFromTexture Sprite;
        public Dynamic3DText TutorialText;

        private Action Callback;
        private int m_NowIndex = 0;

        public static void ShowTutorial(Action inCallback)
        {
            TutorialPanel panel = GameManager.GetFramework<UIManager>().ShowPanel(Name, "AnchorCenter") as TutorialPanel;
            // Assigned after ShowPanel returns, so OnShow has already run before the callback is
            // known.
            panel.Callback = inCallback;
        }

        private void Start()
        {
            if (SpriteList.Count > 0)
            {
                DisplayInfoByNowIndex();
            }
        }

        protected override void OnHide()
        {
            if (Callback != null)
            {
                Callback.Invoke();
            }
        }

        protected override void OnShow(object data)
        {
            RegisterBackButton();
            DisplayInfoByNowIndex();
        }

        private void OnClick()
        {
            m_NowIndex++;

            // With three sprites, a click on index 2 makes it 3, which is not below the count, so
            // the tutorial ends here.
            if (m_NowIndex >= SpriteList.Count)
            {
                if (Callback != null)
                {
                    Callback.Invoke();
                    // Cleared so the Hide below does not call it a second time.
                    Callback = null;
                }

                // Rewinds so that the next show starts again at the first page.
                m_NowIndex = 0;
                DisplayInfoByNowIndex();
                Hide();
            }

            if (m_NowIndex < SpriteList.Count)
            {
                DisplayInfoByNowIndex();
            }
        }

        private void DisplayInfoByNowIndex()
        {
            if (Sprite != null)
            {
                Sprite.texture = SpriteList[m_NowIndex];
                Sprite.ForceBuild();
            }

            if (TutorialText != null)
            {
                // TutorialTextList needs an entry at every index SpriteList has, or this lookup
                // goes out of range.
                TutorialText.Text = WelviraLocalization.Localize(TutorialTextList[m_NowIndex]);
            }
        }

        private void RegisterBackButton()
        {
            // The back button is routed to OnClick, so it pages forward and finishes the tutorial
            // exactly like a click.
            AndroidBackButtonManager.Instance.AddListener(this.gameObject,
                () =>
                {
                    OnClick();
                }
            );
        }
    }
}
