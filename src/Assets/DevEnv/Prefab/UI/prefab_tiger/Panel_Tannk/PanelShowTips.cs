/*
 * Shows floating tips on a UI panel: text tips are queued and spawned from a UI pool at most one
 * per showWordCD seconds, while level-up animations are spawned at once. Every spawned object goes
 * into specialAniList. It leaves the list either through its own completion callback or when
 * Update finds its parent inactive, and is then passed to Pool.SetRecycleOrDestroy. The panel
 * turns itself off on any frame the list is empty, and OnDisable then drops any words still
 * waiting in the queue.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelShowTips : MonoBehaviour {
    public RectTransform rectTrans;
    public GameObject showRoleUpLvAni;
    /// <summary>
    /// Spawned tip and animation objects still on screen; whether this list is empty decides if the
    /// panel stays active.
    /// </summary>
    List<GameObject> specialAniList = new List<GameObject>();
    public GameObject showWordTips;
    List<string> words = new List<string>();
    public float showWordCD = 0.2f;
    float showWordTm;
    void Update () {
        if (words.Count > 0) {
            // Example with showWordCD 0.2: three words queued at time 5.0 spawn at 5.0, then no
            // earlier than 5.2, then no earlier than 5.4.
            if (Tool.time >= showWordTm) {
                showWordTm = showWordCD + Tool.time;
                SpawnWordTips(words[0]);
                words.RemoveAt(0);
            }
        }
        checkRoleUpLvAni();
    }

    void OnDisable () {
        showWordTm = 0;
        words.Clear();
    }

    public void ShowRoleUpLvAni () {
        GameObject ani = Data.self.uiPool.SetSpawn(showRoleUpLvAni, Vector3.zero, Quaternion.identity, transform, true);
        ani.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(rectTrans.anchoredPosition3D.x, rectTrans.anchoredPosition3D.y, 0);
        specialAniList.Add(ani);
        gameObject.SetActive(true);
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Ani);
        ani.GetComponent<ShowTips>().CheckAni(() => { specialAniList.Remove(ani); Pool.SetRecycleOrDestroy(ani); });
    }

    public void ShowWordTips (string word) {
        if (!gameObject.activeSelf) {
            gameObject.SetActive(true);
        }
        words.Add(word);
    }
    void SpawnWordTips (string word) {
        GameObject go = Data.self.uiPool.SetSpawn(showWordTips, Vector3.zero, Quaternion.identity, transform, true);
        go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(rectTrans.anchoredPosition3D.x, rectTrans.anchoredPosition3D.y, 0);
        specialAniList.Add(go);
        gameObject.SetActive(true);
        go.GetComponent<ShowWordTips>().ShowWordTip(word, () => { specialAniList.Remove(go); Pool.SetRecycleOrDestroy(go); });
    }

    void checkRoleUpLvAni () {
        // Iterating backwards lets entries be removed inside the loop without skipping the one
        // after them.
        for (int i = specialAniList.Count - 1; i >= 0; i--) {
            GameObject go = specialAniList[i];
            if (go.transform.parent.gameObject.activeSelf == false) {
                specialAniList.Remove(go); Pool.SetRecycleOrDestroy(go);
            }
        }
        if (specialAniList.Count <= 0) { gameObject.SetActive(false); }
    }
    public void HideAll () {
        for (int i = specialAniList.Count - 1; i >= 0; i--) {
            GameObject go = specialAniList[i];
            specialAniList.Remove(go); Pool.SetRecycleOrDestroy(go);
        }
        if (specialAniList.Count <= 0) { gameObject.SetActive(false); }
    }
}
