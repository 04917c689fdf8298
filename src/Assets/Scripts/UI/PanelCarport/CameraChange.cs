/*
 * Drives a camera rig each frame as a state machine over CameraMoveType. NOMAL spins the rig
 * slowly without end. QUICK spins it fast for quickTime, then hands over to BACK, which spins for
 * backTime and returns to NOMAL. MOVEIN tweens the camera to a close-up point while turning it,
 * then settles in NULL and starts an endless self-spin on the shown carport model. MOVEOUT turns
 * back and returns to NOMAL. setCameraMoveChange resets the timer and starts tweens, and a
 * one-shot callback from setMoveAction runs when a timed state ends.
 */
using UnityEngine;
using DG.Tweening;

public class CameraChange : MonoBehaviour
{
    public Transform cameraTF;
    public Transform cameraPosInit;
    public Transform cameraPosUpdate;
    public Transform cameraPosUpdateFor43;
    public PanelCarport panelCarport;
    public ChangeMaterialOffest backBGOffect;
    public float nomalSpeed;
    public float quickSpeed;
    public float quickTime;
    public float backSpeed;
    public float backTime;
    public float moveAngleSpeed;
    public float moveTime;
    public float selfRoundTime;
    public float backBGOffectMoveX;
    public float backBGOffectMoveY;
    [System.NonSerialized]
    public CameraMoveType cameraMoveType;

    private float startTime;
    private Tween rotationRoundSelf;
    private System.Action backAction;
    private Transform myTF;
    /// <summary>
    /// The local angles for NOMAL and NULL are captured on the first entry into each state only.
    /// After that they are restored on every entry, so rotation left over from MOVEIN or MOVEOUT is
    /// undone.
    /// </summary>
    private Vector3 initlocalEulerAnglesNormal;
    private bool isInitNormal;
    private Vector3 initlocalEulerAnglesNull;
    private bool isInitNull;

    void Awake()
    {
        myTF = transform;
        isInitNormal = false;
        isInitNull = false;
    }

    /// <summary>
    /// LateUpdate runs after every Update of the frame, so the rig moves after other per-frame
    /// changes.
    /// </summary>
    void LateUpdate()
    {
        cameraMove();
    }

