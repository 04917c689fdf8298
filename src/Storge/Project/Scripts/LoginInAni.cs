/*
 * Drives the seven-day login buttons. All three start hidden on Awake. ShowBtnAni then chooses
 * between the reward and already-claimed buttons and, after a short delay, reveals the VIP button.
 */
using UnityEngine;
using System.Collections;

public class LoginInAni : MonoBehaviour
{

    public Transform btnReward;
    public Transform btnGetAlready;
    public Transform btnVip;

    void Awake()
    {
        hideTransform();
    }

    public void hideTransform()
    {
        if (btnReward != null)
        {
            btnReward.gameObject.SetActive(false);
        }

        if (btnVip != null)
        {
            btnVip.gameObject.SetActive(false);
        }

        if (btnGetAlready != null)
        {
            btnGetAlready.gameObject.SetActive(false);
        }
    }

    public void ShowBtnAni()
    {
        // For example, a count of 3 saved on today's day of year shows already-claimed, and a
        // count of 7 or more does so on any day.
        if (PanelSevenLogin.saveGetLoginRewardNum >= 7 || (PanelSevenLogin.saveGetLoginRewardDay == System.DateTime.Now.DayOfYear && PanelSevenLogin.saveGetLoginRewardNum != 0))
        {
            btnReward.gameObject.SetActive(false);
            btnGetAlready.gameObject.SetActive(true);
        }
        else
        {
            btnReward.gameObject.SetActive(true);
            btnGetAlready.gameObject.SetActive(false);
        }
        // Either VIP purchase hides the reward button whatever the claim state.
        if (PanelVip.beBuyVip1 || PanelVip.beBuyVip2)
        {
            btnReward.gameObject.SetActive(false);
        }
        StartCoroutine(showBtn1());
    }

    IEnumerator showBtn1()
    {
        // The VIP button is only ever turned on here, never off.
        yield return new WaitForSeconds(0.25f);
        if (JoymengManager.GetInstance.beShowVipGet)
        {
            btnVip.gameObject.SetActive(true);
        }
    }
}
