/*
 * Central registry for tk2d-based UI panels. Awake sets up an anchor creator tied to the camera
 * named tk2dCamera and a UIDisableZone object under the manager. Panels are cached by name in
 * mPanels, created on first request through UIPanelCreator, and reused while the cached object
 * still exists. ShowPanel pairs a panel with a named anchor, while ShowPanelWithoutAnchor rebinds
 * the panel's child tk2d anchors to a camera found by name and passes that camera's transform to
 * Show. On each scene load, the children of DisableZone are destroyed and the cache is emptied.
 */
using System.Collections.Generic;
using SyreVik.Framework;
using UnityEngine;
using System;

namespace SyreVik.UI
{
    public class UIManager : GameFramework
    {
        private const string UI_DISABLE_ZONE = "UIDisableZone";

        #region Public Members

        /// <summary>
        /// Everything parented under this transform is destroyed when a new scene loads.
        /// </summary>
        public Transform DisableZone
        {
            get { return mDisableZone; }
        }

        #endregion

        #region Private Member

        private UIAnchorCreator mAnchorCreator;
        /// <summary>
        /// Keyed by the panel name passed to ShowPanel, e.g. "Tutorial/TutorialPanel". A value may
        /// be a destroyed Unity object, which GetPanel treats as missing.
        /// </summary>
        private Dictionary<string, UIBasePanel> mPanels;

        private UISettings mSetting;
        private Transform mDisableZone;

        #endregion

        #region Unity Event

        void Awake()
        {
            UISettings setting = new UISettings();
            setting.DefaultCameraName = "tk2dCamera";
            // Anchors are created by UIAnchorTk2d against the camera named tk2dCamera.
            setting.DefaultBaseAnchor = new UIAnchorTk2d();

            mAnchorCreator = new UIAnchorCreator(setting.DefaultCameraName, setting.DefaultBaseAnchor);
            mDisableZone = new GameObject(UI_DISABLE_ZONE).transform;
            mDisableZone.parent = base.gameObject.transform;

            // The null check keeps a dictionary that already exists, since GetPanel and
            // AddPanelToContaner also create it lazily.
            if (mPanels == null)
            {
                mPanels = new Dictionary<string, UIBasePanel>();
            }
        }

        void OnLevelWasLoaded(int level)
        {
            if (mPanels != null)
            {
                // Only panels whose GameObjects sit under DisableZone are destroyed. The whole
                // cache is then cleared, so panels elsewhere are dropped from the map and
                // recreated by the next GetPanel.
                foreach (Transform child in DisableZone)
                {
                    GameObject.Destroy(child.gameObject);
                }
                mPanels.Clear();
            }
        }

        #endregion

        #region Private Func

        /// <summary>
        /// Replaces an entry whose panel was destroyed or never created.
        /// </summary>
        private void AddPanelToContaner(string panelName, UIBasePanel targetPanel)
        {
            if (mPanels == null)
            {
                mPanels = new Dictionary<string, UIBasePanel>();
            }

            // Indexer assignment overwrites an existing key instead of throwing as Add would.
            mPanels[panelName] = targetPanel;
        }

        #endregion

        #region Public Func

        public UIBasePanel GetPanel(string panelName)
        {
            if (mPanels == null)
            {
                mPanels = new Dictionary<string, UIBasePanel>();
            }

            UIBasePanel ret = null;
            // Unity's overloaded != treats a destroyed panel as null, so a panel lost with its
            // scene is recreated here instead of being returned.
            if (mPanels.ContainsKey(panelName) && mPanels[panelName] != null)
            {
                ret = mPanels[panelName];
            }
            else
            {
                // Whatever Create returns, even null, is stored, and a null entry is replaced on
                // the next call because of the check above.
                ret = UIPanelCreator.Create(panelName);
                AddPanelToContaner(panelName, ret);
            }
            return ret;
        }

        public UIBasePanel ShowPanel(string panelName, string anchorName)
        {
            return ShowPanel(panelName, anchorName, null);
        }

        public UIBasePanel ShowPanel(string panelName, string anchorName, object data)
        {
            if (mAnchorCreator == null)
            {
                Debug.LogError("mAnchorCreator is null");
                return null;
            }

            // Both lookups run before the check, so the panel is created and cached even when the
            // anchor is missing.
            Transform anchorObject = mAnchorCreator.GetAnchor(anchorName);
            UIBasePanel targetPanel = GetPanel(panelName);

            if (anchorObject != null && targetPanel != null)
            {
                targetPanel.Show(anchorObject, data);
            }
            else
            {
                Debug.LogError("UIManager ShowPanel Error! anchorObject or targetPanel is null!");
                Debug.LogError("anchorObject = " + anchorObject);
                Debug.LogError("targetPanel = " + targetPanel);
            }

            // Returned even when Show was skipped, so a caller may get a created but unshown
            // panel, or null if creation failed.
            return targetPanel;
        }

        public UIBasePanel ShowPanelWithoutAnchor(string panelName)
        {
            return ShowPanelWithoutAnchor(panelName, "tk2dCamera", null);
        }

        public UIBasePanel ShowPanelWithoutAnchor(string panelName, string cameraName)
        {
            return ShowPanelWithoutAnchor(panelName, cameraName, null);
        }

        public UIBasePanel ShowPanelWithoutAnchor(string panelName, string cameraName, object data)
        {
            // GameObject.Find matches by name and finds only active objects.
            GameObject targetCameraObj = GameObject.Find(cameraName);
            if (targetCameraObj == null)
            {
                Debug.LogError("targetCamera is null");
                return null;
            }

            UIBasePanel targetPanel = GetPanel(panelName);
            if (targetPanel != null)
            {
                // Only direct children are checked, so anchors nested deeper keep their old
                // camera.
                foreach (Transform child in targetPanel.transform)
                {
                    var tkAnchor = child.GetComponent<tk2dCameraAnchor>();
                    if (tkAnchor != null)
                    {
                        tkAnchor.AnchorCamera = targetCameraObj.GetComponent<Camera>();
                    }
                }

                targetPanel.Show(targetCameraObj.transform, data);
            }

            return targetPanel;
        }

        public void HidePanel(string panelName)
        {
            if (mPanels == null)
            {
                Debug.LogWarning("HidePanel: mPanels is null.");
                return;
            }

            // Unknown names are ignored silently, unlike a null map, which logs a warning.
            if (mPanels.ContainsKey(panelName) == false)
                return;

            UIBasePanel targetPanel = mPanels[panelName];
            if (targetPanel != null)
            {
                targetPanel.Hide();
            }
        }

        public bool IsPanelOpen(string panelName)
        {
            if (mPanels == null)
            {
                return false;
            }

            if (mPanels.ContainsKey(panelName) == false)
                return false;

            UIBasePanel targetPanel = mPanels[panelName];
            if (targetPanel != null)
            {
                // activeSelf reads only the panel's own flag, so a panel under an inactive parent
                // still counts as open.
                return targetPanel.gameObject.activeSelf;
            }

            return false;
        }

        public Transform GetAnchor(string anchorName)
        {
            return mAnchorCreator.GetAnchor(anchorName);
        }

        #endregion

    }
}
