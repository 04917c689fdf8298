/*
 * A floating number, such as damage, that stays pinned over the world position where it was
 * enabled. Its hurtNum child drifts sideways and up before the object disables itself. SetInit
 * records the position and starts the tween and a timer. Each frame, Update converts that world
 * point through the main camera to screen space, then through UiMgr's UI camera back to world
 * space.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UINumber:MonoBehaviour
{

    Vector3 TFScreenPosition;
    Vector3 TFWorldPosition;

    public Image[] NumImage;
    public UiMgr.NumSpriteEnum color=UiMgr.NumSpriteEnum.Yellow;
    public Transform hurtNum;
    Vector3 inithurtNumLocalV3;

    public float showTime;
    public float deadTime;

    public float Xmove=0;
    public float Ymove;

    float distanceX;
    bool isStarted;

    AnimatorStateInfo CurAnimatorStateInfo;



    void Awake()
    {
        // Saved so that each reuse restarts the drift from the same spot.
        inithurtNumLocalV3 = hurtNum.localPosition;
    }

    // Use this for initialization
    void OnEnable()
    {
        // Start handles the first enable, so this runs only when a pooled object is enabled again.
        if (isStarted)
        {
            SetInit();
        }
    }

    void Start()
    {
        isStarted = true;
        SetInit();
    }

    void SetInit()
    {
        TFWorldPosition = transform.position;
        Quaternion _q = Player.self.transform.rotation;

        // Any nonzero y in the player's rotation quaternion mirrors the sideways drift.
        distanceX = _q.y!=0 ? -Xmove : Xmove;

        hurtNum.localPosition = inithurtNumLocalV3;
        hurtNum.DOLocalMove(new Vector3(hurtNum.localPosition.x + distanceX, hurtNum.localPosition.y + Ymove,
                hurtNum.localPosition.z), showTime, false)
            .SetEase(Ease.OutCubic);
        // After showTime plus deadTime, the object turns itself off.
        Tool.SetCoroutine(this, delegate ()
        {
            transform.DOKill(false);
            gameObject.SetActive(false);

        }, showTime + deadTime, false);

    }
    // Update is called once per frame
    void Update()
    {
        //不能使用 屏幕坐标
        if (Camera.main == null)
        {
            return;
        }
        Vector3 screenPos = Camera.main.WorldToScreenPoint(TFWorldPosition);
        screenPos = UiMgr.self.UICamera.ScreenToWorldPoint(screenPos);
        // Places the converted point at a fixed depth in front of the UI camera.
        screenPos.z = 1;
        transform.position = screenPos;
    }

    //是UI层级的物体
    public void SetImaNum(int num)
    {
        SpriterNumberMgr.self.SetImageNumber(num,NumImage, color);
    }
}
