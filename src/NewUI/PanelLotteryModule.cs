/*
 * Runs a spin-the-wheel lottery laid out in 60-degree sectors. StartLottery checks the daily limit
 * and pays the current tier's cost. DealStartLotteryLogic then picks the reward in CalcReward and
 * starts the wheel, and Update drives a state machine: reset to zero, accelerate, hold top speed,
 * slow down, and finally decelerate at a constant rate so the wheel stops near the chosen angle,
 * where RotateEnd grants the reward. Per-day and lifetime draw counts, the first-draw flag and the
 * daily limit counter persist in PlayerPrefs. The cost tier depends on draws made today, and the
 * reward odds depend on lifetime draws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LotteryModuleRewardItem
{
    public ItemEnum itemType;

    public int getNum;

    /// <summary>
    /// Weight used while fewer than 3 lifetime draws came before this one; CalcReward also skips
    /// any entry whose value here is 0, in every tier.
    /// </summary>
    public int getRate;

    /// <summary>
    /// Weight used when 3 to 5 lifetime draws came before; getRate_I6 covers 6 and more.
    /// </summary>
    public int getRate_I5;

    public int getRate_I6;
}

[Serializable]
public class LotteryModuleNeedItem
{
    public PayTypeEnum itemType;

    public int needNum;

    /// <summary>
    /// Today's draw count below which this tier's cost applies; RefreshLotteryNeed takes the first
    /// tier whose needTime is above today's count.
    /// </summary>
    public int needTime;
}

/// <summary>
/// 幸运大转盘
/// </summary>
public class PanelLotteryModule : MonoBehaviour
{
    public const string panelName = "PanelLotteryModule";
    public static PanelLotteryModule self;
    public Transform mRotateObj;
    public ShowCostBtn costBtnTF;
    public Animator lotteryStartAni;
    //PanelBasic-PanelLotteryModule/Back
    public GameObject btnBack;
    //PanelBasic-PanelLotteryModule/LotteryStart/btnStart
    public GameObject btnStart;

    public AudioClip lotteryOpenAudioClip;

    public AudioClip lotteryLoopAudioClip;

    public AudioClip lotteryEndAudioClip;

    public AudioClip lotteryGetAudioClip;

    /// <summary>
    /// Indexed by reward index: entry i is won when the wheel stops after turning about 60*i
    /// degrees, mod 360.
    /// </summary>
    public List<LotteryModuleRewardItem> rewardShown = new List<LotteryModuleRewardItem>();

    public List<LotteryModuleNeedItem> needShown = new List<LotteryModuleNeedItem>();

    public Text limitNum;    //当前剩余抽奖次数

    /// <summary>
    /// True while the Enter animation plays; StartLottery and OnClose refuse to act until
    /// UpdateLotteryAni clears it.
    /// </summary>
    private bool bePlayeEnterAni = false;

    /// <summary>
    /// Current spin phase; Update does nothing while it is None.
    /// </summary>
    private RotateState mState = RotateState.None;

    private float mInitSpeed = 0f;

    /// <summary>
    /// Together with mAccelerate, in degrees per second and degrees per second squared: from rest
    /// the wheel reaches 1800 after about 1.67 seconds.
    /// </summary>
    private float mMaxSpeed = 1800f;

    private float mAccelerate = 1080f;

    /// <summary>
    /// Current angular speed; CalcReward resets it to mInitSpeed before each spin.
    /// </summary>
    private float _rotateSpeed = 360f;

    /// <summary>
    /// Target turn in degrees, mod 360, chosen within 20 degrees of the reward sector's centre.
    /// </summary>
    private float rotateAngle;

    private float adjustAccelerate;

    private float mKeepSpeedTime = 0.2f;

    private float mTotalTime = 0f;

    private float _tmpRotateTime = 0f;

    private float _tmpAngle = 0f;

    private float fixSpeedFrom = 0f;

    private float fixSpeedTo = 0f;

    private float fixSpeedAccelerate = 0f;

    private float fixSpeedTimeTotal = 0f;

    private float fixSpeedUseTime = 0f;

    private int mRewardIndex = 0;

    /// <summary>
    /// True when enable detected a new date; the first draw then records that date in curDataTime.
    /// </summary>
    private bool beFirstLottery;

    /// <summary>
    /// Date string last copied from AldeniaManager.dataTime and persisted, so today's draw count
    /// restarts when the date changes.
    /// </summary>
    private string curDataTime = "0";

    /// <summary>
    /// Draws made on curDataTime's date; this count selects the cost tier.
    /// </summary>
    private int getHasLotteryNum;

    private int lotteryNeedIndex;

    /// <summary>
    /// Lifetime draw count; this count selects which weight column CalcReward uses.
    /// </summary>
    private int allGetLotteryNumSum;

    /// <summary>
    /// Persisted flag; the very first lottery ever always yields reward index 4.
    /// </summary>
    private bool beHasGetFirstLottery;

    //当前次数
    private static int lotteryLimitNum = 0;

    /// <summary>
    /// Holds DateTime.DayOfYear as a float; a different value on enable zeroes lotteryLimitNum.
    /// </summary>
    private static float lastLotteryDayTm = 0f;  //每日抽奖重置 

    private Vector3 keepEler;

    /// <summary>
    /// Sector under the reading, computed as int(z/60); each change plays the loop sound.
    /// </summary>
    private int loopIndex = 0;



    //判断是否打开
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Finds the panel through UiMgr on first use and caches it in self before showing it.
    /// </summary>
    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform panelTF = UiMgr.self.GetPanel(panelName);
            if (panelTF)
            {
                self = panelTF.GetComponent<PanelLotteryModule>();
            }
        }
        self.ShowPage();
    }
    //打开一次幸运大转盘
    public static void SetPaymentFailLottery() {

    if (!AldeniaManager.GetInstance.RandomControl)
            return;
        // The int overload excludes its upper bound, so rand is 1..99 and the panel opens with
        // 49-in-99 odds, only if it is not already open.
        int rand = UnityEngine.Random.Range(1, 100);
        if (rand<50)
        {
            if (!PanelLotteryModule.bePanelActive())
                PanelLotteryModule.OpenPanel();
        }
       
    }



    #region 生命周期

    private void Awake()
    {
        // The default is "0", the same value CheckBeFirstLotteryInDay treats as an unset date.
        curDataTime = PlayerPrefs.GetString("curDataTime_Lottery", string.Empty + "0");
        getHasLotteryNum = PlayerPrefs.GetInt("getHasLotteryNum", 0);
        allGetLotteryNumSum = PlayerPrefs.GetInt("allGetLotteryNumSum", 0);
        EventTriggerListener.Get(btnBack).onClick = OnButtonClick;
        EventTriggerListener.Get(btnStart).onClick = OnButtonClick;
        beHasGetFirstLottery = PlayerPrefs.GetInt("beHasGetFirstLottery", 0) != 0;
    }

    private void OnEnable()
    {
        // Pushes a close action onto the shared list; OnDisable removes whichever entry is last.
        UiMgr.self.PanelAction.Add(delegate
        {
            this.OnClose();
        });
        UiDepth.self.SetPanelDepthOrder(base.gameObject);
        // Order matters: the day check may zero getHasLotteryNum before RefreshLotteryNeed uses it
        // to pick the cost tier.
        beFirstLottery = CheckBeFirstLotteryInDay();
        RefreshLotteryNeed();
        PlayerEnterAni();
        SoundEffectMgr.self.SetPlayEffectAC(lotteryOpenAudioClip);
        // Every open puts the wheel at zero, so the first Reset phase ends on its first frame.
        mRotateObj.localEulerAngles = new Vector3(0f, 0f, 0f);
        _tmpAngle = 0f;
        // Reloads the daily counter, zeroing it on a new day of the year, before updateLimitNum
        // displays it.
        GetLotteryLimitNum();
        updateLimitNum();
    }

    private void OnDisable()
    {
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
        UiDepth.self.RemovePanelDepthOrder();
    }

    void updateLimitNum()
    {
        //开启抽奖限制
        if (InitSet.self.LimitLuckNum > 0)
        {
            // With LimitLuckNum 5 and 2 draws used, the label offers 3 more; a limit of 0 or below
            // hides the label.
            if (CheckLotteryLimitNum())
            {
                limitNum.text = "今日抽奖次数已达上限";
            }
            else
            {
                limitNum.text = "今日还可抽奖" + (InitSet.self.LimitLuckNum - lotteryLimitNum).ToString() + "次";
            }

            limitNum.gameObject.SetActive(true);
        }
        else {
            limitNum.gameObject.SetActive(false);
        }
    
    }

    private void OnButtonClick(GameObject obj)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (obj == btnBack)
        {
            OnClose();
        }
        else if (obj == btnStart)
        {
            StartLottery();
        }
    }

    #endregion 生命周期

    private void PlayerEnterAni()
    {
        bePlayeEnterAni = true;
        if (lotteryStartAni)
        {
            lotteryStartAni.enabled = true;
            lotteryStartAni.Play("Enter", -1, 0f);
        }
    }

    private void UpdateLotteryAni()
    {
        if (lotteryStartAni == null || !lotteryStartAni.enabled || !bePlayeEnterAni)
        {
            return;
        }
        AnimatorStateInfo animatorStateInfo = lotteryStartAni.GetCurrentAnimatorStateInfo(0);
        if (bePlayeEnterAni && animatorStateInfo.IsName("Enter"))
        {
            if (animatorStateInfo.normalizedTime >= 1f)
            {
                bePlayeEnterAni = false;
            }
        }
    }

    private bool CheckBeFirstLotteryInDay()
    {
        // Returns false when the stored date equals the manager's date or the manager's date is
        // the unset "0"; otherwise it is a new date and today's draw count restarts at 0.
        if (curDataTime.Equals(AldeniaManager.GetInstance.dataTime) || AldeniaManager.GetInstance.dataTime.Equals(string.Empty + "0"))
        {
            return false;
        }
        if (getHasLotteryNum != 0)
        {
            getHasLotteryNum = 0;
            PlayerPrefs.SetInt("getHasLotteryNum", getHasLotteryNum);
        }
        return true;
    }

    private void ShowPage()
    {
        base.gameObject.SetActive(true);
    }

    public void OnClose()
    {
        // Closing is refused while mState is not its zero value or the enter animation is still
        // running.
        if (mState != 0 || bePlayeEnterAni)
        {
            return;
        }
        base.gameObject.SetActive(false);
    }

    public void StartLottery()
    {
        if (mState != 0 || bePlayeEnterAni)
        {
            return;
        }
        // Cost tier chosen by the last RefreshLotteryNeed call; needShown must not be empty.
        LotteryModuleNeedItem lotteryModuleNeedItem = needShown[lotteryNeedIndex];

        // The daily limit is checked before any payment, so a player at the cap is not charged.
        if (CheckLotteryLimitNum())
        {
            UiMgr.self.panelShowTips.ShowWordTips("今日抽奖次数已达上限");
            return;
        }

        if (lotteryModuleNeedItem.needNum == 0)
        {
            DealStartLotteryLogic();
            return;
        }
        // UseItem takes the cost and a log record; if it fails, the purchase tips panel opens (id
        // 53 for diamonds, 51 otherwise), and the cost is retried only after PaySuccess.
        if (LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(lotteryModuleNeedItem.itemType), lotteryModuleNeedItem.needNum, LogData.Get(LPayReason.ActBuy, 44, 1)))
        {
            DealStartLotteryLogic();
            return;
        }
        int rmbTipsId = ((lotteryModuleNeedItem.itemType != PayTypeEnum.Diamond) ? 51 : 53);
        PanelRMBTips.OpenPanel(rmbTipsId, 44, delegate(PayResultCode payResult)
        {
            if (payResult == PayResultCode.PaySuccess && LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(lotteryModuleNeedItem.itemType), lotteryModuleNeedItem.needNum, LogData.Get(LPayReason.ActBuy, 44, 1)))
            {
                DealStartLotteryLogic();
            }
        });
    }

    private void RefreshLotteryNeed()
    {

        // Defaults to the last tier, which is used once today's draws reach every needTime.
        // Example: with needTime 1, 3, 99 and 2 draws today, index 1 is picked.
        lotteryNeedIndex = needShown.Count - 1;
        for (int i = 0; i < needShown.Count; i++)
        {
            if (getHasLotteryNum < needShown[i].needTime)
            {
                lotteryNeedIndex = i;
                break;
            }
        }
        if (costBtnTF != null)
        {
            // A zero cost shows the free label instead of the item and amount.
            if (needShown[lotteryNeedIndex].needNum == 0)
            {
                costBtnTF.SetCostText("本次免费");
            }
            else
            {
                costBtnTF.setShowBtn(needShown[lotteryNeedIndex].itemType, needShown[lotteryNeedIndex].needNum);
            }
        }
    }

    private void DealStartLotteryLogic()
    {
        //进行抽奖
        AddLotteryLimitNum();
        // The draw counts against the daily limit as the spin starts, so the label updates at
        // once.
        updateLimitNum();
        // CalcReward runs before allGetLotteryNumSum is incremented, so its odds use the count of
        // earlier draws.
        CalcReward();
        _tmpRotateTime = 0f;
        mTotalTime = 0f;
        // Reset first spins the wheel back to zero before it accelerates, so every spin is
        // measured from the same angle.
        mState = RotateState.Reset;
        loopIndex = 0;
        if (beFirstLottery)
        {
            beFirstLottery = false;
            curDataTime = AldeniaManager.GetInstance.dataTime;
            PlayerPrefs.SetString("curDataTime_Lottery", string.Empty + curDataTime);
        }
        getHasLotteryNum++;
        PlayerPrefs.SetInt("getHasLotteryNum", getHasLotteryNum);
        allGetLotteryNumSum++;
        PlayerPrefs.SetInt("allGetLotteryNumSum", allGetLotteryNumSum);
        if (lotteryStartAni)
        {
            lotteryStartAni.enabled = true;
            lotteryStartAni.Play("StartLottery", -1, 0f);
        }
        // Seeds the real-time fallback in Update for frames where Time.deltaTime is 0.
        lasttime = Time.realtimeSinceStartup;
    }

    private void CalcReward()
    {
        // Int overload, so randValue is a whole number from 1 to 99.
        float randValue = UnityEngine.Random.Range(1, 100);
        float rateSum = 0f;
        int rewardIndex = 0;
        if (!beHasGetFirstLottery)
        {
            beHasGetFirstLottery = true;
            PlayerPrefs.SetInt("beHasGetFirstLottery", (!beHasGetFirstLottery) ? 0 : 1);
            rewardIndex = 4;
        }
        else
        {
            // Cumulative weights: with weights 10, 20, 30 and randValue 25, the sums 10 and then
            // 30 give index 1; if no sum goes above randValue, the index stays 0.
            for (int i = 0; i < rewardShown.Count; i++)
            {
                if (allGetLotteryNumSum < 3)
                {
                    rateSum += (float)rewardShown[i].getRate;
                }
                else if (allGetLotteryNumSum < 6)
                {
                    rateSum += (float)rewardShown[i].getRate_I5;
                }
                else
                {
                    rateSum += (float)rewardShown[i].getRate_I6;
                }

                if (randValue < rateSum && rewardShown[i].getRate != 0)
                {
                    rewardIndex = i;
                    break;
                }
            }
        }
        mRewardIndex = rewardIndex;
        // Int Range with an exclusive max: index 2 gives 100..139 degrees, and index 0 gives
        // -20..19.
        rotateAngle = UnityEngine.Random.Range(60 * rewardIndex - 20, 60 * rewardIndex + 20);
        UnityEngine.Debug.Log(rotateAngle.ToString() + "   ,index = " + rewardIndex);
      
        _rotateSpeed = mInitSpeed;
    }
    private float lasttime;

    private void Update()
    {
        UpdateLotteryAni();
        float delta = Time.deltaTime;
        // Time.deltaTime is 0 while Time.timeScale is 0, so the spin then measures real time since
        // lasttime instead.
        if (Time.deltaTime == 0f)
        {
            delta = Time.realtimeSinceStartup - lasttime;
            lasttime = Time.realtimeSinceStartup;
        }
        if (mState == RotateState.None)
        {
            return;
        }
        mTotalTime += delta;
        // The angle decreases, so the wheel turns clockwise; _tmpAngle keeps the unwrapped total,
        // while localEulerAngles reads back wrapped into 0..360.
        _tmpAngle -= delta * _rotateSpeed;
        mRotateObj.localEulerAngles = new Vector3(0f, 0f, _tmpAngle);
        // int(z/60) numbers the 60-degree sectors; entering another sector plays one tick sound.
        if ((int)(mRotateObj.localEulerAngles.z / 60f) != loopIndex)
        {
            loopIndex = (int)(mRotateObj.localEulerAngles.z / 60f);
            SoundEffectMgr.self.SetPlayEffectAC(lotteryLoopAudioClip);
        }
        if (mState == RotateState.Reset)
        {
            _rotateSpeed += delta * mAccelerate;
            // Keeps spinning until the wrapped angle is within 10 degrees of zero, then snaps to
            // exactly zero and resets the total so the landing math counts from zero.
            if (Mathf.Abs(mRotateObj.localEulerAngles.z) <= 10f)
            {
                mState = RotateState.Accelerate;
                mRotateObj.localEulerAngles = Vector3.zero;
                _tmpAngle = 0f;
            }
        }
        else if (mState == RotateState.Accelerate)
        {
            _rotateSpeed += delta * mAccelerate;
            if (_rotateSpeed >= mMaxSpeed)
            {
                mState = RotateState.UniformSpeed;
            }
        }
        else if (mState == RotateState.UniformSpeed)
        {
            _tmpRotateTime += delta;
            if (_tmpRotateTime >= mKeepSpeedTime)
            {
                mState = RotateState.SlowDown;
            }
        }
        else if (mState == RotateState.SlowDown)
        {
            // Eases speed 10% per frame toward rotateAngle+360, so the length of this phase
            // depends on frame rate.
            _rotateSpeed = Mathf.Lerp(_rotateSpeed, rotateAngle + 360f, 0.1f);
            if (_rotateSpeed <= rotateAngle + 361f)
            {
                fixSpeedFrom = _rotateSpeed;
                // Degrees still needed, in 0..360, for the total turn to match rotateAngle mod
                // 360. Example: rotateAngle 100 and _tmpAngle -1000 give 1000%360=280, then
                // (100-280+360)%360=180.
                _rotateSpeed = ((rotateAngle - Mathf.Abs(_tmpAngle) % 360f) + 360f) % 360f;
                adjustAccelerate = _rotateSpeed / 2f;
                mState = RotateState.ReductionSpeed;
                fixSpeedTo = _rotateSpeed;
                fixSpeedUseTime = 0f;
                _rotateSpeed = fixSpeedFrom;
                fixSpeedAccelerate = (Mathf.Pow(fixSpeedTo, 2f) - Mathf.Pow(fixSpeedFrom, 2f)) / 720f;
                fixSpeedTimeTotal = (fixSpeedTo - fixSpeedFrom) / fixSpeedAccelerate;
                _rotateSpeed = fixSpeedFrom;
                // One extra full turn is added, so in the example above the wheel still travels
                // 540 degrees.
                float angleLess = ((rotateAngle - Mathf.Abs(_tmpAngle) % 360f) + 360f) % 360f + 360f;
                Debug.Log("(" + rotateAngle + "," + _tmpAngle + ") angleLess = " + angleLess);

                // Constant deceleration from v² = 2·a·d: to stop from 461 deg/s over 540 degrees
                // it uses 461²/1080 ≈ 197 deg/s².
                adjustAccelerate = Mathf.Pow(_rotateSpeed, 2f) / (angleLess * 2f);
                mState = RotateState.Adjust;
            }
        }
        else if (mState == RotateState.ReductionSpeed)
        {
            fixSpeedUseTime += delta;
            if (fixSpeedUseTime >= fixSpeedTimeTotal)
            {
                _rotateSpeed = fixSpeedTo;
                mState = RotateState.Adjust;
            }
            else
            {
                _rotateSpeed += delta * fixSpeedAccelerate;
            }
        }
        else if (mState == RotateState.Adjust)
        {
            // Stops once speed reaches zero; because speed drops in per-frame steps, the stop
            // lands close to rotateAngle rather than exactly on it.
            if (_rotateSpeed <= 0f)
            {
                mState = RotateState.None;
                RotateEnd();
            }
            else
            {
                _rotateSpeed -= delta * adjustAccelerate;
            }
        }
    }


    private void RotateEnd()
    {
        float angle;
        Vector3 axis;
        mRotateObj.localRotation.ToAngleAxis(out angle, out axis);
        Debug.Log("angle = " + angle + " ; anix = " + axis);

        Debug.Log(mRotateObj.localEulerAngles + " , " + _tmpAngle + " , " + (Mathf.Abs(_tmpAngle) % 180f));
        // Grants the reward, then refreshes the cost tier, since today's draw count grew when the
        // spin started.
        GetLotteryReward();
        RefreshLotteryNeed();
        SoundEffectMgr.self.SetPlayEffectAC(lotteryEndAudioClip);
        SoundEffectMgr.self.SetPlayEffectAC(lotteryGetAudioClip);
        if (lotteryStartAni)
        {
            lotteryStartAni.enabled = false;
        }
    }

    private void GetLotteryReward()
    {
        LotteryModuleRewardItem lotteryModuleRewardItem = rewardShown[mRewardIndex];
        // Only these item types are added to the inventory here; every reward, whatever its type,
        // opens PanelLotteryGet with its type and amount.
        switch (lotteryModuleRewardItem.itemType)
        {
            case ItemEnum.Diamond:
            case ItemEnum.Coin:
            case ItemEnum.SuiPian_RoleP_3:
            case ItemEnum.SuiPian_RoleP_4:
            case ItemEnum.SuiPian_RoleT_3:
            case ItemEnum.SuiPian_RoleT_4:
                LItemManager.Instance.AddItem((int)lotteryModuleRewardItem.itemType, lotteryModuleRewardItem.getNum);
                break;
        }
        PanelLotteryGet.OpenPanel();
        PanelLotteryGet.self.SetRewardItem(lotteryModuleRewardItem.itemType, lotteryModuleRewardItem.getNum);
    }


    //检查是否达到抽奖次数上限
    public static bool CheckLotteryLimitNum()
    {



        // A limit of 0 or below means draws are unlimited.
        if (InitSet.self.LimitLuckNum <= 0)
            return false;

        if (lotteryLimitNum >= InitSet.self.LimitLuckNum)
        {
            return true;
        }

        return false;
    }



    //抽奖次数+1
    public static void AddLotteryLimitNum()
    {
        // Static and persisted, so the count is shared across panel instances and survives
        // restarts until GetLotteryLimitNum sees a new day.
        lotteryLimitNum++;
        PlayerPrefs.SetInt("lotteryLimitNum", lotteryLimitNum);


    }




    //抽奖次数
    static void GetLotteryLimitNum()
    {
        lotteryLimitNum = PlayerPrefs.GetInt("lotteryLimitNum", 0);
        lastLotteryDayTm = PlayerPrefs.GetFloat("lastLotteryDayTm", 0f);
        // Any change in DateTime.Now.DayOfYear, in local time, zeroes the count and stores the new
        // day.
        if (lastLotteryDayTm != DateTime.Now.DayOfYear)
        {
            lotteryLimitNum = 0;
            lastLotteryDayTm = DateTime.Now.DayOfYear;
            PlayerPrefs.SetInt("lotteryLimitNum", lotteryLimitNum);
            PlayerPrefs.SetFloat("lastLotteryDayTm", lastLotteryDayTm);
        }

    }


   
}
