/*
 * A pickup that a magnet can pull toward FollowC and that takes effect when a collider tagged
 * Player touches it. While the pickup is registered in Data's attract list, SetBeAttract can stop
 * its path movement, drop its acceleration, unregister it and make UpdateLogic home in each frame.
 * isDead ensures that SetEffect runs once per life.
 */
using UnityEngine;

public class Props : ObjectBase , IAttract{
    public PropType propType;
    private bool isBeAttract;

    public float attractSpeed;

    [KV.VisibilityWithEnum("propType", true , new int[] { (int)PropType.Accelerate })]
    public float accelerateTm;

    [KV.VisibilityWithEnum("propType", true , new int[] { (int)PropType.Shield })]
    public float shieldTm;
    [KV.VisibilityWithEnum("propType", true , new int[] { (int)PropType.Shield })]
    public int shieldVal;

    [KV.VisibilityWithEnum("propType", true, new int[] { (int)PropType.Magnet })]
    public float attractTm = 10;

    public enum PropType
    {
        Accelerate,
        Shield,
        Magnet,
        Shotgun,
        Gem,
    }

    public AudioClip propAC;

    protected override void OnInit()
    {
        isBeAttract = false;
        // Registered on each init so a magnet can find it. OnDispose and SetBeAttract remove it
        // again.
        Data.self.AddToAttract(this);
    }

    protected override void OnDispose()
    {
        Data.self.RemoveFromAttract(this);
    }

    protected override void UpdateLogic()
    {
        if (isBeAttract)
        {
            // Moves at most attractSpeed times the frame time toward FollowC's body centre, so it
            // never overshoots.
            myTF.position = Vector3.MoveTowards(myTF.position, FollowC.self.bodyCenterV3, attractSpeed * Tool.deltaTime);
        }
    }

    public void SetBeAttract()
    {
        // Repeated calls are ignored. SetTargetDead is skipped while isAccelerate is set.
        if (isBeAttract) return;
        if(!isAccelerate) movePathControl.SetTargetDead();
        isAccelerate = false;
        isBeAttract = true;
        Data.self.RemoveFromAttract(this);
    }
    public Vector3 GetPos()
    {
        return myTF.position;
    }
    protected override bool GetIsCanDoubleSpeed()
    {
        // A prop that is already being attracted refuses the double speed.
        return !isBeAttract;
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !isDead)
        {
            isDead = true;
            SetEffect();
            if (propAC)
            {
                SoundEffectMgr.self.SetPlayEffectAC(propAC);
            }
            gameObject.SetActive(false);
        }
    }

    void SetEffect()
    {
        switch (propType)
        {
            case PropType.Accelerate:
                FlyShootModel.self.SetAccelerateMode(true, accelerateTm);
                break;
            case PropType.Magnet:
                FollowC.self.SetAttract(attractTm);
                break;
            case PropType.Shield:
                FollowC.self.SetShield(shieldTm, shieldVal);
                break;
            case PropType.Shotgun:
                break;
            case PropType.Gem:
                LItemManager.Instance.AddItem(1, 1);
                break;
        }
    }


    public void SetDouble(float speedAdd)
    {
        SetDoubleSpeed(speedAdd);
    }
}
