/*
 * Fires a list of timed effect points in order while an animation plays. SetInit rewinds the
 * cursor and hides effects that are not created objects, then each UpdateAnima call fires every
 * point whose aniTime the state's normalizedTime has reached.
 */
using UnityEngine;

/// <summary>
/// 动画事件：挂在生物的特效物体上(死亡、受击、喷气…)，状态机进入该动画时 SetInit 打开，
/// 之后每帧 UpdateAnima 按动画进度(normalizedTime)依次触发特效点(AnimaPointEffect)
/// 与 AddAnimaEffect 相同的特效点，只是动画进度由状态机传进来
/// </summary>
public class AnimatorEvent : MonoBehaviour
{
    public AnimaPointEffect[] pointEffects;
    int pointEffI;

    /// <summary>
    /// 开始播放：打开自身，特效点从头开始
    /// </summary>
    public void SetInit()
    {
        gameObject.SetActive(true);
        pointEffI = 0;
        for (int i = 0; i < pointEffects.Length; i++)
        {
            if (pointEffects[i].effectObj != null && !pointEffects[i].beCreatObj)
            {
                pointEffects[i].effectObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 按当前动画进度触发到时的特效点
    /// </summary>
    public void UpdateAnima(AnimatorStateInfo stateInfo)
    {
        // A while rather than an if, so several points passed in one frame all fire. Points must
        // be sorted by aniTime, because the first point not yet reached stops the loop for every
        // point after it.
        while (pointEffI < pointEffects.Length && stateInfo.normalizedTime >= pointEffects[pointEffI].aniTime)
        {
            if (pointEffects[pointEffI].effectObj)
            {
                pointEffects[pointEffI].SetAnimaPoint();
            }
            pointEffI++;
        }
    }
}
