/*
 * Drives a boss health display split into stacked bars of MaxHp each. showBossHp derives the bar
 * count, the fill of the current bar and the percentage of total health, swaps the bar and name
 * sprites, and pulses the count label when the count changes. OnEnable refills both images and
 * forces the next call to refresh the name. Update hides the object once the last reported health
 * is zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BossHp : MonoBehaviour
{
    public Image bossName;
    public Text hpB;
    public Image hpTop;
    public Image hpBottom;
    public RectTransform hpNum;
    public SpriteNumber hpLanNums;
    public Sprite[] hpImgs;
    public Sprite[] nameImg;

    private ChapterBossEnum bossEnum;
    private bool showHp;

    /// <summary>
    /// Bar count from the previous call, compared with the new count to trigger the scale pulse.
    /// </summary>
    private int _lannums;

    // 累计血量
    private int rat, curhp;

    void OnEnable()
    {
        hpBottom.fillAmount = 1f;
        hpTop.fillAmount = 1f;
        bossName.sprite = nameImg[(int)ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].bossEnum];
        showHp = true;
    }

    private void Update() {
        // curhp stays 0 until showBossHp stores a value, so an object enabled before any update
        // hides itself on its first frame.
        if (curhp<=0) {
            gameObject.SetActive(false);
        }
    }

    /// <param name="hp">boss现在血量</param>
    /// <param name="MaxHp"></param>
    /// <param name="AllMaxHp"></param>
    /// <param name="bossEnum"></param>
    public void showBossHp(int hp, int MaxHp, int AllMaxHp,ChapterBossEnum bossEnum)
    {
        // 改变boss名字
        if (this.bossEnum != bossEnum|| showHp) {
            showHp = false;
            this.bossEnum = bossEnum;
            bossName.sprite = nameImg[(int)bossEnum];
        }
        if (MaxHp<=0 || AllMaxHp <= 0) {
            print(string.Format("Boss属性有误     maxHP = {0},      AllMaxHp = {1}", MaxHp, AllMaxHp));
            return;
        }
        curhp = hp;
        if (hp <= 0) {
            gameObject.SetActive(false);
        }
        else if(!gameObject.activeSelf) {
            gameObject.SetActive(true);
            bossName.sprite = nameImg[(int)bossEnum];
        }

        // With MaxHp 1000 and AllMaxHp 3000, hp 2500 gives 3 bars, rat 50 and 83%. hp 3000 gives 4
        // bars, rat 0 and 100%, so the label shows 3.
        int lannums = hp / MaxHp + 1;
        if (lannums < 1)
            lannums = 1;

        if (_lannums != lannums)
            hpNum.DOScale(1.2f, 0.2f).OnComplete(() => {
                hpNum.DOScale(1f, 0.2f);
            });
        _lannums = lannums;

        gameObject.SetActive(true);
        rat = hp % MaxHp * 100 / MaxHp;  //相对于外层副本的血量比
        if (rat <= 0)
            rat = 0;

        int ratba = (int)(((float)hp / AllMaxHp) * 100);   //相对于总血量比
        hpB.text = ratba + "%";
        hpLanNums.setNumber(lannums == 1 ? 1 : ratba == 100 && rat == 0 ? lannums - 1 : lannums);


        // 剩余血量等于血槽数
        if (lannums == 1)
        {
            hpBottom.fillAmount = 1f * rat / 100f;
            hpTop.gameObject.SetActive(false);
        }
        else
        {
            hpTop.gameObject.SetActive(true);
            // 优先显示顶部
            hpTop.fillAmount = 1f * rat / 100f;
            // 最后一片
            hpBottom.fillAmount = 1f;
            // 顶部的变底部，底部的更新为当前血量
            hpTop.sprite = getHpSprite(lannums);
            hpBottom.sprite = getHpSprite(lannums - 1);
        }
    }

    Sprite getHpSprite(int nums) {
        nums--;
        // Bars 1 to 4 map to indices 0 to 3, then bars 5, 6, 7 and onward cycle through indices 4,
        // 5, 3, so hpImgs needs six sprites once more than four bars occur.
        int td=nums > 3? nums % 3 + 3: nums;
        return hpImgs[td];
    }
}
