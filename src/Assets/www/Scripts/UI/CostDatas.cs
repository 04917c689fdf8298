/*
 * Serializable price row: payment type, bought item ID, quantity and price, with inspector labels.
 */
using UnityEngine;

[System.Serializable]
public class CostDatas
{
    [CNName("购买消耗类型",false)]
    public PayTypeEnum costType;

    [CNName("购买物品ID", false)]    
    public ItemEnum buyItemId;

    [CNName("购买数目", false)]
    public int buyNums;
      
    [CNName("价格",false)]
    public int costNum;
}
