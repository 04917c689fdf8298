/*
 * Drives the flying stage's two one-shot overlays: an opening animation and a boss-approach
 * warning. SetShowFlyStart or SetShowBossComeWarn switches an overlay on, and Update switches it
 * off once its Animator has played the current layer-0 state once. OnEnable starts both hidden.
 * The warning also sets the boss picture on each RawImage from the selected chapter's boss and
 * plays a warning sound.
 */
using UnityEngine;
using DG.Tweening;
using LitJson;
using LCMsg;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FlyRunPanel : MonoBehaviour
{
    //飞行关游戏开始动画
    public GameObject flyStart;
    public Animator flyStartAni;
    //飞行关boss即将到来的动画
    public GameObject flyBossComeWarn;
    public Animator flyBossComeWarnAni;
    //boss图片
    public RawImage[] bossRaws;
    public Texture[] bossTexs;

    void OnEnable()
    {
        flyStart.SetActive(false);
        flyBossComeWarn.SetActive(false);
    }

    void Update()
    {
        //开始出现动画
        if (flyStart && flyStart.activeSelf && flyStartAni)
        {
            AnimatorStateInfo info = flyStartAni.GetCurrentAnimatorStateInfo(0);
            // normalizedTime reaches 1 after the state has played once from start to end, so the
            // overlay hides right after one full play.
            if (info.normalizedTime >= 1f)
            {
                flyStart.SetActive(false);
            }
        }
        //boss即将到来的动画
        if (flyBossComeWarn && flyBossComeWarn.activeSelf && flyBossComeWarnAni)
        {
            AnimatorStateInfo info = flyBossComeWarnAni.GetCurrentAnimatorStateInfo(0);
            if (info.normalizedTime >= 1)
            {
                flyBossComeWarn.SetActive(false);
            }
        }
    }

    //出现飞行关start动画
    public void SetShowFlyStart()
    {
        if (flyStart)
        {
            flyStart.SetActive(true);
        }
    }

    //出现boss即将到来的动画
    public void SetShowBossComeWarn()
    {
        // Boss_LJT chapters use the first texture and every other boss uses the second, so
        // bossTexs needs two entries.
        if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].bossEnum == ChapterBossEnum.Boss_LJT)
        {
            SetTexture(bossTexs[0]);
        }
        else
        {
            SetTexture(bossTexs[1]);
        }
        if (flyBossComeWarn)
        {
            flyBossComeWarn.SetActive(true);
        }
        //音效
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_SkyBossWarn);
    }

    //设置图片
    private void SetTexture(Texture tex)
    {
        for (int i = 0; i < bossRaws.Length; i++)
        {
            bossRaws[i].texture = tex;
        }
    }
}
