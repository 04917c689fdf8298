/*
 * Loads game configuration from XML text assets in Resources into static lists when Awake runs,
 * and publishes the instance through self. One XmlDocument is reused for every file. The role file
 * yields one PlayerConfigue, Weapon_1 to Weapon_5 give one WeaponConfigue each, and Skill_1 to
 * Skill_3 give one PlayerSkillConfigue each. Root attributes fill the scalar fields, and each
 * level child appends one entry to every per-level list. Index k of those lists therefore matches
 * the k-th level element in document order.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml; //引用Xml相关的程序集
using UnityEngine;

public class ReadXml : MonoBehaviour
{
    #region 全数据
    public static List<PlayerConfigue> All_Player_Datas = new List<PlayerConfigue>(); //玩家数据集
    public static List<WeaponConfigue> All_Weapon_Datas = new List<WeaponConfigue>(); //武器数据集
    public static List<PlayerSkillConfigue> All_PlayerSkill_Datas = new List<PlayerSkillConfigue>(); //玩家技能数据集
    #endregion

    public static ReadXml self;
    void Awake()
    {
        self = this;
        loadXML(); //加载Xml
    }

    void loadXML()
    {
        XmlDocument xml = new XmlDocument();
        // A null resolver stops LoadXml from fetching external DTDs or entities.
        xml.XmlResolver = null;

        //---玩家配置
        All_Player_Datas.Clear();
        // If an asset is missing, Resources.Load returns null and .text throws. A missing or
        // non-numeric attribute makes int.Parse throw. Either failure aborts all loading after it.
        TextAsset textAsset = Resources.Load("AllDatas/RoleDatas/role_1") as TextAsset;
        xml.LoadXml(textAsset.text);
        XmlElement XE = xml.DocumentElement;
        XmlNodeList XNL = XE.SelectNodes("level");
        PlayerConfigue playerConfigue = new PlayerConfigue();
        playerConfigue.MaxAngle = int.Parse(XE.GetAttribute("MaxAngle"));
        playerConfigue.AngleAddWithCombo = int.Parse(XE.GetAttribute("AngleAddWithCombo"));
        playerConfigue.MinDistanceOfTank = int.Parse(XE.GetAttribute("MinDistanceOfTank"));
        foreach (XmlElement xe in XNL)
        {
            playerConfigue.Hp.Add(int.Parse(xe.GetAttribute("Hp")));
            playerConfigue.Damage.Add(int.Parse(xe.GetAttribute("Damage")));
        }
        All_Player_Datas.Add(playerConfigue);

        //---武器配置
        All_Weapon_Datas.Clear();
        // Files are numbered from 1, so list index i-1 holds Weapon_i. The id attribute is stored
        // but does not decide the order.
        for (int i = 1; i <= 5; ++i)
        {
            textAsset = Resources.Load("AllDatas/WeaponDatas/Weapon_" + i) as TextAsset;
            xml.LoadXml(textAsset.text);
            XE = xml.DocumentElement;
            WeaponConfigue weaponConfigue = new WeaponConfigue();
            weaponConfigue.weaponI = int.Parse(XE.GetAttribute("id"));
            weaponConfigue.name = XE.GetAttribute("name");
            XNL = XE.SelectNodes("level");
            foreach (XmlElement xe in XNL)
            {
                weaponConfigue.Damage.Add(int.Parse(xe.GetAttribute("hurt")));
                // Float values parse with InvariantCulture, so 0.5 reads the same on any device
                // locale. The int fields use the current culture.
                weaponConfigue.AttackSpeed.Add(float.Parse(xe.GetAttribute("attack_speed"), CultureInfo.InvariantCulture));
            }
            All_Weapon_Datas.Add(weaponConfigue);
        }

        //---玩家技能配置
        All_PlayerSkill_Datas.Clear();
        for (int i = 1; i <= 3; ++i)
        {
            textAsset = Resources.Load("AllDatas/SkillDatas/Skill_" + i) as TextAsset;
            xml.LoadXml(textAsset.text);
            XE = xml.DocumentElement;
            PlayerSkillConfigue skillConfigue = new PlayerSkillConfigue();
            skillConfigue.costAngle = int.Parse(XE.GetAttribute("costAngle"));
            skillConfigue.skillCD = float.Parse(XE.GetAttribute("skillCD"), CultureInfo.InvariantCulture);
            skillConfigue.playerSkillType = int.Parse(XE.GetAttribute("SkillType"));
            XNL = XE.SelectNodes("level");
            foreach (XmlElement xe in XNL)
            {
                skillConfigue.Damage.Add(int.Parse(xe.GetAttribute("Damage")));
                // StunTm and ShieldTm are parsed as int, so their attributes must be whole
                // numbers.
                skillConfigue.StunTm.Add(int.Parse(xe.GetAttribute("StunTm")));
                skillConfigue.ShieldTm.Add(int.Parse(xe.GetAttribute("ShieldTm")));
                skillConfigue.ShieldReceiveDamage.Add(int.Parse(xe.GetAttribute("ShieldReceiveDamage")));
            }
            All_PlayerSkill_Datas.Add(skillConfigue);
        }
    }
}
