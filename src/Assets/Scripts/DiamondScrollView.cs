/*
 * Drives the diamond tab of the shop. Each slot i of showTF shows the count from
 * diamondBuyDatas[i] and the configured RMB price, and each button i in btnBuyTF starts a charge
 * for diamondBuyDatas[i]. Click handlers are hooked in Awake, and the slots are filled once in
 * Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class DiamondBuyData
{
    [CNName("购买钻石数")]
    public int buyNum;
    [CNName("消耗类型")]
    public PayTypeEnum costType;
    [CNName("购买ItemID")]
    public ItemEnum buyItemEnum;
    [CNName("价格")]
    public int costNum;
}

public class DiamondScrollView : MonoBehaviour {
    [System.Serializable]
    public class ShowCompentTF
    {
        public SpriteNumber buyNumTF;
        public Text getNumTF;
        public SpriteNumber costNumTX;
    }
    
    public Button[] btnBuyTF;
    public ShowCompentTF[] showTF;
    public DiamondBuyData[] diamondBuyDatas;
    void Awake()
    {
        for (int i = 0; i < btnBuyTF.Length; i++)
        {
            EventTriggerListener.Get(btnBuyTF[i].gameObject).onClick = OnButtonClick;
        }
    }

    // Use this for initialization
    void Start () {

        showDiamondBuyDatas();
	}

    public void showDiamondBuyDatas()
    {
        for (int i = 0; i < showTF.Length; i++)
        {
            // Slots past the end of the data array are left untouched, and the price comes from
            // PaymentConfig rather than costNum.
            if (i < diamondBuyDatas.Length)
            {
                var data = PaymentConfig.GetPayConfigItem((int)diamondBuyDatas[i].buyItemEnum, 1, DealPayReason.PAY_REASON_IAP_FIRST, true);
                if (showTF[i].buyNumTF)
                {
                    showTF[i].buyNumTF.setNumber(diamondBuyDatas[i].buyNum);
                }
                if (showTF[i].getNumTF)
                {
                    showTF[i].getNumTF.gameObject.SetActive(false);
                }
                if (showTF[i].costNumTX)
                {
                    showTF[i].costNumTX.setNumber(data.priceInRMB);
                }
            }

        }
    }
    void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        // Buttons are matched by GameObject, so index i in btnBuyTF must line up with
        // diamondBuyDatas[i].
        for (int i = 0; i < btnBuyTF.Length; i++)
        {
            if (go == btnBuyTF[i].gameObject)
            {
                BtnBuy(i);
                return;
            }
        }
    }

    /// <summary>
    /// The purchase callback does nothing with its result, so nothing in this view refreshes after
    /// a charge.
    /// </summary>
    Action<PayResult, int, int> action = new Action<PayResult, int, int>((payResult, num, payType) =>
    {
    });
    public void BtnBuy(int index)
    {
        Payment.GetInstance.CallBuyItemCharge((int)diamondBuyDatas[index].buyItemEnum, action, 1, 1, LPayReason.PAY_REASON_IAP_FIRST, true, true);
    }
}
