/*
 * Month-gift button that shows or hides itself from gift, purchase and payment checks, and on
 * click opens the package panel named by title. It listens on one of three Data.self delegates,
 * chosen by isUnregister and isForGold, and re-evaluates its visibility each time that delegate
 * fires.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using KV;
using UnityEngine;
using UnityEngine.UI;

public class BtnDsc : MonoBehaviour
{
    public float money;

    public string title;

    public bool isUnregister;
    [VisibilityWithBoolAttribute("isUnregister", true)]
    public bool isForGold;


    void Awake()
    {
        EventTriggerListener.Get(this.gameObject).onClick = this.OnButtonClick;
    }

    void OnEnable()
    {
        if (!isUnregister)
        {
            // Removing before adding stops repeated enables from subscribing twice.
            Data.self.monthDel -= Refresh;
            Data.self.monthDel += Refresh;
        }
        else
        {
            if (isForGold)
            {
                Data.self.monthDelForGold -= Refresh;
                Data.self.monthDelForGold += Refresh;
            }
            else
            {
                Data.self.monthDelForDiamond -= Refresh;
                Data.self.monthDelForDiamond += Refresh;
            }
        }
        Refresh();
    }

    /// <summary>
    /// Unsubscribing only here, not on disable, keeps Refresh attached while the button is hidden,
    /// so a later delegate call can show it again.
    /// </summary>
    void OnDestroy()
    {
        if (!isUnregister)
        {
            Data.self.monthDel -= Refresh;
        }
        else
        {
            if (isForGold)
            {
                Data.self.monthDelForGold -= Refresh;
            }
            else
            {
                Data.self.monthDelForDiamond -= Refresh;
            }
        }
    }


    public void Refresh()
    {
        // Visible only when every check passes, including a MonthGiftPriceUse of zero.
        this.gameObject.SetActive(LMonthGiftManager.GetHasMonthGift() && !LMonthGiftManager.GetIsMonthGiftHasBuy() && Payment.GetInstance.IsNeedShowMonthGiftUI(money) && !Data.self.isHideMonth && LMonthGiftManager.MonthGiftPriceUse == 0);
    }


    void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);

        PackageDsc.OpenPanel(title);
    }
}
