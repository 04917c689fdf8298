/*
 * Finds the role's Animator once in Awake, searching this object and its children. The three
 * public methods then play the entry, special-pose or car-to-robot state by the names set in the
 * Inspector, each from the clip's first frame.
 */
using UnityEngine;

/// <summary>
/// 车库/选角界面里展示的角色模型(Data.UiRole_Tank / UiRole_Plane 的实例)：登场、特殊展示、车变机器人动画
/// 预制体上默认关闭，实例化后由 CarportRoles / ShowTanks / ShowPlanes 打开
/// </summary>
public class UiRole : MonoBehaviour
{
    public bool BeHuangJin;                             //黄金角色：登场时从天而降
    public string appearAniName = "Enter";              //登场动画
    public string specialAniName = "SpecialPose";       //特殊展示动画
    public string transformAniName = "Transform";       //车变机器人动画

    private Animator myAnimator;
    private int roleI;                                  //在车库里的序号

    void Awake()
    {
        myAnimator = GetComponentInChildren<Animator>();
    }

    /// <summary>
    /// 这是第几个角色
    /// </summary>
    public void SetRoleI(int i)
    {
        roleI = i;
    }

    /// <summary>
    /// 角色移到展示位后播登场动画
    /// </summary>
    public void showRoleAppear()
    {
        PlayAni(appearAniName);
    }

    public void SetShowSpecialAni()
    {
        PlayAni(specialAniName);
    }

    public void ShowTransformCarToRobot()
    {
        PlayAni(transformAniName);
    }

    void PlayAni(string aniName)
    {
        if (myAnimator && !string.IsNullOrEmpty(aniName))
        {
            // Layer -1 with normalized time 0 restarts the named state from its beginning, even
            // when it is already playing, so a repeated call replays the animation instead of
            // being ignored.
            myAnimator.Play(aniName, -1, 0);
        }
    }
}
