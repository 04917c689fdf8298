/*
 * Enemy projectile aimed at the player, with three behaviours chosen by type. The 垃圾 and 蛋 types
 * fly an arc through DOTween: up by MoveDistanceY and then down to the target's height, while z
 * moves linearly. They deal curDamage on hitting the player and are recycled on hitting the player
 * or the scene layer. The 毒气 type stays in place as an area that damages the player on entry and
 * every hurtInterval while inside, then recycles itself after exitTime. Damage scales with the
 * chapter level, and isMove stops a second arc from starting while one is running.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PigShoeBullet : MonoBehaviour
{
    public BulletType type;

    /// <summary>
    /// OnEnable resets this to the player's transform, so a value set through SetTarget before
    /// enabling is replaced.
    /// </summary>
    Transform target;

    public enum BulletType
    {
        毒气, 垃圾, 蛋
    }

    public GameObject DeadEffect;
    public AudioClip DeadAudioClip;
    public AudioClip bornAudioClip;

    public float exitTime = 2;

    float DistanceToTarget;
    /// <summary>
    /// Set while an arc is running; OnDisable clears it so the next enable starts a new arc.
    /// </summary>
    bool isMove = false;

    float tempSpeed;
    public float MoveSpeed;
    private void OnEnable()
    {
        target = Player.self.transform;

        // Kills any tweens left from an earlier use before new ones start.
        this.transform.DOKill();
        tempSpeed = MoveSpeed;
        Tool.SetLocalPositionX(transform, target.position.x);
        // With baseDamage 10, addDamage 2 and chapter level 3, curDamage is 10 + 3 * 2 = 16.
        curDamage = baseDamage + Data.self.GetChapterLv() * addDamage;

        if (bornAudioClip)
        {
            SoundEffectMgr.self.SetPlayEffectAC(bornAudioClip);
        }

        if (isMove)
            return;

        if (type == BulletType.垃圾 || type == BulletType.蛋)
        {

            targetPos = target.position;
            isMove = true;

            // The total vertical travel is D up plus (y + D - targetY) down, and MoveTm is split
            // between the two legs in proportion. With y 5, D 2, targetY 0 and MoveTm 1, the total
            // is 9, so t1 = 2/9 and t2 = 7/9.
            float t1 = MoveTm * (MoveDistanceY / (transform.position.y + 2 * MoveDistanceY - targetPos.y));
            float t2 = MoveTm * (MoveDistanceY + transform.position.y - targetPos.y) / (transform.position.y + 2 * MoveDistanceY - targetPos.y);
            transform.DOMoveY(transform.position.y + MoveDistanceY, t1).SetEase(Ease.OutQuad).OnComplete(delegate ()
             {
                 transform.DOMoveY(targetPos.y, t2).SetEase(Ease.InQuad);
             });
            // Z moves over the whole MoveTm while y runs its two eased legs, giving a curved path.
            transform.DOMoveZ(targetPos.z, MoveTm);
        } else if (type == BulletType.毒气)
        {
            StartCoroutine(ShootGas());
        }
    }

    public void SetTarget(Transform tar)
    {
        this.target = tar;
    }

    void FixedUpdate()
    {
        // Points the projectile at the fixed landing point each physics step, so its nose follows
        // the arc.
        if (type == BulletType.垃圾 || type == BulletType.蛋)
            transform.LookAt(targetPos);
    }

    IEnumerator ShootGarbage()
    {

        Vector3 targetPos = target.position;
        DistanceToTarget = Vector3.Distance(transform.position + fixPos, targetPos);

        while (isMove)
        {

            transform.LookAt(targetPos);

            float percentDistanceToTarget = Mathf.Min(1, Vector3.Distance(transform.position + fixPos, targetPos) / DistanceToTarget);
            float angle = percentDistanceToTarget * shootAngle;
            transform.rotation *= Quaternion.Euler(Mathf.Clamp(-angle, -42, 42), 0, 0);


            float currentDist = Vector3.Distance(transform.position + fixPos, target.position);
            if (currentDist < 0.5f)
            {
                isMove = false;
            }
            transform.Translate(Vector3.forward * Mathf.Min(tempSpeed * Time.deltaTime, currentDist));
            yield return null;
        }
    }

    IEnumerator ShootGas()
    {
        // Gas lingers for exitTime seconds after being enabled.
        yield return new WaitForSeconds(exitTime);
        Pool.SetRecycleOrDestroy(gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (type == BulletType.垃圾 || type == BulletType.蛋)
        {
            if (other.gameObject.layer == Data.self.sceneLayer)
            {
                if (DeadEffect != null)
                {
                    Data.self.objectPool.SetSpawn(DeadEffect, transform.position, Quaternion.identity, null, true);
                }
                Pool.SetRecycleOrDestroy(gameObject);

                if (DeadAudioClip)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
                }
            }

            // Uses a separate if, not else, so a contact that matches both layers could run both
            // blocks.
            if (other.gameObject.layer == Data.self.playerLayer)
            {
                Biont bt = other.GetComponent<Biont>();
                if (bt != null)
                {
                    bt.SetReceiveAttack(curDamage, Vector3.zero, false, this.hurtType);
                }

                if (DeadEffect != null)
                {
                    Data.self.objectPool.SetSpawn(DeadEffect, transform.position, Quaternion.identity, null, true);
                }
                if (DeadAudioClip)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
                }
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
        else if (type == BulletType.毒气)
        {
            if (other.gameObject.layer == Data.self.playerLayer)
            {
                // Restarts the stay timer so the periodic damage in OnTriggerStay does not land
                // right after the entry hit.
                hurtTime = 0;
                Biont bt = other.GetComponent<Biont>();
                if (bt != null)
                {
                    // The player itself takes half damage by integer division, so 5 becomes 2.
                    // Other Bionts on the player layer take the full amount.
                    if (other.gameObject == Player.self.gameObject)
                    {
                        // The entry hit lands 0.6 seconds after contact, through
                        // Tool.SetCoroutine.
                        Tool.SetCoroutine(this, delegate ()
                      {
                          bt.SetReceiveAttack(curDamage / 2, Vector3.zero, false, this.hurtType);
                      }, 0.6f);
                    }
                    else
                    {
                        Tool.SetCoroutine(this, delegate ()
                      {
                          bt.SetReceiveAttack(curDamage, Vector3.zero, false, this.hurtType);
                      }, 0.6f);
                    }
                }
            }
        }

    }

    public int baseDamage;
    public int addDamage;
    private int curDamage;

    public float MoveDistanceY;
    public float MoveTm;

    public float hurtInterval;
    float hurtTime;

    /// <summary>
    /// Gated only by layer, not by type, so it runs for any type while a player-layer collider
    /// stays inside. With hurtInterval 1, a hit lands about once per second after the timer fills.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            if (hurtTime < hurtInterval)
            {
                hurtTime += Tool.deltaTime;
            }
            else
            {

                hurtTime = 0;

                Biont bt = other.GetComponent<Biont>();

                if (bt != null)
                {
                    if (other.gameObject == Player.self.gameObject)
                    {
                        // Periodic hits use HurtType.NON, while the entry hit uses hurtType.
                        bt.SetReceiveAttack(curDamage / 2, Vector3.zero, false, HurtType.NON);
                    }
                    else
                    {
                        bt.SetReceiveAttack(curDamage, Vector3.zero, false, HurtType.NON);
                    }
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            if (type == BulletType.毒气)
            {
                hurtTime = 0;
            }
        }
    }

    public int shootAngle;
    public Vector3 fixPos;
    Vector3 targetPos;


    public HurtType hurtType;


    private void OnDisable()
    {
        isMove = false;
        transform.DOKill();
    }
}
