/*
 * Holds a completion callback and calls it on each frame where its parent is inactive, or where
 * the level-up tip is shown and its animator's layer 0 state has reached the end (normalizedTime
 * at least 1). The callback keeps firing every frame for as long as either condition holds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowTips : MonoBehaviour {
    public Transform Tip_roleUpLvTF;
    public Animator ani_roleUpLv;
    AnimatorStateInfo stateinfo_roleUpLv;
    System.Action checkAction;
    void Start () { }
    void Update () {
        updateRoleUpLvAni();
        if (transform.parent.gameObject.activeSelf == false) {
            if (checkAction != null) { checkAction(); }//刷新界面检测
        }
    }

    public void CheckAni (System.Action checkAction) {
        this.checkAction = checkAction;
    }
    #region 升级玩家数据
    public void showRoleUpLv () {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Ani);
        Tip_roleUpLvTF.gameObject.SetActive(true);
    }
    void updateRoleUpLvAni () {
        if (!Tip_roleUpLvTF.gameObject.activeSelf) { return; }
        stateinfo_roleUpLv = ani_roleUpLv.GetCurrentAnimatorStateInfo(0);
        if (stateinfo_roleUpLv.normalizedTime >= 1) {
            if (checkAction != null) { checkAction(); }
        }
    }
    #endregion
}
