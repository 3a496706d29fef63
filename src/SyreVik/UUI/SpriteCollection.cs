/*
 * Keeps a list of sprites on a scene object, registers it with the manager on Awake, and finds
 * sprites by name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SyreVik.UUI
{
    public class SpriteCollection : MonoBehaviour
    {
        public string Path;
        public List<Sprite> Sprites;

        public Sprite GetSprite(string inSpriteName)
        {
            // The first sprite with a matching name wins, and the result is null if none matches.
            return Sprites.Find(x=>(x.name == inSpriteName));
        }
        private void Awake()
        {
            Framework.GameManager.GetFramework<SpriteCollectionManager>().AddCollection(this);
        }
    }
}
