/*
 * Caches sprite collections by object name and loads missing ones from Resources on demand.
 * GetSprite calls GetCollection, which searches the cache first and otherwise instantiates the
 * prefab under CollectionsPath and registers it through AddCollection. Registered collections are
 * reparented under this object. Each failure on the loading path logs an error and returns null
 * instead of throwing.
 */
using System.Collections.Generic;
using SyreVik.Framework;
using UnityEngine;

namespace SyreVik.UUI
{
    public class SpriteCollectionManager : GameFramework
    {
        public const string CollectionsPath = "SpriteCollections/";
        private List<SpriteCollection> _collections;

        public List<SpriteCollection> Collections
        {
            get
            {
                // The list is created on first access, so callers never get a null list.
                return _collections??(_collections = new List<SpriteCollection>());
            }
        }
        
        private void Awake()
        {
            Debug.Log("SpirteCollectionManager default Prefabs path is ["+"Assets/Resources/"+CollectionsPath+"]");
        }

        private SpriteCollection LoadCollection(string inName)
        {
            var path = CollectionsPath + inName;
            var loadObject = Resources.Load(path);
            if (loadObject == null)
            {
                Debug.LogError("Load "+path+" failed.");
                return null;
            }
            // Resources.Load can return any asset type, and the as-cast gives null when the asset
            // is not a GameObject.
            var prefabObject = Instantiate(loadObject) as GameObject;
            if (prefabObject == null)
            {
                Debug.LogError("Instantiate "+path+" failed.");
                return null;
            }
            // The instance is renamed before it is registered, so the name-based duplicate check
            // and later GetCollection lookups match inName instead of the clone name.
            prefabObject.name = inName;
            var spriteCollection = prefabObject.GetComponent<SpriteCollection>();
            if (spriteCollection == null)
            {
                Debug.LogError("Component SpriteColleciton not found in "+path);
                return null;
            }
            AddCollection(spriteCollection);
            return spriteCollection;
        }

        public void AddCollection(SpriteCollection inCollection)
        {
            // Duplicates are judged by name only, so a second object with a taken name is neither
            // added nor reparented.
            if (Collections.Exists(x => x.name == inCollection.name))
                return;
            Collections.Add(inCollection);

            inCollection.transform.SetParent(transform, false);
        }

        public SpriteCollection GetCollection(string inName) 
        {
            return Collections.Find(x => x.name == inName) ?? LoadCollection(inName);
        }
        
        public Sprite GetSprite(string inCollectionName, string inSpriteName)
        {
            var collection = GetCollection(inCollectionName);
            return collection == null ? null : collection.GetSprite(inSpriteName);
        }


    }
}
