/*
 * Groups flag monsters under a captain. Enabling a main monster raises Data.self.curFlagNum and
 * registers the monster under that number. A follower enabled after it takes the current number,
 * becomes invincible and fetches that captain. Until the captain's isDissolve is true, followers
 * refuse adsorption and bubbles. The captain dissolves when it is adsorbed, bubbled, disabled or
 * enters Dead.
 */
using UnityEngine;

public class MonsterFlag : Enemy
{
    public bool isMainFlgMonster;
    [System.NonSerialized]
    public MonsterFlag captain;
    private int curFlagNum;

    public bool isDissolve;

    protected override void SubOnEnable()
    {
        isDissolve = false;
        if (isMainFlgMonster)
        {
            curFlagNum = ++Data.self.curFlagNum;
            Data.self.setFlagMonster(curFlagNum, this);
        }
        else
        {
            // A follower joins the most recently registered main monster, so a group's main
            // monster must be enabled before its followers.
            curFlagNum = Data.self.curFlagNum;
            this.BeInvincible = true;
            captain = Data.self.getFlagMonster(curFlagNum);
        }

        base.SubOnEnable();
    }

    /// <summary>
    /// Every hurt type only turns the monster red; no debuff is applied.
    /// </summary>
    protected override void SetHurtTypeBuff(HurtType hurtType, Vector3 force, float debuffTm)
    {
        SetTurnRed();
    }

    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        if (isMainFlgMonster)
        {
            isDissolve = true;
        }
        else
        {
            if (!captain.isDissolve) return false;
        }
        return base.GetIsCanBeAdsorption(tornado);
    }

    public override bool CreateBubble()
    {
        if (isMainFlgMonster)
        {
            isDissolve = true;
        }
        else
        {
            if (!captain.isDissolve) return false;
        }
        return base.CreateBubble();
    }

    protected override void SubDisable()
    {
        if (isMainFlgMonster)
        {
            isDissolve = true;
        }
    }
}
