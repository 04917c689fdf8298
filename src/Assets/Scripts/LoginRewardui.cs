/*
 * Draws the seven-day login reward grid from PanelSevenLogin's static progress. On enable it
 * writes each slot's reward label, marks the current day and picks either the first-cycle or the
 * repeat header. showLogin places checkmarks, shading and the selection frames, and ShowGetReward
 * marks the newly claimed slot and runs a callback 1.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoginReward : MonoBehaviour {
    public PanelSevenLogin panelSevelLogin;
    public Transform selectDayTF, selectDayTF1, selectGetTF, getGouTF;
    public Transform[] loginsTF, daysTF, gousTF;
    public Text[] rewardNumsTX;
    public Transform sevenDayLogin_first, sevenDayLogin;
    System.Action rewardaction;

    void OnEnable () {
        showRewardDatas();
    }

    void showRewardDatas () {
        selectGetTF.gameObject.SetActive(false);
        getGouTF.gameObject.SetActive(false);
        for (int i = 0; i < rewardNumsTX.Length; i++) {
            if (rewardNumsTX[i] == null) { continue; }
            // Each label slot reads rewardDatas at the same index, and its text is the count
            // followed directly by the item's name.
            int _rewardNums = panelSevelLogin.rewardDatas[i].rewardNums;
            string _itemName = LItemManager.Instance.GetItem((int)panelSevelLogin.rewardDatas[i].rewardType).name;
            rewardNumsTX[i].text = _rewardNums + _itemName;
        }
        for (int i = 0; i < daysTF.Length; i++) {
            if (daysTF[i] == null) { continue; }
            // curRewardDayNum is 1-based, so day 3 highlights index 2; a value of 0 falls back to
            // index 0.
            if (i == (PanelSevenLogin.curRewardDayNum - 1) || (i == 0 && PanelSevenLogin.curRewardDayNum == 0)) {
                daysTF[i].GetChild(1).gameObject.SetActive(false);
                daysTF[i].GetChild(2).gameObject.SetActive(true);
            } else {
                daysTF[i].GetChild(1).gameObject.SetActive(true);
                daysTF[i].GetChild(2).gameObject.SetActive(false);
            }
        }
        if (PanelSevenLogin.beGetFirstSevenDay == false) {/////////////////////////showSevenDayLoginFirst
            sevenDayLogin.gameObject.SetActive(false);
            sevenDayLogin_first.gameObject.SetActive(true);
        } else {
            sevenDayLogin.gameObject.SetActive(true);
            sevenDayLogin_first.gameObject.SetActive(false);
        }
    }
    public void showLogin (int index) {
        // index is the number of days already claimed, so index 2 checks slots 0 and 1.
        for (int i = 0; i < gousTF.Length; i++) {
            if (i < index) {
                gousTF[i].gameObject.SetActive(true);
            } else {
                gousTF[i].gameObject.SetActive(false);
            }
        }
        selectDayTF.gameObject.SetActive(false);
        selectDayTF1.gameObject.SetActive(false);
        for (int i = 0; i < loginsTF.Length; i++) {
            // Slots before the current day are shaded; this method only ever sets shading and
            // never clears it.
            if (i < PanelSevenLogin.curRewardDayNum - 1) {
                UiMgr.self.setShadowColor(loginsTF[i], true);
            }
            if (i == PanelSevenLogin.curRewardDayNum - 1) {
                // Compares today's day-of-year with the last claim day. If the slot is unclaimed
                // today, both selection frames move onto it and keep their own z; if it was
                // already claimed today, the slot is shaded instead.
                if (PanelSevenLogin.saveGetLoginRewardDay != System.DateTime.Now.DayOfYear) {
                    selectDayTF.gameObject.SetActive(true);
                    selectDayTF1.gameObject.SetActive(true);
                    selectDayTF.position = new Vector3(loginsTF[i].position.x, loginsTF[i].position.y, selectDayTF.position.z) ;
                    selectDayTF1.position = new Vector3(loginsTF[i].position.x, loginsTF[i].position.y, selectDayTF1.position.z);
                } else {
                    UiMgr.self.setShadowColor(loginsTF[i], true);
                }
            }
        }
    }

    public void ShowGetReward (System.Action action, int index) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Login_Get);
        // The slot's own checkmark is hidden, and getGouTF and selectGetTF are placed over the
        // slot in its place.
        gousTF[index].gameObject.SetActive(false);
        selectGetTF.gameObject.SetActive(true);
        getGouTF.gameObject.SetActive(true);
        selectGetTF.position = new Vector3(loginsTF[index].position.x, loginsTF[index].position.y, selectGetTF.position.z);
        getGouTF.position = new Vector3(loginsTF[index].position.x, loginsTF[index].position.y, getGouTF.position.z);
        rewardaction = action;
        StartCoroutine(showDelay());
    }
    IEnumerator showDelay () {
        // WaitForSeconds uses scaled time, so a zero time scale holds the callback back.
        yield return new WaitForSeconds(1.5f);
        if (rewardaction != null) { rewardaction(); }
    }
}
