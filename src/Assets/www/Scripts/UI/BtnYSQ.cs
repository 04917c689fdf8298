/*
 * Red-packet button run as a state machine in Update. State 0 resets the Open flag, 1 waits for a
 * click, 2 starts a 0.5 s move to the parent's anchored position, 5 waits for that tween, 3 shows
 * the particle, and 4 waits for the RedParket_Open clip to finish. It then restores the start
 * position, hides the effects, returns to 0 and opens PanelGiftYSQ.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BtnYSQ : MonoBehaviour
{
    public RectTransform partentTrans;
    public RectTransform trans;
    public Transform background;
    public Transform openParticle;
    public Animator myAnimator;
    public AnimatorStateInfo animatorStateInfo;
    [NonSerialized]
    public bool beShowYSQBtn;
    int state = 0;
    Vector2 initPos;
    void Awake()
    {
        // Captured once here, so each reset returns the button to the position it had when first
        // loaded.
        initPos = new Vector2(trans.anchoredPosition.x, trans.anchoredPosition.y);
        EventTriggerListener.Get(this.gameObject).onClick = this.OnButtonClick;
        beShowYSQBtn = ShowGiftBox.self.beShowGiftYSQBtn();
    }

    void OnEnable()
    {
        state = 0;
        openParticle.gameObject.SetActive(false);
        background.gameObject.SetActive(false);

        // On the channel flagged by JudgeChannel, the button hides itself right after enabling.
        if (AldeniaManager.GetInstance.JudgeChannel())
        {
            gameObject.SetActive(false);
            return;
        }
    }

    void Update()
    {
        if (state == 0)
        {
            myAnimator.SetBool("Open", false);
            state = 1;
        }
        else if (state == 2)
        {
            state = 5;
            SetMove();
        }
        else if (state == 3)
        {
            openParticle.gameObject.SetActive(true);
            state = 4;
        }
        else if (state == 4)
        {
            animatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
            if (animatorStateInfo.IsName("RedParket_Open") && animatorStateInfo.normalizedTime >= 1f)
            {
                state = 0;
                openParticle.gameObject.SetActive(false);
                background.gameObject.SetActive(false);
                trans.anchoredPosition = new Vector2(initPos.x, initPos.y);
                PanelGiftYSQ.OpenPanel();
            }
        }
    }

    public void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == gameObject)
        {
            SetOpen();
        }
    }

    public void SetOpen()
    {
        // Clicks in any other state are ignored, so one press runs exactly one opening sequence.
        if (state != 1)
        {
            return;
        }
        state = 2;

        if (PanelTeach.bePanelActive())
        {
            if (PanelTeach.self.teachEnum == TeachEnum.Teach_YSQ)
            {
                PanelTeach.self.SetEndTeach(TeachEnum.Teach_YSQ);
            }
        }
        background.gameObject.SetActive(true);
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Open_ReadPacket);
    }

    void SetMove()
    {
        trans.DOAnchorPos(new Vector2(partentTrans.anchoredPosition.x, partentTrans.anchoredPosition.y), 0.5f).OnComplete(() =>
        {
            // Runs from the tween callback, the only path from state 5 to state 3.
            state = 3;
            myAnimator.SetBool("Open", true);
        });
    }

}
