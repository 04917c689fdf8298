/*
 * The captive inside a Cage. After Cage calls SetDown, it falls at downSpeed until 0.5 below the
 * player's y, then calls Cage.SetPlayBom and plays "Rescued". At 40% of that clip it calls
 * Cage.SetSaved once, and at the clip's end it plays "Escape", moving left for escapeTm seconds
 * before deactivating.
 */
using UnityEngine;

public class Squirrel : MonoBehaviour
{
    private Transform myTF;
    private Animator animator;
    private AnimatorStateInfo stateInfo;
    public float downSpeed;
    private bool isDown;
    public float escapeSpeed;
    public float escapeTm;
    private float endEscapeTm;
    private Cage cage;

    private bool isPlaySavedAC;

    private void Awake()
    {
        myTF = transform;
        animator = GetComponentInChildren<Animator>();
        isDown = false;
        isPlaySavedAC = false;
        // The cage is found while this is still its child; SetDown later unparents it, so this
        // cached reference keeps the link.
        cage = GetComponentInParent<Cage>();
    }

    private void Update()
    {
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        if (isDown)
        {
            myTF.Translate(Vector3.down * downSpeed * Tool.deltaTime);
            if (myTF.position.y <= Player.self.myTF.position.y - 0.5f)
            {
                cage.SetPlayBom();
                isDown = false;
                animator.Play("Rescued", -1, 0f);
            }
        }

        if (stateInfo.IsName("Rescued"))
        {
            // The else-if stops the frame that first sets isPlaySavedAC from also starting Escape.
            if (stateInfo.normalizedTime >= 0.4f && !isPlaySavedAC)
            {
                isPlaySavedAC = true;
                cage.SetSaved();
            }
            else if (stateInfo.normalizedTime >= 1)
            {
                animator.Play("Escape", -1, 0f);
                // Example: escapeTm 2 at time 10 deactivates the squirrel at time 12.
                endEscapeTm = escapeTm + Tool.time;
            }
        }

        if (stateInfo.IsName("Escape"))
        {
            myTF.Translate(Vector3.left * escapeSpeed * Tool.deltaTime);
            if (Tool.time >= endEscapeTm)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void SetDown()
    {
        isDown = true;
        // Passing true keeps its world position when it leaves the cage.
        myTF.SetParent(null, true);
    }
}
