/*
 * Stat comparison view. showDetials draws current and next-level attack, durability and fight
 * power, with bars scaled against the last role in the property table at MaxLevel. At MaxLevel,
 * maxLevelTF replaces the next-level column.
 */
using UnityEngine.UI;
using UnityEngine;

public class PropertyDetials : MonoBehaviour
{
    public SortCompent sortCompent;
    public Transform roleNowTF;
    public Image nowAttackFill;
    public Text nowAttackNum;
    public Image nowWearFill;
    public Text nowWearNum;
    public SpriteNumber nowPowerNum;

    public Transform roleNextTF;
    public Image nextAttackFill;
    public Text nextAttackNum;
    public Image nextWearFill;
    public Text nextWearNum;
    public SpriteNumber nextPowerNum;

    public Transform maxLevelTF;


    /// <summary>
    /// Plays the level-up sound each time the view is enabled.
    /// </summary>
    void OnEnable()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Down);
    }
    
    public void showDetials(RoleType roleType, int roleI)
    {
        Data.PlayerProperty[] propertys = roleType == RoleType.PLAYER ? Data.self.PlayerPropertys : Data.self.FollowCPropertys;
        int roleCount = roleType == RoleType.PLAYER ? Data.MaxPlayer : Data.MaxFollowC;
        // Example: if the last role has BaseHp 100 and HpAddWithLevel 10, MaxLevel 20 gives
        // maxHealth 300; a role with BaseHp 80 and 5 per level, at level 4, has nowWear 100 and a
        // bar of about 0.33.
        int maxHealth = (int)propertys[roleCount - 1].BaseHp + (int)propertys[roleCount - 1].HpAddWithLevel * RoleCostData.self.MaxLevel;
        float maxAttack = RoleCostData.self.getRoleAttack(roleType, roleCount - 1, RoleCostData.self.MaxLevel);
        sortCompent.showSort(roleType, roleI);

        //now
        int nowLevel = GameDataSave.GetLevel(roleType, roleI);
        int nowWear = (int)propertys[roleI].BaseHp + (int)propertys[roleI].HpAddWithLevel * nowLevel;
        float nowAttack = RoleCostData.self.getRoleAttack(roleType, roleI, nowLevel);
        float attackPercent = nowAttack / maxAttack;
        nowAttackFill.fillAmount = attackPercent;
        nowAttackNum.text = ((int)(nowAttack)).ToString();
        // Multiplying by 1f avoids integer division, which would make every bar below full read 0.
        nowWearFill.fillAmount = 1f * nowWear / maxHealth;
        nowWearNum.text = nowWear.ToString();
        nowPowerNum.setNumber(RoleCostData.self.getRoleFight(roleType, roleI, nowLevel));


        //next
        int nextLevel = nowLevel+1;
        // Returns here at MaxLevel, leaving the next-level fields as last drawn but hidden.
        if (GameDataSave.GetLevel(roleType, roleI) >= RoleCostData.self.MaxLevel)
        {
            nextLevel = RoleCostData.self.MaxLevel;
            maxLevelTF.gameObject.SetActive(true);
            roleNextTF.gameObject.SetActive(false);
            return;
        }
        else
        {
            maxLevelTF.gameObject.SetActive(false);
            roleNextTF.gameObject.SetActive(true);
            float nextAttack = RoleCostData.self.getRoleAttack(roleType, roleI, nextLevel);
            float percent = nextAttack / maxAttack;
            nextAttackFill.fillAmount = percent;
            nextAttackNum.text = ((int)(nextAttack)).ToString();

            // Truncated to whole numbers like the current value, then kept as a float so the ratio
            // below divides as floats.
            float nextWear = (int)propertys[roleI].BaseHp + (int)propertys[roleI].HpAddWithLevel * nextLevel;
            percent = nextWear / maxHealth;
            nextWearFill.fillAmount = percent;
            nextWearNum.text = ((int)(nextWear)).ToString();

            nextPowerNum.setNumber(RoleCostData.self.getRoleFight(roleType, roleI, nextLevel));
        }
    }
}
