/*
 * Keeps a single carport view alive across scene loads, showing the tank model (carportType 0) or
 * plane model (1) with its animation object. It forwards camera state changes to CameraChange and
 * can spin the shown model while a tank or plane selection panel is active. For QUICK it hides
 * both models, and when the camera's QUICK timer ends it toggles carportType, shows the other
 * model and runs the caller's endAction.
 */
using UnityEngine;
using DG.Tweening;

public class PanelCarport : MonoBehaviour 
{
    public static PanelCarport self;
    public CameraChange camerachange;
    public CarportRoles tankCarport;
    public CarportRoles planeCarport;
    public GameObject tankAni;
    public GameObject planeAni;

    public GameObject ShakeCamera;

    public bool BeRoleRotateSpeical;
    public float roleRotateSpeed;
    [System.NonSerialized]
    public int carportType;

    private bool beRoleRotation;

    public GameObject spotLightObj;
    void Awake()
    {
        self = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable()
    {
        ShakeCamera.SetActive(false); 
    }

    void Update()
    {
        // Rotation happens only while the flag is on, the speed is non-zero and one of the two
        // selection panels reports active.
        if (beRoleRotation && roleRotateSpeed != 0)
        {
            if (PanelSelectTank.bePanelActive() || PanelSelectPlane.bePanelActive())
            {
                if (carportType == 0)
                {
                    tankCarport.transform.RotateAround(tankCarport.transform.position, new Vector3(0, 1, 0), roleRotateSpeed * Time.deltaTime);
                }
                else
                {
                    planeCarport.transform.RotateAround(planeCarport.transform.position, new Vector3(0, 1, 0), roleRotateSpeed * Time.deltaTime);
                }
            }
        }
    }

    /// <summary>
    /// start true always enables rotation and start false with special false always disables it.
    /// When start is false and special is true, rotation stays on only if the BeRoleRotateSpeical
    /// inspector flag is set.
    /// </summary>
    public void SetRoleRotate(bool start,bool special)
    {
        beRoleRotation = start;
        if (!start)
        {
            if (special)
            {
                if (BeRoleRotateSpeical)
                {
                    beRoleRotation = true;
                }
                else
                {
                    beRoleRotation = false;
                }
            }
        }
    }

    public void setCameraMoveChange(CameraMoveType type, int carporttype,System.Action endAction)
    {
        camerachange.setCameraMoveChange(type);
        if (type == CameraMoveType.QUICK)
        {
            hideCarport();
            // QUICK ignores the carporttype argument. The new type is the opposite of the current
            // one, applied when CameraChange's QUICK timer runs out, so 0 becomes 1 and 1 becomes
            // 0.
            camerachange.setMoveAction(delegate()
            {
                hideCarport();
                carportType = carportType == 0 ? 1 : 0;
                ShowCarport();
                if (endAction != null)
				endAction();
            });
        }        
        // NOMAL and NULL switch at once to the given carporttype. MOVEIN and MOVEOUT change only
        // the camera.
        if (type == CameraMoveType.NOMAL || type == CameraMoveType.NULL)
        {
            hideCarport();
            carportType = carporttype;
            ShowCarport();
        }
    }

    void ShowCarport()
    {
        // Values other than 0 or 1 leave both models hidden.
        if (carportType == 0)
        {
            tankCarport.gameObject.SetActive(true);
            tankAni.SetActive(true);
        }
        else if (carportType == 1)
        {
            planeCarport.gameObject.SetActive(true);
            planeAni.SetActive(true);
        }
    }

    void hideCarport()
    {
        tankCarport.gameObject.SetActive(false);
        planeCarport.gameObject.SetActive(false);
        tankAni.SetActive(false);
        planeAni.SetActive(false);
    }

    public void changeRoleType()
    {
        hideCarport();
        camerachange.setCameraMoveChange(CameraMoveType.QUICK);
        // The empty callback replaces any pending one from an earlier QUICK, so the model swap
        // does not happen on this path.
        camerachange.setMoveAction(delegate() 
        {
            
        });
        
    }

}
