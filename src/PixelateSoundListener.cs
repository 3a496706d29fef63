/*
 * Plays the get-item sound through the AudioPlayer framework when an animation's end event fires.
 */
using UnityEngine;
using SyreVik.Framework;

public class PixelateSoundListener : MonoBehaviour
{

    public void OnAnimationStart()
    {
    }

    public void OnAnimationEnd()
    {
        GameManager.GetFramework<AudioPlayer>().PlayAudio(11, GameDefine.SOUND_GET_ITEM);
    }
}
