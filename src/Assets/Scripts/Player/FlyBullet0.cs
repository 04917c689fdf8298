/*
 * A straight-flying bullet: each frame it moves forward by curMoveSpeed and the speed grows by
 * acceleration. It is recycled once its lifetime is over, it leaves the camera's z range, or the
 * game stops running. Hits are checked by one of three paths chosen by selfType. An AutoPlayer
 * bullet homes on the player's current auto-attack enemy. A SupportPlane bullet tests its assigned
 * HitTargetBiont by z and y distance against the target's capsule radius. Any other bullet
 * raycasts the distance it is about to travel. A hit deals curAttack, spawns destroyEffectObj from
 * the pool if set, and recycles the bullet.
 */
using UnityEngine;
/// <summary>
/// 类型0 直直飞
/// </summary>
/// 
public class FlyBullet0 : FlyBullet
{

    protected override void Update()
    {
        // curAutoDestroyDelayTime is compared with Tool.time, so it holds a point in time rather
        // than a duration.
        if (curAutoDestroyDelayTime <= Tool.time || !CameraMgr.self.IsInCameraView(myTF.position.z) || !Data.self.beGameRunning)
        {
            Pool.SetRecycleOrDestroy(gameObject);
        }
        
        //锁定
        if (selfType == SelfType.AutoPlayer)
        {
            // The target is re-read every frame, so the bullet follows whichever enemy the player
            // is auto-attacking at that moment.
            HitTargetBiont = Player.self.AutoAttackEnemy;
            if (HitTargetBiont != null)
            {
                // A hit counts when the z gap, with the bullet's z shifted by 5, is within one
                // frame of travel, or when IsFront() is true. At speed 60 and 0.02 s per frame the
                // window is 1.2 units.
                if (Mathf.Abs(myTF.position.z + 5 - HitTargetBiont.GetShootTarPos().z) <= (curMoveSpeed * Tool.deltaTime) || IsFront())
                {
                    // Only a living, non-invincible target that is in camera takes damage; the
                    // return skips the movement below.
                    if (!HitTargetBiont.isDead && !HitTargetBiont.BeInvincible && HitTargetBiont.GetBeInCamera())
                    {
                        //增加怒气
                        Player.self.SetAddAnger();
                        //被命中目标做扣血处理
                        HitTargetBiont.SetReceiveAttack(curAttack, Vector3.zero, isCirticl);
                        //销毁
                        Vector3 posV3 = HitTargetBiont.GetShootTarPos();
                        if (destroyEffectObj)
                            Data.self.objectPool.SetSpawn(destroyEffectObj, posV3);
                        gameObject.SetActive(false);
                        Pool.SetRecycleOrDestroy(gameObject);
                        return;
                    }
                    else if (Player.self.AutoAttackEnemy.BeInvincible)
                    {
                        // For an invincible target, only Monster3 and BossFly absorb the bullet:
                        // it gives anger and is recycled without damage. Other invincible targets
                        // let it keep flying.
                        if (Player.self.AutoAttackEnemy.GetComponent<Monster3>() != null || Player.self.AutoAttackEnemy.GetComponent<BossFly>() != null)
                        {
                            Player.self.SetAddAnger();
                            //销毁
                            if (destroyEffectObj)
                                Data.self.objectPool.SetSpawn(destroyEffectObj, Player.self.AutoAttackEnemy.GetShootTarPos());
                            gameObject.SetActive(false);
                            Pool.SetRecycleOrDestroy(gameObject);
                        }
                    }
                }
            }

        }
        else if (selfType == SelfType.SupportPlane)
        {
            // Unlike the AutoPlayer path, HitTargetBiont is not refreshed here, so a bullet with
            // no target just keeps flying.
            if (HitTargetBiont != null)
            {
                // The z gap uses an offset of 3, and both the z and y gaps must be within the
                // target's capsule radius, which makes a box-shaped test.
                if (Mathf.Abs(myTF.position.z + 3 - HitTargetBiont.GetShootTarPos().z) <= HitTargetBiont.GetCapsuleCollider().radius)
                {
                    if (Mathf.Abs(myTF.position.y - HitTargetBiont.GetShootTarPos().y) <= HitTargetBiont.GetCapsuleCollider().radius)
                    {
                        if (!HitTargetBiont.isDead && !HitTargetBiont.BeInvincible)
                        {
                            //被命中目标做扣血处理
                            HitTargetBiont.SetReceiveAttack(curAttack, Vector3.zero, isCirticl);

                            //销毁
                            Vector3 posV3 = HitTargetBiont.GetShootTarPos();
                            if (destroyEffectObj)
                                Data.self.objectPool.SetSpawn(destroyEffectObj, posV3);
                            gameObject.SetActive(false);
                            Pool.SetRecycleOrDestroy(gameObject);
                            return;
                        }
                    }
                }
            }
        }
        else if (Physics.Raycast(myTF.position, myTF.forward, out Hit, curMoveSpeed * Tool.deltaTime, curLayMask))
        {
            // The ray is as long as this frame's travel, so a fast bullet cannot pass through a
            // collider between frames. Anything on curLayMask stops it, but only objects with a
            // Biont take damage.
            HitBiont = Hit.transform.gameObject.GetComponent<Biont>();

            if (HitBiont != null)
            {
                //被命中目标做扣血处理
                HitBiont.SetReceiveAttack(curAttack, Vector3.zero, isCirticl);
            }

            if (destroyEffectObj)
                Data.self.objectPool.SetSpawn(destroyEffectObj, myTF.position);
            Pool.SetRecycleOrDestroy(gameObject);
        }

        //变换坐标
        transform.Translate(Vector3.forward * curMoveSpeed * Tool.deltaTime);

        //速度叠加
        curMoveSpeed += Tool.deltaTime * acceleration;
    }
}
