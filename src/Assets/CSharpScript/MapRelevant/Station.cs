/*
 * Runs the supply station's idle cycle on its child Animator once the entry animation is over.
 * While the state is ComeIn, Transform or Null it does nothing. After that it turns the effect on
 * and uses timers to switch between Idle1 and Idle2, and from Idle2 to Show or Welcome after their
 * delays and with their chances. StationAni clears beShow, beIdle2 and beWelcome when those states
 * are entered.
 */
using UnityEngine;

public class Station : MonoBehaviour {
    Animator myAnimator;
    public GameObject effect;
    [CNName("切换到welcome的时间")]
    public float toWelcomeTime = 10;
    [CNName("切换到welcome的概率")]
    public float toWelcomeRate = 1f;
    [CNName("idle2存在的时间")]
    public float idle2ExistTime = 10;
    [CNName("切换到show的时间")]
    public float toShowTime = 10;
    [CNName("切换到show的概率")]
    public float toShowRate = 1f;
    [CNName("idle1存在的的时间")]
    public float idle1ExistTime = 10;
    float Idle1ToIdle2time;
    float jumpTime;

    AnimatorStateInfo aniInfo;
    bool isPlayShowEnd;
    bool isPlayWelcomeEnd;
    void Awake()
    {
        myAnimator = transform.GetComponentInChildren<Animator>();
    }

	// Use this for initialization
	void Start () {
		
	}

    void OnEnable()
    {
        // A pooled station restarts in the Null state with its flags and effect reset, and waits
        // for SetComeIn.
        myAnimator.Play("Null");
        isPlayShowEnd = false;
        isPlayWelcomeEnd = false;
        effect.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
        aniInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        if (aniInfo.IsName("ComeIn") || aniInfo.IsName("Transform") || aniInfo.IsName("Null"))
        {
            return;
        }
        if (!effect.activeSelf)
        {
            effect.SetActive(true);
        }
        if (aniInfo.IsName("Idle2") || aniInfo.IsName("Idle1"))
        {
            // Idle1ToIdle2time counts time in either idle state, while jumpTime counts only Idle2.
            Idle1ToIdle2time += Tool.deltaTime;
        }
        if (aniInfo.IsName("Idle2"))
        {
            jumpTime += Tool.deltaTime;
        }
        float RandomValue = Random.Range(0f, 1f);
        
        // Past idle2ExistTime outside Idle1, beTakeUp fires and all timers and flags reset, so
        // Show and Welcome can play again in the next cycle.
        if (Idle1ToIdle2time > idle2ExistTime && !aniInfo.IsName("Idle1"))
        {
            myAnimator.SetTrigger("beTakeUp");
            Idle1ToIdle2time = 0;
            isPlayShowEnd = false;
            isPlayWelcomeEnd = false;
            jumpTime = 0;
            return;
        }
        // Past idle1ExistTime in any state other than Idle2, Show or Welcome, beThrow fires when
        // in Idle1, and beIdle2 is set either way.
        if (Idle1ToIdle2time > idle1ExistTime && (!aniInfo.IsName("Idle2")) && (!aniInfo.IsName("Show")) && (!aniInfo.IsName("Welcome")))
        {
            if (aniInfo.IsName("Idle1"))
            {
                myAnimator.SetTrigger("beThrow");
            }
            myAnimator.SetBool("beIdle2", true);
            Idle1ToIdle2time = 0;
            jumpTime = 0;
        }
        // Show and Welcome are each requested at most once per cycle, after their delay in Idle2,
        // when this frame's single draw is below their rate.
        if ((aniInfo.IsName("Idle2") && jumpTime > toShowTime) && (!aniInfo.IsName("Show")) && RandomValue < toShowRate && !isPlayShowEnd)
        {
            myAnimator.SetBool("beShow", true);
            isPlayShowEnd = true;
        }
        if ((aniInfo.IsName("Idle2") && jumpTime > toWelcomeTime) && (!aniInfo.IsName("Welcome")) && RandomValue < toWelcomeRate && !isPlayWelcomeEnd)
        {
            myAnimator.SetBool("beWelcome", true);
            isPlayWelcomeEnd = true;
        }
    }

    /// <summary>
    /// Starts the entry animation; EndLessModeMgr calls this when the animation mark is passed.
    /// </summary>
    public void SetComeIn()
    {
        myAnimator.SetTrigger("beTransform");
    }

    public void ShowWindows(bool show)
    {
        if (show)
        {
            Debug.Log("SHOW");
        }
        else
        {
            Debug.Log("HIDE");
        }
    }
}
