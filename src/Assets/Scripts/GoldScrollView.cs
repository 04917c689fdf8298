/*
 * Drives the gold tab of the shop. Each slot shows an offer from goldBuyDatas, priced either from
 * the RMB pay config or from costNum in another currency, and each button buys the matching offer.
 * RMB offers go through a payment charge. Other offers spend items through LItemManager and add
 * buyNum of item 2, opening a top-up panel when the spend fails.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class GoldBuyData
{
    [CNName("购买金币数")]
    public int buyNum;
    [CNName("消耗类型")]
    public PayTypeEnum costType;
    [CNName("购买ItemID")]
    public ItemEnum buyItemEnum;
    [CNName("价格")]
    public int costNum;
}

public class GoldScrollView : MonoBehaviour {
    [System.Serializable]
    public class ShowCompentTF
    {
        public SpriteNumber buyNumTF;
        public Text getNumTF;
        public PayTypeEnum costType;
        [KV.VisibilityWithEnum("costType", true, new int[] { 3 })]
        public SpriteNumber costNumSprite;
        public Text costNumTX;
    }
    public Button[] btnBuyTF;
    public ShowCompentTF[] showTF;
    public GoldBuyData[] goldBuyDatas;
    
    void Awake()
    {
        for(int i = 0; i < btnBuyTF.Length;i++)
        {
            EventTriggerListener.Get(btnBuyTF[i].gameObject).onClick = OnButtonClick;
        }
    }

	void Start () {
        showGoldBuyDatas();
	}



    public void showGoldBuyDatas()
    {
        // Slots without a matching data entry keep their current contents.
        for (int i = 0; i < showTF.Length; i++)
        {
            if (i < goldBuyDatas.Length)
            {
                if (showTF[i].getNumTF)
                {
                    showTF[i].getNumTF.gameObject.SetActive(false);
                }
                // RMB offers show the configured price on the sprite number, while other offers
                // print costNum as text. The branch is chosen by goldBuyDatas[i].costType, not by
                // the costType field in ShowCompentTF.
                if (goldBuyDatas[i].costType == PayTypeEnum.RMB)
                {
                    var data = PaymentConfig.GetPayConfigItem((int)goldBuyDatas[i].buyItemEnum, 1, DealPayReason.PAY_REASON_IAP_FIRST, true);
                    if (showTF[i].buyNumTF)
                    {
                        showTF[i].buyNumTF.setNumber(goldBuyDatas[i].buyNum);
                    }
                    if (showTF[i].costNumSprite)
                    {
                        showTF[i].costNumSprite.setNumber(data.priceInRMB);
                    }
                }
                else
                {
                    
                    if (showTF[i].buyNumTF)
                    {
                        showTF[i].buyNumTF.setNumber(goldBuyDatas[i].buyNum);
                    }
                    if (showTF[i].costNumTX)
                    {
                        showTF[i].costNumTX.text = goldBuyDatas[i].costNum.ToString();
                    }
                }
            }

        }
    }
    
    void OnButtonClick(GameObject go)
	{
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);

		// Button index i maps to goldBuyDatas[i], so both arrays must be in the same order.
		for(int i = 0; i < btnBuyTF.Length;i++)
		{
			if(go == btnBuyTF[i].gameObject)
			{
				BtnBuy(i);
				return;
			}
		}
	}

	void BtnBuy(int index)
	{
        if(goldBuyDatas[index].costType == PayTypeEnum.RMB)
        {
            Action<PayResult, int, int> action = new Action<PayResult, int, int>((payResult, num, payType) =>
            {
            });
            Payment.GetInstance.CallBuyItemCharge((int)goldBuyDatas[index].buyItemEnum, action, 2, 1, LPayReason.PAY_REASON_IAP_FIRST, true, true);
        }
        else
        {
            // Spends costNum of the item that ItemID maps the cost type to, logged with the pay
            // reason and item id; buyNum of item 2 is added only if the spend succeeds.
            if (LItemManager.Instance.UseItem(ItemID.GetPayTypeItemId(goldBuyDatas[index].costType), goldBuyDatas[index].costNum, LogData.Get(LPayReason.PAY_REASON_IAP_FIRST, (int)goldBuyDatas[index].buyItemEnum, 1, -1)) == true)
            {
                LItemManager.Instance.AddItem(2, goldBuyDatas[index].buyNum);
            }
            else
            {
				// When the spend fails, a tips panel opens. On a success result, its callback
				// retries the same spend and grants the items only if that retry also succeeds.
				PanelRMBTips.OpenPanel(53,(int)goldBuyDatas[index].buyItemEnum, (payResule) => {
                    if(payResule == PayResultCode.PAY_RESULT_SUCCESS&&LItemManager.Instance.UseItem (ItemID.GetPayTypeItemId (goldBuyDatas[index].costType), goldBuyDatas[index].costNum, LogData.Get (LPayReason.PAY_REASON_IAP_FIRST, (int)goldBuyDatas [index].buyItemEnum, 1, -1)) == true) {
                        LItemManager.Instance.AddItem(2, goldBuyDatas[index].buyNum);
					}

				}
			);
			}
        }
	}
}
