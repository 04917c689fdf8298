/*
 * Third-person follow camera that trails a look target at an offset made of savedeepth in x,
 * saveHeigh in y and tempWide in z, smoothed with Lerp in LateUpdate. A pair of door positions
 * bounds the scene along z. When the view's edge reaches a door, the camera locks in place and the
 * z offset is frozen, until the target moves back far enough to release it. GetCorners builds the
 * view rectangle at distance savedeepth, and both the lock test and the IsInCameraView checks rely
 * on it. SetCameraMove and MoveToTarget tween the camera, clear isCanMove to stop following during
 * the tween, and restore following on completion.
 */
using UnityEngine;
using DG.Tweening;

public enum ShakeType { none, shakeType1, shakeType2 };

public class CameraMgr : MonoBehaviour
{
    /// <summary>
    /// Singleton set in Awake, so the last CameraMgr to wake is the one others reach.
    /// </summary>
    public static CameraMgr self;
    [System.NonSerialized]
    public Camera thisCamera;

    [System.NonSerialized]
    public Transform myTF;

    public Transform doorS, doorE;

    public Transform ShakeScreenCamera;
    public Transform ShakeScreenCamera2;
    public Transform SkillCamera;

    [System.NonSerialized]
    public Vector3 CurDoorSPos;
    [System.NonSerialized]
    public Vector3 CurDoorEPos;
    public float cameraDampSpeed = 10;

    public Transform lookTarget;

    [System.NonSerialized]
    public Vector3 lastPositonV3;
    [System.NonSerialized]
    public Vector3 curMoveV3;

    [System.NonSerialized]
    public float TheCameraZArea;
    [System.NonSerialized]
    public float TheCameraYArea;

    [System.NonSerialized]
    public float[] AreaLeftPos = new float[2];

    public float Oriheigh;
    public float Oriwide;
    public float Orideepth;

    /// <summary>
    /// Active offsets, copied from the Ori* values in Start and replaced by SetCameraMove. tempWide
    /// is the z offset actually applied, and it differs from savewide only while locked at a door.
    /// </summary>
    float savedeepth;
    float savewide;
    float saveHeigh;
    float tempWide;

