/*
 * Fires a list of effects while an animator state plays. Each pointEffects entry triggers once, in
 * array order, when the state named curAniName passes that entry's aniTime in normalized time. The
 * object hides itself after the last entry. SetAddAnima starts a run, and Update drives it only
 * when beUpdateSelf is set; otherwise another caller must call UpdateAnima each frame.
 */
using UnityEngine;

public class AddAnimaEffect : MonoBehaviour {
    public bool beUpdateSelf;
    [KV.VisibilityWithBool("beUpdateSelf",true)]
    public Animator myAnimator;
    [KV.VisibilityWithBool("beUpdateSelf",true)]
    public string curAniName;
	public AnimaPointEffect[] pointEffects;
	/// <summary>
	/// Index of the next entry to fire. Only this entry is tested each frame, so at most one fires
	/// per frame and entries are expected in rising aniTime order.
	/// </summary>
	int pointEffI;
	
	void OnEnable(){
        SetInitAnima();
        pointEffI = 0;
	}
	public void SetInitAnima(){
		for(int i=0,len=pointEffects.Length;i<len;i++){
			if(pointEffects[i].effectObj!=null && !pointEffects[i].beCreatObj){
				pointEffects[i].effectObj.SetActive(false);
			}
		}
	}
	
	void Update(){
        if (beUpdateSelf)
        {
            UpdateAnima();
        }
	}
	public void UpdateAnima(){
        if (myAnimator == null) return;
        AnimatorStateInfo curAniState = myAnimator.GetCurrentAnimatorStateInfo(0);
        if (curAniState.IsName(curAniName) && pointEffI < pointEffects.Length && 
            curAniState.normalizedTime >= pointEffects[pointEffI].aniTime &&
            pointEffects[pointEffI].effectObj )
        {
            pointEffects[pointEffI].SetAnimaPoint();
            pointEffI++;
			if(pointEffI >= pointEffects.Length){
				gameObject.SetActive(false);
			}
		}

	}

    /// <summary>
    /// 添加动画
    /// </summary>
    /// <param name="anima">播放动画的对象</param>
    /// <param name="curStateName">当前播放的动画点</param>
    public void SetAddAnima(Animator anima, string curStateName)
    {
        myAnimator = anima;
        curAniName = curStateName;
        gameObject.SetActive(true);
        pointEffI = 0;
    }
}
