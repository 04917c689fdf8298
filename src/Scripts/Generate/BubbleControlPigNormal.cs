/*
 * Lifts the enemy into a bubble. Entry hides the shadow and works out constant per-second rise and
 * scale rates that reach targetH and targetScale in transformTm. While Tool.time is before the end
 * time, the update applies those rates. After that it runs a one-time switch: the enemy moves from
 * the ground list to the sky list, becomes vulnerable and inBubble, and a SetBubbleDown callback
 * is handed to Tool.SetCoroutine.
 */
using System.Collections.Generic;
using UnityEngine;
public class BubbleControlPigNormal : StateMachineBehaviour
{
    private Enemy target;

    public float transformTm = 2.0f;
    public Vector3 targetScale = new Vector3(1.2f, 1.2f, 1.2f);
    public float targetH = 20f;
    public float bubbleStayTm = 5.0f;

    private float endTransformTm;
    private bool isOver;

    private float upSpeed;
    private Vector3 scaleSpeed;

    private Vector3 temPos = Vector3.zero;
    private Vector3 temScale = Vector3.zero;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Enemy>();

        if (target.shadowTF)
            target.shadowTF.gameObject.SetActive(false);

        // The end time is fixed at entry, so the rise length does not depend on frame rate.
        endTransformTm = transformTm + Tool.time;
        isOver= false;

        // With the defaults this is 20 / 2 = 10 units per second upward.
        upSpeed = targetH / transformTm;

        // Rate measured from the scale at entry; e.g. from 1 to 1.2 over 2 s gives 0.1 per second
        // on each axis.
        scaleSpeed =( targetScale-target.myTF.localScale ) / transformTm;

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.BubbleControl || isOver)
            return;

        if (Tool.time < endTransformTm)
        {
            temPos = target.myTF.position;
            temPos.y += upSpeed * Tool.deltaTime;
            target.myTF.position = temPos;

            temScale = target.myTF.localScale;
            temScale += scaleSpeed * Tool.deltaTime;
            target.myTF.localScale = temScale;
        }
        else
        { 
            // isOver stops later updates, so the list swap and callback happen once per entry.
            isOver = true;
            Data.self.curGroundEnemyBionts.Remove(target);
            Data.self.curSkyEnemyBionts.Add(target);
            target.BeInvincible = false;
            target.inBubble = true;
            // Snaps to the exact target, since summed frame steps rarely land on it.
            target.myTF.localScale = targetScale;

            // Passes a callback that calls SetBubbleDown on the enemy, together with bubbleStayTm.
            Tool.SetCoroutine(target, () => { target.SetBubbleDown(); }, bubbleStayTm, false);
        }
    }

    void ft()
    {
        target.SetBubbleDown();
    }
}
