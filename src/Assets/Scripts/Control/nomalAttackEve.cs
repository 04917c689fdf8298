/*
 * Animation-event helpers on a child of an enemy. They re-show the parent Enemy's body skin while
 * it is alive and play the attack or walk sound clips.
 */
using UnityEngine;

public class nomalAttackEve : MonoBehaviour {

    public AudioClip AttackAudioClip;
    public AudioClip WalkAudioClip;

    Enemy docom() {
        SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
        Enemy target = transform.parent.gameObject.GetComponent<Enemy>();
        return target;
    }

    public void Enterscene() {
        Enemy target = transform.parent.gameObject.GetComponent<Enemy>();
        if (target && !target.isDead && target.bodyskin) {
            target.bodyskin.gameObject.SetActive (true);
        }
    }

    public void walkaudio() {
        if (WalkAudioClip) {
            SoundEffectMgr.self.SetPlayEffectAC(WalkAudioClip);
        }
    }
}
