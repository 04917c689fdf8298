/*
 * Camera follow controller. LateUpdate moves the camera toward the look target plus an offset of
 * savedeepth on x, saveHeigh on y and tempWide on z, damped by cameraDampSpeed. Two door positions
 * bound a z range where the camera locks once a view edge reaches a door. Update records each
 * frame's camera displacement in curMoveV3, which stays zero while locked. GetCorners computes the
 * view rectangle and backs the visibility checks and view-size fields, and SetCameraMove tweens to
 * a new offset with DOTween, pausing following until the tween ends.
 */
using UnityEngine;
using DG.Tweening;

public class UICamera : MonoBehaviour
{

    public static UICamera self;

    [System.NonSerialized]
    public Camera thisCamera;
    [System.NonSerialized]
    public Transform myTF;

    public Transform doorS;
    public Transform doorE;

    public Transform ShakeScreenCamera;
    public Transform SkillCamera;

    /// <summary>
    /// Z bounds of the lockable section, set by SetDoor; both stay at zero until it is called.
    /// </summary>
    private Vector3 CurDoorSPos;
    private Vector3 CurDoorEPos;

    public Transform lookTarget;
    [System.NonSerialized]
    public Vector3 lastPositonV3;
    [System.NonSerialized]
    public Vector3 curMoveV3;
    [System.NonSerialized]
    public float TheCameraZArea;
    [System.NonSerialized]
    public float TheCameraYArea;

    public float cameraDampSpeed = 10;

    /// <summary>
    /// Default offsets, copied into the save fields in Start and restored by SetCameraMove when
    /// isDeafult is set.
    /// </summary>
    public float Oriheigh;
    public float Oriwide;
    public float Orideepth;

    float savedeepth;
    float savewide;
    float saveHeigh;

    /// <summary>
    /// Current z offset used for following; equals savewide unless a door lock has stored the live
    /// camera-to-player z distance.
    /// </summary>
    float tempWide;

    /// <summary>
    /// Bottom y and left z of the view, refreshed as a side effect of every GetCorners call.
    /// </summary>
    [System.NonSerialized]
    public float[] AreaLeftPos = new float[2];
    [System.NonSerialized]
    public bool isCanMove;

    bool isFindTarget;
    bool isLockScene;
    bool isshack;

    [System.Serializable]
    public class romArea
    {
        public Transform start;
        public Transform end;
    }
   
    void Awake()
    {
        self = this;
        myTF = transform;
        thisCamera = GetComponent<Camera>();
        isCanMove = true;
    }

    void Start()
    {
        savewide = Oriwide;
        savedeepth = Orideepth;
        saveHeigh = Oriheigh;
        tempWide = savewide;
        lastPositonV3 = myTF.position;
    }

    void Update()
    {
        // Update runs before LateUpdate, so this holds the movement made by the previous frame's
        // LateUpdate or tween.
        curMoveV3 = myTF.position - lastPositonV3;
        if (isLockScene)
        {
            curMoveV3 = Vector3.zero;
        }
        lastPositonV3 = myTF.position;
    }

