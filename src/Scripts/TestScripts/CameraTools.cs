/*
 * Editor gizmo that draws, in red, the view rectangle of thisCamera at a distance equal to its x
 * gap from target. A yellow rectangle is offset from it by V4: x raises the top edge, y moves the
 * bottom edge, z shifts the left side in z and w shifts the right side. With the default V4, the
 * top goes up 30, the bottom down 30, the left z by -10 and the right z by +30.
 */
using UnityEngine;

public class CameraTools : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Vector3[] corners = Tool.GetCorners(thisCamera, Mathf.Abs(transform.position.x - target.position.x));

        Gizmos.color = new Color(1, 0, 0, 1);
        Gizmos.DrawLine(corners[0], corners[1]);
        Gizmos.DrawLine(corners[1], corners[3]);
        Gizmos.DrawLine(corners[3], corners[2]);
        Gizmos.DrawLine(corners[2], corners[0]);


        Gizmos.color = new Color(1, 1, 0, 1);

        var corner1 = new Vector3(corners[0].x, corners[0].y + V4.x, corners[0].z + V4.z);
        var corner2 = new Vector3(corners[1].x, corners[1].y + V4.x, corners[1].z + V4.w);
        var corner3 = new Vector3(corners[2].x, corners[2].y + V4.y, corners[2].z + V4.z);
        var corner4 = new Vector3(corners[3].x, corners[3].y + V4.y, corners[3].z + V4.w);

        Gizmos.DrawLine(corner1, corner2);
        Gizmos.DrawLine(corner2, corner4);
        Gizmos.DrawLine(corner4, corner3);
        Gizmos.DrawLine(corner3, corner1);
    }

    public Camera thisCamera;
    public Transform target;
    public Vector4 V4 = new Vector4(30, -30, -10, 30);
}
