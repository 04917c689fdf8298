/*
 * Blinks ControlObj in a loop: visible for showTm, then hidden for a gap. DelayHide and DelayShow
 * start each other, so the cycle never ends on its own. beIgnoreTime swaps WaitForSeconds for
 * Data.self.GameDelayTime.
 */
using KV;
using System.Collections;
using UnityEngine;

public class DealyHideOrShow : MonoBehaviour
{
    [CNName("控制对象", false)]
    public GameObject ControlObj;
    [CNName("显示时间", false)]
    public float showTm;
    [CNName("每次隐藏时间", false)]
    public float hideTm;
    [CNName("每轮显示次数", false)]
    public int ShowNum;
    [CNName("每轮隐藏间隔时间", false)]
    public float ShowDelayTm;

    public bool beIgnoreTime;
    /// <summary>
    /// Number of shows counted in the current round.
    /// </summary>
    int curT;
    float curTm;

    void OnEnable()
    {
        curT = 0;
        curTm = hideTm;

        if (ControlObj != null && ControlObj.activeSelf)
        {
            StartCoroutine(DelayHide());
        }
        else
        {
            StartCoroutine(DelayShow());
        }
    }

    IEnumerator DelayHide()
    {
        if (beIgnoreTime)
            yield return StartCoroutine(Data.self.GameDelayTime(showTm));
        else
            yield return new WaitForSeconds(showTm);

        if (ControlObj != null)
        {
            ControlObj.SetActive(false);
        }
        StartCoroutine(DelayShow());
    }

    IEnumerator DelayShow()
    {
        if (beIgnoreTime)
            yield return StartCoroutine(Data.self.GameDelayTime(curTm));
        else
            yield return new WaitForSeconds(curTm);

        curT++;

        // The next gap is chosen after the current one ends. For example, ShowNum 3 gives gaps of
        // hideTm, hideTm, hideTm, then ShowDelayTm, hideTm, hideTm, ShowDelayTm and so on.
        if (curT >= ShowNum)
        {
            curTm = ShowDelayTm;
            curT = 0;
        }
        else
        {
            curTm = hideTm;
        }


        if (ControlObj != null)
        {
            ControlObj.SetActive(true);
        }
        StartCoroutine(DelayHide());
    }
}