    void cameraMove()
    {
        // moveOver is set only when a timed state runs out. NOMAL and NULL never set it, so the
        // callback fires only at the end of QUICK, BACK, MOVEIN or MOVEOUT.
        bool moveOver = false;
        switch (cameraMoveType)
        {
            case CameraMoveType.NOMAL:
                // Each NOMAL frame rotates the rig (myTF) about its own Y axis. The camera itself
                // is pinned back to cameraPosInit and the captured angles.
                if (!isInitNormal)
                {
                    isInitNormal = true;
                    initlocalEulerAnglesNormal = cameraTF.localEulerAngles;
                }
                myTF.RotateAround(myTF.position, new Vector3(0, 1, 0), nomalSpeed * Time.deltaTime);
                cameraTF.position = cameraPosInit.position;
                cameraTF.localEulerAngles = initlocalEulerAnglesNormal;
                break;
            case CameraMoveType.QUICK:
                myTF.RotateAround(myTF.position, new Vector3(0, 1, 0), quickSpeed * Time.deltaTime);
                // startTime adds up frame time. For example, with quickTime 1.5 at 60 fps, QUICK
                // ends after about 90 frames. setCameraMoveChange then resets startTime to 0 for
                // BACK.
                startTime += Time.deltaTime;
                if (startTime >= quickTime)
                {
                    moveOver = true;
                    setCameraMoveChange(CameraMoveType.BACK);
                }
                break;
            case CameraMoveType.BACK:
                myTF.RotateAround(myTF.position, new Vector3(0, 1, 0), backSpeed * Time.deltaTime);
                startTime += Time.deltaTime;
                if (startTime >= backTime)
                {
                    moveOver = true;
                    setCameraMoveChange(CameraMoveType.NOMAL);
                }
                break;
            case CameraMoveType.MOVEIN:
                // MOVEIN turns the camera itself, not the rig, by moveAngleSpeed per second.
                // Meanwhile the DOMove started in setCameraMoveChange runs for the same moveTime.
                cameraTF.RotateAround(cameraTF.position, new Vector3(0, 1, 0), moveAngleSpeed * Time.deltaTime);
                startTime += Time.deltaTime;
                if (startTime >= moveTime)
                {
                    moveOver = true;
                    setCameraMoveChange(CameraMoveType.NULL);
                    // carportType 0 picks the tank model and any other value the plane. The tween
                    // turns local Y by -360 over selfRoundTime and restarts forever (loops -1)
                    // until MOVEOUT kills it.
                    if (panelCarport.carportType == 0)
                    {
                        Vector3 endAngles = panelCarport.tankCarport.myTF.localEulerAngles + new Vector3(0, -360, 0);
                        rotationRoundSelf = panelCarport.tankCarport.myTF.DOLocalRotate(endAngles, selfRoundTime, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Restart);
                    }
                    else
                    {
                        Vector3 endAngles = panelCarport.planeCarport.myTF.localEulerAngles + new Vector3(0, -360, 0);
                        rotationRoundSelf = panelCarport.planeCarport.myTF.DOLocalRotate(endAngles, selfRoundTime, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Restart);
                    }
                }
                break;
            case CameraMoveType.MOVEOUT:
                // MOVEOUT turns the camera at the negated speed for the same time, taking back
                // MOVEIN's turn. For example, 30°/s for 2 s adds 60°, then removes it.
                cameraTF.RotateAround(cameraTF.position, new Vector3(0, 1, 0), -moveAngleSpeed * Time.deltaTime);
                startTime += Time.deltaTime;
                if (startTime >= moveTime)
                {
                    moveOver = true;
                    setCameraMoveChange(CameraMoveType.NOMAL);
                }
                break;
        }
        // The callback is cleared after it runs, so it fires once. The switch has already moved to
        // the next state when it runs.
        if (moveOver && backAction != null)
        {
            backAction();
            backAction = null;
        }
    }

    public void setCameraMoveChange(CameraMoveType type)
    {
        cameraMoveType = type;
        startTime = 0;
        if (type == CameraMoveType.MOVEIN)
        {
            // The close-up point is cameraPosUpdate when UiMgr.self.isOriresolution is true, else
            // cameraPosUpdateFor43.
            cameraTF.DOMove(UiMgr.self.isOriresolution ? cameraPosUpdate.position : cameraPosUpdateFor43.position, moveTime, false);
        }
        else if (type == CameraMoveType.MOVEOUT)
        {
            cameraTF.DOMove(cameraPosInit.position, moveTime, false);
            if (rotationRoundSelf != null)
            {
                // Kill(false) leaves the model at its current angle rather than jumping to the
                // tween's end.
                rotationRoundSelf.Kill(false);
            }
            rotationRoundSelf = null;
        }
        // NULL snaps the camera to the close-up point and stored angles, and stops the background
        // scroll with setMove(0, 0). Every other state sets the scroll to backBGOffectMoveX/Y.
        if (type == CameraMoveType.NULL)
        {
            if (backBGOffect)
            {
                backBGOffect.setMove(0, 0);
            }
            if (!isInitNull)
            {
                isInitNull = true;
                initlocalEulerAnglesNull = cameraTF.localEulerAngles;
            }
            cameraTF.position = UiMgr.self.isOriresolution ? cameraPosUpdate.position : cameraPosUpdateFor43.position;
            cameraTF.localEulerAngles = initlocalEulerAnglesNull;
        }
        else if (backBGOffect)
        {
            backBGOffect.setMove(backBGOffectMoveX, backBGOffectMoveY);
        }
    }

    public void setMoveAction(System.Action action)
    {
        // This replaces any callback still pending; only one can wait at a time.
        backAction = action;
    }
}
