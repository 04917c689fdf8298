/*
 * Plays a timed sequence that switches the skill camera on or off and then disposes of its own
 * object. Each step waits its delayTime after the previous step, or after activation, before it
 * calls SetSkillCamera. Once all steps have run, the object is recycled, hidden, or left as it is,
 * according to destroyType.
 */
using UnityEngine;

public class ChangeBlackCamera : MonoBehaviour {

    [System.Serializable]
    public class Step
    {
        public float delayTime;

        public bool isShow;
    }
    public Step[] steps;
    private int curStepI;

    private float curDelayTime;

    public enum DestroyType
    {
        Null,
        Hide,
        RecycleOrDestroy,
    }
    public DestroyType destroyType;
    void OnEnable()
    {
        curStepI = 0;
        if (steps.Length > 0)
        {
            curDelayTime = steps[0].delayTime + Tool.time;
        }
        else
        {
            // With no steps the deadline has already passed, so the first Update goes straight to
            // disposal.
            curDelayTime = 0;
        }
    }

    void Update()
    {
        if (curDelayTime <= Tool.time)
        {
            if (curStepI < steps.Length)
            {
                if (CameraMgr.self != null)
                {
                    CameraMgr.self.SetSkillCamera(steps[curStepI].isShow);
                }
                curStepI++;
                if (curStepI < steps.Length)
                {
                    curDelayTime = steps[curStepI].delayTime + Tool.time;
                }
            }
            else
            {
                if (destroyType == DestroyType.RecycleOrDestroy)
                {
                    Pool.SetRecycleOrDestroy(this.gameObject);
                }
                else if (destroyType == DestroyType.Hide)
                {
                    this.gameObject.SetActive(false);
                }
            }
        }
    }
}
