/*
 * Animates the combo counter. Each frame it reads ChapterMgr.self.CurEnemyComboNum, keeps the last
 * positive value as the target and steps the shown number up by one until it reaches the target,
 * even after the combo drops to zero; then it hides and resets. The add flag, cleared by showDelay
 * after 0.15 s, allows one step per delay, so a jump from 0 to 5 counts 1 to 5 over about 0.75 s.
 * Each step also pulses a scale and flashes the top particle.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DoubleHit : MonoBehaviour
{
    public static int n;
    public Transform HitTF;
    public SpriteNumber hitNum;
    public Transform particle_back;
    public Transform particle_top;
    private int hitnums;
    private int maxhitnum;
    private int curhitnum;
    private bool beShowHit;

    private Tween scaletween;
    private  bool add=false;

        bool beShowBack,beShowTop;

    void OnEnable()
    {
        hitnums = maxhitnum = curhitnum = 0;
        beShowHit = add = beShowTop = false;
        HitTF.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        showDoubleHit();
        showParticleBack();

    }

    private void showDoubleHit()
    {
        hitnums = ChapterMgr.self.CurEnemyComboNum;
        if (hitnums> 0)
        {
            HitTF.gameObject.SetActive(true);
        }

        // 0<hitnums大于上次combo，播动画
        if (hitnums > 0)
        {
            maxhitnum = hitnums;
            // 开始增加连击数
            if (!beShowHit)
            {
                beShowHit = true;
                curhitnum = 0;
            }

            if (curhitnum < maxhitnum)
            {
                // 连击动画
                hitAni();
            }
        }
        else
        {
            beShowHit = false;
            if (curhitnum < maxhitnum)
            {
                hitAni();
            }
            else
            {
                curhitnum = 0;
                maxhitnum = 0;
                HitTF.gameObject.SetActive(false);
                // 清空连击

            }
        }
    }

    private void hitAni()
    {
        // Blocks further steps until showDelay clears the flag.
        if (add)
            return;

        add = true;

        StartCoroutine(showDelay());
        curhitnum++;

        if (scaletween != null)
        {
            DG.Tweening.TweenExtensions.Kill(scaletween);
        }

        hitNum.transform.localScale = new Vector3(1, 1, 1);

        hitNum.transform.GetChild(0).localScale = new Vector3(1, 1, 1);
        hitNum.transform.GetChild(1).localScale = new Vector3(1, 1, 1);
        // Steps 1 to 10 and every tenth step pulse the whole number, and other steps pulse only
        // its second child. Any running pulse is killed first, so the scale restarts from 1.
        if (curhitnum <= 10 || curhitnum % 10 == 0)
        {
            hitNum.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            scaletween = hitNum.transform.DOScale(1, 0.3f);
        }
        else
        {
            hitNum.transform.GetChild(1).localScale = new Vector3(1.5f, 1.5f, 1.5f);
            scaletween = hitNum.transform.GetChild(1).transform.DOScale(1, 0.3f);
        }

        showParticleTop();
        hitNum.setNumber(curhitnum);
    }

    IEnumerator showDelay()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(0.15f));
        add = false;
    }
    
    void showParticleBack() {
        // Called every frame: the back particle shows for 1 s and re-arms after 3 s, so it repeats
        // every 3 s while the object is enabled, whatever the combo.
        if (beShowBack)
            return;
        beShowBack = true;
        particle_back.gameObject.SetActive(true);
        StartCoroutine(showBackDelay());
        StartCoroutine(showParticleBackDelay());
    }
    IEnumerator showBackDelay() {
        yield return new WaitForSeconds(1);
        particle_back.gameObject.SetActive(false);
    }
    IEnumerator showParticleBackDelay()
    {
        yield return new WaitForSeconds(3);
        beShowBack = false;
    }
    
    void showParticleTop() {
        // Further hits are ignored while the top particle shows, which lasts 0.3 s.
        if (beShowTop)
            return;
        beShowTop = true;
        particle_top.gameObject.SetActive(true);
        StartCoroutine(showParticleTopDelay());
    }
    IEnumerator showParticleTopDelay()
    {
        yield return new WaitForSeconds(0.3f);
        beShowTop = false;
        particle_top.gameObject.SetActive(false);
    }
}
