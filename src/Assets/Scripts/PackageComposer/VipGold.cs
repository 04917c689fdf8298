/*
 * Writes the VIP price from payment config into up to two sprite numbers and two texts each time
 * the object is enabled. It uses the gold item when beVIP1 is set and the diamond item otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipGold : MonoBehaviour
{
    public SpriteNumber costNum_YG;//购买价格
    public Text uiPriceTX_YG;//显示文字
    public SpriteNumber costNum_KS;//购买价格
    public Text uiPriceTX_KS;//显示文字
    //按钮控制生效哪个VIP
    public bool beVIP1;//是黄金VIP
    public bool beVIP3;//是季卡
    private LPayItem payItemVip1;
    private LPayItem payItemVip2;
    /// <summary>
    /// Both items are read once here, so OnEnable shows the prices found at Awake.
    /// </summary>
    private void Awake()
    {
        payItemVip1 = PaymentConfig.GetPayConfigItem((int)DealIAP_ID.Gold, 1, DealPayReason.GoldVip, true);
        payItemVip2 = PaymentConfig.GetPayConfigItem((int)DealIAP_ID.Diamond, 1, DealPayReason.GoldVip, true);
    }
    void OnEnable()
    {

        if (beVIP1)
        {
            // Each target is checked first, so any of the four may be left unassigned. A price of
            // 30 gives the text 黄金VIP，仅需30元.
            if (costNum_YG)
                costNum_YG.setNumber(payItemVip1.priceInRMB);
            if (uiPriceTX_YG)
                uiPriceTX_YG.text = "黄金VIP，仅需" + payItemVip1.priceInRMB + "元";
            if (costNum_KS)
                costNum_KS.setNumber(payItemVip1.priceInRMB);
            if (uiPriceTX_KS)
                uiPriceTX_KS.text = "黄金VIP，仅需" + payItemVip1.priceInRMB + "元";
        }
        else
        {
            if (costNum_YG)
                costNum_YG.setNumber(payItemVip2.priceInRMB);
            if (uiPriceTX_YG)
                uiPriceTX_YG.text = "钻石VIP，仅需" + payItemVip2.priceInRMB + "元";
            if (costNum_KS)
                costNum_KS.setNumber(payItemVip2.priceInRMB);
            if (uiPriceTX_KS)
                uiPriceTX_KS.text = "钻石VIP，仅需" + payItemVip2.priceInRMB + "元";
        }
    }
}
