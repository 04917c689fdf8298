/*
 * Chooses which of three transform groups to show: the month-gift group when that gift is
 * available, unbought, wanted for this money value and not hidden by Data.self, otherwise the KS
 * or YG group depending on AldeniaManager's ShowBtUI flag. Refresh hides every group first and
 * then enables one, skipping null entries, and is subscribed to one of three Data delegates while
 * enabled.
 */
using UnityEngine;

public class ShowBTUi : MonoBehaviour {
    public Transform[] YG_UITF;
    public Transform[] KS_UITF;
    public Transform[] Month_UITF;
    public float money;
    bool isKuanSong;
    public bool isForBag = false;
    public bool isUnregister = false;
    [KV.VisibilityWithBool("isUnregister", true)]
    public bool isForGold = false;
    /// <summary>
    /// The flags pick the delegate; OnDisable removes from the one chosen by the same flags, so
    /// changing isUnregister or isForGold while enabled leaves Refresh subscribed.
    /// </summary>
    void OnEnable() {
        if (!isUnregister)
        {
            Data.self.monthDel += new Data.MonthDel(Refresh);
        }
        else if (isForGold)
        {
            Data.self.monthDelForGold += new Data.MonthDel(Refresh);
        }
        else
        {
            Data.self.monthDelForDiamond += new Data.MonthDel(Refresh);
        }
        // Immediate refresh so the state is right without waiting for a delegate call.
        Refresh();
	}

    void OnDisable()
    {
        if (!isUnregister)
        {
            Data.self.monthDel -= new Data.MonthDel(Refresh);
        }
        else if (isForGold)
        {
            Data.self.monthDelForGold -= new Data.MonthDel(Refresh);
        }
        else
        {
            Data.self.monthDelForDiamond -= new Data.MonthDel(Refresh);
        }
    }
    void HideTransform()
    {
        for (int i = 0; i < YG_UITF.Length; i++)
        {
            if (YG_UITF[i])
                YG_UITF[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < KS_UITF.Length; i++)
        {
            if (KS_UITF[i]) 
                KS_UITF[i].gameObject.SetActive(false);
        }
		for (int i = 0; i < Month_UITF.Length; i++)
		{
			if (Month_UITF[i]) 
				Month_UITF[i].gameObject.SetActive(false);
		}
    }
	public void Refresh(){
		HideTransform ();
		if (LMonthGiftManager.GetHasMonthGift() && !LMonthGiftManager.GetIsMonthGiftHasBuy() && Payment.GetInstance.IsNeedShowMonthGiftUI(money) && !Data.self.isHideMonth) {
			for (int i = 0; i < Month_UITF.Length; i++) {
				if (Month_UITF [i])
					Month_UITF [i].gameObject.SetActive (true);
			}

		} else {


			isKuanSong = AldeniaManager.GetInstance.ShowBtUI;
			// For bag buttons, special users see the YG group instead of KS unless the channel
			// forces validation UI.
			if (isForBag && isKuanSong && !AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser())
			{
				isKuanSong = false;
			}
			if (!isKuanSong)
			{
				for (int i = 0; i < YG_UITF.Length; i++)
				{
					if (YG_UITF[i]) YG_UITF[i].gameObject.SetActive(true);
				}
			}
			else
			{
				for (int i = 0; i < KS_UITF.Length; i++)
				{
					if (KS_UITF[i]) KS_UITF[i].gameObject.SetActive(true);
				}

			}
		}
	}
}