    void LateUpdate()
    {
        //第一次找到玩家并且继承玩家位置

        if (lookTarget == null)
        {
            // Once a target has been found, a null lookTarget makes LateUpdate return here every
            // frame; the first find snaps the camera to the target and measures the view size.
            if (isFindTarget || Player.self == null) { return; }
            isFindTarget = true;
            lookTarget = Player.self.myTF;
            SetMoveToLookTarget();

            TheCameraZArea = GetCorners(savedeepth)[1].z - GetCorners(savedeepth)[0].z;//获取摄像机看到的可视区域范
            TheCameraYArea = GetCorners(savedeepth)[0].y - GetCorners(savedeepth)[2].y;//获取摄像机看到的可视区域范
        }

        if (!isCanMove) { return; }

        // Inside the door range, the camera locks and stores the current z offset in tempWide when
        // the left view edge reaches the start door or the right edge comes within 1 unit of the
        // end door; the lock lifts once the offset gets back to savewide from the matching side.
        if (lookTarget.position.z > CurDoorSPos.z&&lookTarget.position.z<CurDoorEPos.z)
        {
            if (CurDoorSPos.z - GetCorners(savedeepth)[0].z >= 0)
            {
                tempWide = myTF.position.z - Player.self.myTF.position.z;
                isLockScene = true;
                if (myTF.position.z - lookTarget.position.z <= savewide)
                {
                    tempWide = savewide;
                    isLockScene = false;
                }
            }

            if (CurDoorEPos.z - GetCorners(savedeepth)[1].z <= 1)
            {
                tempWide = myTF.position.z - Player.self.myTF.position.z;
                isLockScene = true;
                if (myTF.position.z - lookTarget.position.z >= savewide)
                {
                    tempWide = savewide;
                    isLockScene = false;
                }
            }
        }



        if (!isLockScene)
        {
            myTF.position = Vector3.Lerp(myTF.position, new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide), cameraDampSpeed * Tool.deltaTime);
        }
    }

    /// <summary>
    /// 摄像机跟着玩家移动
    /// </summary>
    private void SetMoveToLookTarget()
    {
        myTF.position = new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide);
    }

    public void SetDoor(bool isDefault, Vector3 doorSPos,Vector3 doorEPos)
    {
        // The default uses the serialized door transforms; in both cases the offset is reset and
        // any lock is released.
        if (isDefault)
        {
            CurDoorSPos = doorS.position;
            CurDoorEPos = doorE.position;
        }
        else
        {
            CurDoorSPos = doorSPos;
            CurDoorEPos = doorEPos;
        }
        tempWide = savewide;
        isLockScene = false;
    }

    public bool IsInCameraView(Vector3 pos)
    {
        // Only z is tested, against the top edge's left and right corners.
        if (pos.z <= GetCorners(savedeepth)[1].z && pos.z >= GetCorners(savedeepth)[0].z)
        {
            return true;
        }
        return false;
    }

    public bool IsInCameraView2(Vector3 pos)
    {
        // Only y is tested, between the top and bottom corners.
        if (pos.y <= GetCorners(savedeepth)[0].y && pos.y >= GetCorners(savedeepth)[2].y)
        {
            return true;
        }
        return false;
    }

    public Vector3[] getCornersPos()
    {
        return GetCorners(savedeepth);
    }

    public Vector3[] GetCorners(float distance)
    {
        Vector3[] corners = new Vector3[4];

        // height and width are half-extents at the given distance, from Camera.main's field of
        // view and aspect: fov 60 and distance 10 give height 10*tan 30° ≈ 5.77, and a 16:9 aspect
        // gives width ≈ 10.26.
        var halfFOV = (UnityEngine.Camera.main.fieldOfView * 0.5f) * Mathf.Deg2Rad;
        var aspect = UnityEngine.Camera.main.aspect;

        var height = distance * Mathf.Tan(halfFOV);
        var width = height * aspect;

        // Order: 0 top-left, 1 top-right, 2 bottom-left, 3 bottom-right, along this camera's right
        // and up axes.
        corners[0] = myTF.position - (myTF.right * width);
        corners[0] += myTF.up * height;
        corners[0] += myTF.forward * distance;

        corners[1] = myTF.position + (myTF.right * width);
        corners[1] += myTF.up * height;
        corners[1] += myTF.forward * distance;

        corners[2] = myTF.position - (myTF.right * width);
        corners[2] -= myTF.up * height;
        corners[2] += myTF.forward * distance;

        corners[3] = myTF.position + (myTF.right * width);
        corners[3] -= myTF.up * height;
        corners[3] += myTF.forward * distance;

        AreaLeftPos[0] = corners[2].y;
        AreaLeftPos[1] = corners[0].z;

        return corners;
    }

    /// <summary>
    /// 移动摄像机
    /// </summary>
    public void SetCameraMove(bool isDeafult, float deepth, float heigh, float Twide, float tm)
    {
        // Following stays off until the tween completes, and the view sizes are measured again
        // only then.
        isCanMove = false;
        if (isDeafult)
        {
            savedeepth = Orideepth;
            saveHeigh = Oriheigh;
            savewide = Oriwide;
        }
        else
        {
            savedeepth = deepth;
            saveHeigh = heigh;
            savewide = Twide;
        }

        tempWide = savewide;
        myTF.DOMove(new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide), tm).OnComplete(delegate
        {
            TheCameraZArea = GetCorners(savedeepth)[1].z - GetCorners(savedeepth)[0].z;//获取摄像机看到的可视区域范
            TheCameraYArea = GetCorners(savedeepth)[0].y - GetCorners(savedeepth)[2].y;//获取摄像机看到的可视区域范
            isCanMove = true;
        });

    }

    /// <summary>
    /// 摄像机抖动
    /// </summary>
    public void shakeScreen()
    {
        ShakeScreenCamera.gameObject.SetActive(true);
    }

    public void SetPlayerPos(Transform TF)
    {
        // Camera z minus savewide is the target z at which the follow position in LateUpdate
        // matches the camera's current z.
        Tool.SetPositionZ(TF, myTF.position.z - savewide);//保持角色在正确的位置上
    }

    /// <summary>
    /// 必杀技摄像机
    /// </summary>
    public void SetSkillCamera(bool isShow)
    {
        SkillCamera.gameObject.SetActive(isShow);
    }
}
