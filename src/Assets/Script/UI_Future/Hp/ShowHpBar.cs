/*
 * Per-Biont holder of a pooled BiontHp. OnInit spawns one from Data.self.uiPool only when none is
 * held and configures it hidden with the warning sprite. ChangeBloodBar shows the bar and records
 * the time, UpdateBloodBar hides it ShowTime seconds later, and SetDispose returns it to the pool.
 */
using UnityEngine;

/// <summary>
/// ui显示Hp
/// </summary>
[System.Serializable]
public class ShowHpBar {
    [System.NonSerialized]
    public GameObject MyHPTF;
    [System.NonSerialized]
    public BiontHp bh;
    private float showTime;
    public float hpBarHeight = 10f;
    public float ShowTime = 2f;
    [Range(0,1)]
    public float HpWarningNum = 0.2f;//血量红名变0.2左右

    public void OnInit(Biont biont,int maxHp) {
        //从池内拿出一个出血条预制体给当前血条
        if (MyHPTF==null || bh==null ) {
            MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, biont.bodyCenterV3, Quaternion.identity, null, true);
            bh = MyHPTF.GetComponent<BiontHp>();
        }
        bh.setFatherTF(biont, this.hpBarHeight,maxHp, HpWarningNum);
        // These lines run after setFatherTF, so they override its normal sprite and visible
        // images.
        bh.HpIma.sprite = bh.HpSprite[1];
        bh.HpMutipleIma.gameObject.SetActive(false);
        bh.FlashIma.gameObject.SetActive(false);
        bh.Hp.gameObject.SetActive(false);
    }

    /// <summary>
    /// 激活血条
    /// </summary>
    public void ChangeBloodBar()
    {
        if (bh)
        {
            bh.Hp.gameObject.SetActive(true);

            //记录激活时间
            showTime = Time.time;
        }
    }

    /// <summary>
    /// 间隔性消失UI
    /// </summary>
    public void SetBloodDisappear()
    {
        if (bh)
            bh.Hp.gameObject.SetActive(false);
    }

    /// <summary>
    /// 记录血条的显示时间，超时设置为不激活
    /// </summary>
    public void UpdateBloodBar()
    {
        // A showTime of 0 means the bar was never shown, so nothing is hidden before the first
        // ChangeBloodBar; a ShowTime of -1 hides the bar on every call.
        if ((showTime != 0 && Time.time - showTime >= ShowTime) ||ShowTime ==-1 )
        {
            if (MyHPTF && bh)
                bh.Hp.gameObject.SetActive(false);
        }
    }

    public void SetDispose()
    {
        if (MyHPTF)
            Pool.SetRecycleOrDestroy(MyHPTF);
        MyHPTF = null;
        bh = null;
    }
}
