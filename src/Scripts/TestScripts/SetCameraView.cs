/*
 * Trigger zone that, on the first player entry after each enable, calls CameraMgr.SetCameraMove
 * with the default offsets or the CameraSet values over ViewTm. isCollider blocks repeats until
 * OnEnable clears it.
 */
using UnityEngine;

public class SetCameraView : MonoBehaviour
{
    public bool isDefault = false;
    [KV.VisibilityWithBool("isDefault", false)]
    public float CameraSetDeepth;
    [KV.VisibilityWithBool("isDefault", false)]
    public float CameraSetWide;
    [KV.VisibilityWithBool("isDefault", false)]
    public float CameraSetHeigh;

    public float ViewTm;

    void Start()
    {

    }

    bool isCollider = false;

    void OnEnable()
    {
        isCollider = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (isCollider)
        {
            return;
        }

        if (other.gameObject.layer == Data.self.playerLayer)
        {
            Player p = other.GetComponent<Player>();
            if (p != null)
            {
                // The arguments are passed in the order depth, height, width, matching
                // SetCameraMove's parameters.
                CameraMgr.self.SetCameraMove(isDefault, CameraSetDeepth, CameraSetHeigh, CameraSetWide, ViewTm);
                isCollider = true;
            }
        }
    }
}