    [System.NonSerialized]
    public bool isCanMove;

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
        SetDoor(true);
    }

    void Update()
    {
        // Per-frame camera movement, reported as zero while the camera is locked at a door.
        curMoveV3 = myTF.position - lastPositonV3;
        if (isLockScene)
        {
            curMoveV3 = Vector3.zero;
        }
        lastPositonV3 = myTF.position;
    }

    bool isFindTarget = false;
    bool isLockScene = false;

    void LateUpdate()
    {
        if (lookTarget == null)
        {
            // isFindTarget limits the automatic pick of Player.self to one time. If the target is
            // later cleared, LateUpdate returns here and the camera stops following.
            if (isFindTarget || Player.self == null)
            {
                return;
            }

            isFindTarget = true;
            lookTarget = Player.self.myTF;
            // Snaps the camera to the target at once, so the first frame does not Lerp from the
            // scene's start position.
            SetMoveToLookTarget();
            TheCameraZArea = GetCorners(savedeepth)[1].z - GetCorners(savedeepth)[0].z;

            TheCameraYArea = GetCorners(savedeepth)[0].y - GetCorners(savedeepth)[2].y;

        }

        if (!isCanMove)
        {
            return;
        }

        if (lookTarget.position.z > CurDoorSPos.z && lookTarget.position.z < CurDoorEPos.z)
        {
            // The view's left edge has reached or passed the start door. tempWide keeps the
            // current offset and the lock is released once the target is within savewide of the
            // camera in z.
            if (CurDoorSPos.z - GetCorners(savedeepth)[0].z >= 0)
            {
                tempWide = myTF.position.z - Player.self.myTF.position.z;

                isLockScene = true;
                if ((myTF.position.z - lookTarget.position.z) <= savewide)
                {
                    tempWide = savewide;
                    isLockScene = false;
                }
            }
            // Same test at the end door, with a 1-unit tolerance. In endless mode the end door z
            // is float.MaxValue, so this test never passes.
            if (CurDoorEPos.z - GetCorners(savedeepth)[1].z <= 1)
            {
                tempWide = myTF.position.z - Player.self.myTF.position.z;

                isLockScene = true;
                if ((myTF.position.z - lookTarget.position.z) >= savewide)
                {
                    tempWide = savewide;
                    isLockScene = false;
                }
            }
        }


        if (!isLockScene && !Data.self.isGameWin)
        {
            // Moves cameraDampSpeed * deltaTime of the remaining gap per frame. At speed 10 and
            // 0.016 s, that is 16 % of the gap each frame.
            this.myTF.position = Vector3.Lerp(this.myTF.position,
                             new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh,
                                          lookTarget.position.z + tempWide), cameraDampSpeed * Tool.deltaTime);
        }

    }

    void SetMoveToLookTarget()
    {
        myTF.position = new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh,
                                           lookTarget.position.z + tempWide);
    }

    public void SetFollowTarget(Transform targetTF)
    {
        lookTarget = targetTF;
    }

    /// <summary>
    /// Also clears any door lock and restores the normal z offset, so a new pair of doors starts
    /// unlocked.
    /// </summary>
    public void SetDoor(bool isDefault, Vector3 doorSPos = default(Vector3), Vector3 doorEPos = default(Vector3))
    {
        if (isDefault)
        {
            CurDoorSPos = doorS.position;
            CurDoorEPos = doorE.position;
            if (Data.self.endlessMode)
            {
                CurDoorEPos.z = float.MaxValue;
            }
        }
        else
        {
            CurDoorSPos = doorSPos;
            CurDoorEPos = doorEPos;
        }
        tempWide = savewide;
        isLockScene = false;
    }

    /// <summary>
    /// True when posZ lies between the z of corner 0 and corner 1 at the follow distance.
    /// </summary>
    public bool IsInCameraView(float posZ)
    {
        if (posZ <= GetCorners(savedeepth)[1].z && posZ >= GetCorners(savedeepth)[0].z)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True when posY lies between the bottom edge (corner 2) and the top edge (corner 0).
    /// </summary>
    public bool IsInCameraView2(float posY)
    {
        if (posY <= GetCorners(savedeepth)[0].y && posY >= GetCorners(savedeepth)[2].y)
        {
            return true;
        }

        return false;
    }

    public Vector3[] getCornersPos()
    {
        return GetCorners(savedeepth);
    }

    /// <summary>
    /// Returns the view rectangle at distance in front of the camera, ordered top-left, top-right,
    /// bottom-left and bottom-right. It uses Camera.main's FOV and aspect with this transform's
    /// pose. With a FOV of 60, distance 10 and aspect 16/9, the half-height is about 5.77 and the
    /// half-width about 10.26. Each call also updates AreaLeftPos.
    /// </summary>
    public Vector3[] GetCorners(float distance)
    {
        Vector3[] corners = new Vector3[4];

        float halfFOV = Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad;
        float aspect = Camera.main.aspect;

        float height = distance * Mathf.Tan(halfFOV);
        float width = height * aspect;

        //Left
        corners[0] = myTF.position - myTF.right * width;
        corners[0] += myTF.up * height;
        corners[0] += myTF.forward * distance;

        //Right
        corners[1] = myTF.position + myTF.right * width;
        corners[1] += myTF.up * height;
        corners[1] += myTF.forward * distance;

        //Bottom left
        corners[2] = myTF.position - myTF.right * width;
        corners[2] -= myTF.up * height;
        corners[2] += myTF.forward * distance;

        //Bottom right
        corners[3] = myTF.position + myTF.right * width;
        corners[3] -= myTF.up * height;
        corners[3] += myTF.forward * distance;

        AreaLeftPos[0] = corners[2].y;
        AreaLeftPos[1] = corners[0].z;
        return corners;
    }

    #region layer Tween
    /// <summary>
    /// Freezes following and player control while the camera tweens to a new offset. It then
    /// recomputes the view area and restores control, except during ShowTankCome or while
    /// PanelEndLessGetTreasure is active.
    /// </summary>
    public void SetCameraMove(bool isDeafult, float deepth, float heigh, float Twide, float tm = 0.5f)
    {
        isCanMove = false;
        if (Player.self.curStateType != Player.StateEnum.ShowTankCome)
        {
            Player.self.IsDisControl = true;
        }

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

        // The tween targets the look target's position at call time; if the target moves during
        // the tween, LateUpdate catches up afterwards.
        myTF.DOMove(new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide), tm)
             .OnComplete(()=> {
                 TheCameraZArea = GetCorners(savedeepth)[1].z - GetCorners(savedeepth)[0].z;
                 TheCameraYArea = GetCorners(savedeepth)[0].y - GetCorners(savedeepth)[2].y;
                 isCanMove = true;
                 if (Player.self.curStateType != Player.StateEnum.ShowTankCome && !PanelEndLessGetTreasure.bePanelActive())
                 {
                     Player.self.IsDisControl = false;
                 }
             });
    }

    #endregion

    #region 相机震动
    /// <summary>
    /// Only turns the shake objects on; ShakeType.none does nothing.
    /// </summary>
    public void shakeScreen(ShakeType shakeType)
    {
        switch (shakeType)
        {
            case ShakeType.shakeType1:
                if (ShakeScreenCamera)
                {
                    ShakeScreenCamera.gameObject.SetActive(true);
                }
                break;
            case ShakeType.shakeType2:
                if (ShakeScreenCamera2)
                {
                    ShakeScreenCamera2.gameObject.SetActive(true);
                }
                break;
        }
    }
    #endregion

    public void SetSkillCamera(bool isShow)
    {
        SkillCamera.gameObject.SetActive(isShow);
    }

    #region 轨道上的道具提示镜头
    /// <summary>
    /// Flies to pos over goTm, optionally rotating. If stayTm &gt;= 0, after stayTm + goTm it flies
    /// back to the player plus the saved offset, resets rotation, and re-enables following and
    /// player control. A negative stayTm skips the return, and following resumes only when
    /// isStopCamera is false.
    /// </summary>
    public void MoveToTarget(Vector3 pos, Vector3 rot, float stayTm, float goTm, float backTm, bool isStopCamera = true)
    {
        if (isStopCamera)
        {
            isCanMove = false;
        }

        Vector3 targetPos = pos;
        // Kills running tweens, so a second call cancels the first one's move.
        transform.DOKill();
        transform.DOMove(targetPos, goTm).OnComplete(()=> {
            if (!isStopCamera)
            {
                isCanMove = true;
            }
        });
        if (rot != Vector3.zero)
        {
            transform.DORotate(rot, goTm);
        }

        if (stayTm >= 0)
        {
            Tool.SetCoroutine(this, delegate ()
            {
                // The target is computed when the return starts, so it tracks where the player has
                // moved. It uses savewide, not a locked tempWide.
                targetPos = Player.self.myTF.position + new Vector3(savedeepth, saveHeigh, savewide);
                if (rot != Vector3.zero)
                {
                    transform.DORotate(Vector3.zero, backTm);
                }

                transform.DOMove(targetPos, backTm).OnComplete(() => {
                    isCanMove = true;
                    Player.self.IsDisControl = false;
                });
            }, stayTm + goTm);
        }
    }

    #endregion
}
