/*
 * Pools reusable instances of T. Generator hands out a parked instance when one exists and
 * otherwise builds one through CreateCallback, while Recycle parks an instance for later reuse.
 * Instances come from a caller-supplied function, or, for MonoBehaviour types, from cloning a
 * given object or a prefab loaded by name from Resources and taking the T component off the clone.
 * In MonoBehaviour pools, parked objects are deactivated under a shared root GameObject, then
 * reactivated and moved to the scene root when handed out. Parked instances are handed out
 * first-in, first-out.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SyreVik.Util
{
    public class RecycleableCache<T> where T : new()
    {
        private List<T> _caches;
        private GameObject _cacheRoot;
        private Object _instantiateResource;
        /// <summary>
        /// If the object is null or T is not a MonoBehaviour, this logs an error and leaves
        /// CreateCallback unset. Generator can then only return recycled instances, and otherwise
        /// it logs a failure and returns default.
        /// </summary>
        public RecycleableCache(UnityEngine.Object inInstantiateResource)
        {
            _instantiateResource = inInstantiateResource;

            if (null == _instantiateResource)
            {
                UnityEngine.Debug.LogError("RecycleableCache Error: InstantiateResource can not be null");
                return;
            }

            if (!typeof(UnityEngine.MonoBehaviour).IsAssignableFrom(typeof(T)))
            {
                Debug.LogError("RecycleableCache Error: Only typeof MonoBehavior can use CreateSourcePrefabName mode.");
                return;
            }

            IsTypeofMonoBehavior = true;
            CreateCallback = DefaultCreateCallback;
        }

        /// <summary>
        /// A null callback leaves CreateCallback unset, with the same effect in Generator.
        /// IsTypeofMonoBehavior stays false here even when T is a MonoBehaviour, so recycled
        /// objects keep their parent and active state.
        /// </summary>
        public RecycleableCache(System.Func<T> inCreateCallback)
        {
            if (null == inCreateCallback)
            {
                Debug.LogError("RecycleableCache Error: CreateCallback is null.");
                return;
            }

            CreateCallback = inCreateCallback;
        }

        public System.Func<T> CreateCallback { get; private set; }
 
        /// <summary>
        /// The type is checked first, then the name. A failed Resources.Load still installs the
        /// default callback, so creation fails later at instantiation.
        /// </summary>
        public RecycleableCache(string inCreateSourcePrefabeName)
        {
            if (!typeof(MonoBehaviour).IsAssignableFrom(typeof(T)))
            {
                Debug.LogError("RecycleableCache Error: Only typeof MonoBehavior can use CreateSourcePrefabName mode.");
                return;
            }

            if (string.IsNullOrEmpty(inCreateSourcePrefabeName))
            {
                Debug.Log("RecycleableCache Error: CreateSourcePrefabeName is null or empty.");
                return;
            }

            CreateSourcePrefabeName = inCreateSourcePrefabeName;

            _instantiateResource = Resources.Load(CreateSourcePrefabeName);

            if (_instantiateResource == null)
            {
                Debug.LogError("Load source prefab " + CreateSourcePrefabeName + " failed.");
            }

            IsTypeofMonoBehavior = true;
            CreateCallback = DefaultCreateCallback;
        }

        public List<T> Caches
        {
            // The (object) cast tests the raw reference, while the second comparison uses Unity's
            // == operator, which reports destroyed objects as null. Together they detect a root
            // that once existed and has since been destroyed.
            get
            {
                // A root destroyed with its scene took the parked instances with it.
                if ((object)_cacheRoot != null && _cacheRoot == null)
                {
                    _cacheRoot = null;
                    _caches = null;
                }
                return _caches ?? (_caches = new List<T>());
            }
        }
        public GameObject CacheRoot
        {
            get
            {
                // Created on first use, so a pool that never recycles never adds this object to
                // the scene; a destroyed one is made anew.
                if (_cacheRoot == null)
                {
                    _cacheRoot = new GameObject("RecycleableCache");
                }
                return _cacheRoot;
            }
        }

        public string CreateSourcePrefabeName { get; set; }
        public bool IsTypeofMonoBehavior { get; private set; }

        /// <summary>
        /// Destroys the root along with any parked objects under it, then empties the list. The
        /// pool stays usable afterwards and recreates both on demand.
        /// </summary>
        public void Destroy()
        {
            if (_cacheRoot != null)
            {
                UnityEngine.Object.Destroy(_cacheRoot);
            }
            _cacheRoot = null;
            Caches.Clear();
        }

        private UnityEngine.GameObject GetGameObject(T inT)
        {
            // The direct cast requires T to be a MonoBehaviour; both callers reach this only when
            // IsTypeofMonoBehavior is true.
            UnityEngine.MonoBehaviour inst = (UnityEngine.MonoBehaviour)((object)inT);
            return inst.gameObject;
        }

        public T Generator()
        {
            T ret = default(T);
            if (Caches.Count > 0)
            {
                // Taking from the front returns instances in the order they were recycled;
                // RemoveAt(0) shifts the remaining entries down.
                ret = Caches[0];
                Caches.RemoveAt(0);

                if (IsTypeofMonoBehavior)
                {
                    GameObject obj = GetGameObject(ret);
                    if (obj != null)
                    {
                        obj.SetActive(true);
                        // Passing false keeps the zero local position set by Recycle, so the
                        // object reappears at the world origin.
                        obj.transform.SetParent(null, false);
                    }
                }
            }
            else if (CreateCallback != null)
            {
                ret = CreateCallback();
            }

            if (IsNullOrEmpty(ret))
            {
                Debug.LogError("RecycleableCache Error : Generator " + typeof(T).Name + " failed.");
            }

            return ret;
        }

        /// <summary>
        /// Duplicates are not checked: recycling the same instance twice lists it twice, and
        /// Generator then hands it out twice.
        /// </summary>
        public void Recycle(T inT)
        {
            Caches.Add(inT);

            if(IsTypeofMonoBehavior)
            {
                GameObject go = GetGameObject(inT);

                // Parked objects sit at the root's origin, and deactivating them stops their
                // updates and rendering until they are handed out again.
                go.transform.SetParent(CacheRoot.transform, false);
                go.transform.localPosition = Vector3.zero;
                go.SetActive(false);
            }
        }

        private T DefaultCreateCallback()
        {
            // The 'as' cast yields null when the clone is not a GameObject, and that case is
            // reported as a failure.
            GameObject go = UnityEngine.Object.Instantiate(_instantiateResource) as GameObject;
            if (go == null)
            {
                Debug.LogError("RecycleableCache Error:Instantiate resource failed.");
                return default(T);
            }

            // GetComponent returns null when the prefab lacks T, and ChangeType passes null
            // through for a reference type, so that case reaches the log below.
            T inst = (T)(System.Convert.ChangeType(go.GetComponent(typeof(T)), typeof(T)));

            if (IsNullOrEmpty(inst))
            {
                Debug.LogError("RecycleableCaceh Error: Component " + typeof(T).ToString() + " is not found in Prefab[" + CreateSourcePrefabeName + "] ");
            }

            return inst;
        }

        private static bool IsNullOrEmpty(T inT)
        {
            // Compares against default(T): for reference types this is a null check, and for value
            // types it treats the zero value as empty.
            return EqualityComparer<T>.Default.Equals(inT, default(T));
        }
    }
}
