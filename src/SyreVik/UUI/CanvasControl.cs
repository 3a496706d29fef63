/*
 * Loads uGUI panel prefabs from Resources by path, instantiates each once under this canvas, and
 * caches the result by name. ShowPanel and HidePanel then toggle the cached panel's GameObject.
 * Awake publishes the instance in the static Instance when IsSingleton is set, which is how
 * MessageBox reaches it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SyreVik.UUI
{
    public class CanvasControl : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so among several instances with IsSingleton true, the last one to awake is
        /// kept.
        /// </summary>
        public static CanvasControl  Instance;

        public bool IsSingleton = true;
        
        Dictionary<string, MonoBehaviour> _panelMap = new Dictionary<string, MonoBehaviour>();

        void Awake()
        {
            if(IsSingleton)
            {
                Instance = this;
            }
        }

        void Start ()
        {
	    
        }

        public T GetPanel<T>(string inName) where T : MonoBehaviour
        {
            MonoBehaviour b;
            // A failed load caches nothing, so each later call retries Resources.Load.
            if (!_panelMap.TryGetValue(inName, out b))
            {
                T subject = Resources.Load<T>(inName);

                if (subject != null)
                {
                    subject = GameObject.Instantiate(subject);
                    _panelMap[inName] = subject;
                    subject.transform.SetParent(this.transform, false);
                }
                else
                {
                    Debug.Log("Load Resource :"+inName+" failed.");
                }
                
                return subject;
            }
            else
            {
                // A cached panel requested under a different component type yields null instead of
                // a cast exception.
                if(b is T)
                    return (T)b;
                else
                    return null;
            }
        }

        public T ShowPanel<T>(string inName) where T : MonoBehaviour
        {
            T panel = this.GetPanel<T>(inName);
            if (panel!= null)
            {
                panel.gameObject.SetActive(true);
                // As the last sibling, the panel is drawn above the canvas's other children.
                panel.transform.SetAsLastSibling();
                return panel;
            }
            else
            {
                return null;
            }
        }

        public void HidePanel<T>(string inName) where T : MonoBehaviour
        {
            // Hiding a panel that was never requested loads and instantiates it first.
            T panel = this.GetPanel<T>(inName);
            if (panel != null)
            {
                panel.gameObject.SetActive(false);
            }
        }
    }    
}
