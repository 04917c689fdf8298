/*
 * Shows or hides a month-gift description and fills it with the InitSet title, the parent BtnDsc
 * title and the InitSet money. While enabled, it subscribes Refresh to one of three Data
 * delegates, chosen by isUnregister and isForGold, so that Data can trigger a re-check. OnDisable
 * removes that same delegate.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonthTextShow : MonoBehaviour {

	public float money = 0.0f;
	string title;

	Text dscText;

	string dscFormat = "购买{0}即可获赠{1}，费用{2}元每月，每天可领取大量道具奖励，点击确认立即购买";

    public bool isUnregister = false;
    [KV.VisibilityWithBool("isUnregister", true)]
    public bool isForGold = false;

    void Awake()
	{
		dscText = GetComponent<Text> ();
		title = GetComponentInParent<BtnDsc>().title;
	}

	void OnEnable()
    {
        if (!isUnregister)
        {
            Data.self.monthDel += new Data.MonthDel(Refresh);
        }
        else
        {
            if (isForGold)
            {
                Data.self.monthDelForGold += new Data.MonthDel(Refresh);
            }
            else
            {
                Data.self.monthDelForDiamond += new Data.MonthDel(Refresh);
            }
        }

        Refresh();
    }

    void OnDisable()
    {
        if (!isUnregister)
        {
            // Removing with a new delegate that wraps the same method works because delegate
            // equality compares target and method.
            Data.self.monthDel -= new Data.MonthDel(Refresh);
        }
        else
        {
            if (isForGold)
            {
                Data.self.monthDelForGold -= new Data.MonthDel(Refresh);
            }
            else
            {
                Data.self.monthDelForDiamond -= new Data.MonthDel(Refresh);
            }
        }
	}

	public void Refresh()
	{
		// The object stays visible only when all four checks pass.
		gameObject.SetActive (LMonthGiftManager.GetHasMonthGift () && !LMonthGiftManager.GetIsMonthGiftHasBuy () && Payment.GetInstance.IsNeedShowMonthGiftUI (money) && !Data.self.isHideMonth); 
		if (dscText != null) 
		{
			dscText.text = string.Format (dscFormat, InitSet.self.title, title, InitSet.self.money);
		}
	}
}
