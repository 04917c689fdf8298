/*
 * An enemy that dies by blowing up. Touching a player-layer Biont damages it and calls GoToDead.
 * The Dead state then runs a countdown through SetCount that ends in BomSelf, and the Explode
 * state also ends in BomSelf. BomSelf spawns the blast effect, plays its sound, deactivates the
 * monster and damages the player when within bomdistance on z. A Tornado can never pull it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Monster2 : Enemy
{
    public GameObject[] counts;
    private int len;
    public GameObject bomeffect;
    public float bomdistance;
    public AudioClip daojishiAC;
    public AudioClip bomAC;
    public AudioClip dyingaudio;
    public GameObject deadPreEffect;

    public void SetCountAngle()
    {
        for (var i = 0; i < counts.Length; i++)
        {
            // The yaw is -90 when IsFaceRight is set, else 90, set in local space on each entry to
            // Dead.
            counts[i].transform.localEulerAngles = new Vector3(0, IsFaceRight ? -90 : 90, 0);   
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // The isDead check keeps a dying or exploded monster from hitting on contact again.
        if (other.gameObject.layer == Data.self.playerLayer && !isDead && other.gameObject.GetComponent<Biont>() != null)
        {
            other.gameObject.GetComponent<Biont>().SetReceiveAttack(GetDamage(), Vector3.zero, false,attackType, attackDizzyTime);
            GoToDead();
        }
    }

    public void BomSelf()
    {
        // isDead is set before deactivation so contact damage cannot fire again.
        isDead = true;
        BeInvincible = false;
        Data.self.objectPool.SetSpawn(bomeffect, myTF.position, Quaternion.identity);
        SoundEffectMgr.self.SetPlayEffectAC(bomAC);
        gameObject.SetActive(false);
        if (Player.self && !Player.self.isDead)
        {
            var curPlayerPos = Player.self.myTF.position;
            // Only the z gap counts. Example: bomdistance 3, player z 10 and monster z 12.5 give
            // 2.5, so the player is hit.
            if (Mathf.Abs(curPlayerPos.z - myTF.position.z) <= bomdistance)
            {
                Player.self.SetReceiveAttack(GetDamage(),Vector3.zero, false, attackType, attackDizzyTime);
            }
        }
    }

    /// <summary>
    /// For each _Dead entry in turn it spawns the effect at effectPointTF or the body centre, plays
    /// an optional sound and shake, then waits EffectCD. It deactivates the monster only when in
    /// BubbleControl.
    /// </summary>
    protected override IEnumerator StartDead()
    {
        for (var i = 0; i < _Dead.Length; i++)
        {

            Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF == null ? bodyCenterV3 : _Dead[i].effectPointTF.position, Quaternion.identity);
            if (_Dead[i].effectAC != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(_Dead[i].effectAC);
            }
            if (_Dead[i].isShakeCamera)
            {
                CameraMgr.self.shakeScreen(ShakeType.shakeType1);
            }
            yield return new WaitForSeconds(_Dead[i].EffectCD);
        }
        if (curStateType == StateEnum.BubbleControl)
        {
            gameObject.SetActive(false);
        }
    }

    public void SetCount(int index)
    {
        // With no count objects the method does nothing, so a -1 tick never reaches BomSelf.
        if (counts.Length <= 0) return;
        for (var i = 0; i < counts.Length; i++)
        {
            counts[i].SetActive(false);
        }
        if (index >= 0)
        {
            counts[index].SetActive(true);
            // The countdown loop starts only if the shared loop source is idle, so later ticks do
            // not restart it.
            if (!SoundEffectMgr.self.loopaudio.isPlaying) SoundEffectMgr.self.SetPlayloopAC(daojishiAC);
        }
        else
        {
            // The countdown loop is stopped before the blast.
            SoundEffectMgr.self.SetPlayloopAC(false);
           BomSelf();
        }
    }

    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        return false;
    }

    
}
