using UnityEngine;
using System.Collections.Generic;

/// <summary>玩家角色属性配置表</summary>
public class PlayerConfigue {
    /// <summary>所有角色的血量数据</summary>
    public List<int> Hp = new List<int>();
    /// <summary>所有角色的伤害数据</summary>
    public List<int> Damage = new List<int>();
    /// <summary>最大角度</summary>
    public int MaxAngle;
    /// <summary>角度随连击的增加量</summary>
    public int AngleAddWithCombo;
    /// <summary>随后到达目标的最小距离</summary>
    public float MinDistanceOfTank;
}

/// <summary>武器属性配置表</summary>
public class WeaponConfigue
{
    /// <summary>武器Index</summary>
    public int weaponI;
    /// <summary>武器名</summary>
    public string name;
    /// <summary>武器伤害</summary>
    public List<int> Damage = new List<int>();
    /// <summary>武器攻速</summary>
    public List<float> AttackSpeed = new List<float>();
}

/// <summary>角色技能属性配置表</summary>
public class PlayerSkillConfigue
{
    /// <summary>使用所需的角度</summary>
    public int costAngle;

    /// <summary>技能CD</summary>
    public float skillCD;

    /// <summary>技能类型</summary>
    public int playerSkillType;

    /// <summary>伤害数</summary>
    public List<int> Damage = new List<int>();

    /// <summary>眩晕时间</summary>
    public List<float> StunTm = new List<float>();

    /// <summary>盾时间</summary>
    public List<int> ShieldTm = new List<int>();

    /// <summary>盾下所承受的伤害</summary>
    public List<int> ShieldReceiveDamage = new List<int>();
}
