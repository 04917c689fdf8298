/*
 * Animation event target: plays the passed clip through SoundEffectMgr, if one exists.
 */
using UnityEngine;

public class AniSoundEvent : MonoBehaviour
{
    public void EventPoint(AudioClip audioClip)
    {
        if (SoundEffectMgr.self)
        {
            SoundEffectMgr.self.SetPlayEffectAC(audioClip);
        }
    }
}
