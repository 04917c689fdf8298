/*
 * Each frame, moves every cloud in cloudData along world Z, subtracting the camera's Z movement
 * for that frame, and raises its speed by its acceleration. When a cloud passes the world Z of one
 * viewport edge position, it jumps to the other and its speed resets. Nothing moves while
 * Player.self is null.
 */
using UnityEngine;
using LS;
using System.Collections.Generic;


public class Cloud : MonoBehaviour
{
    CloudMoveClass cmc;
    public List<CloudMoveClass> cloudData = new List<CloudMoveClass>();
    void Update()
    {
        CloudMove();
    }
    void CloudMove()
    {
        if (Player.self == null)
            return;
        for (int i = 0; i < cloudData.Count; i++)
        {


            cmc = cloudData[i];
            // A zero speed counts as unset, so a cloud starts at originalSpeed; a speed that
            // decelerates to exactly zero is reset the same way.
            if (cmc.curSpeed == 0)
                cmc.curSpeed = cmc.originalSpeed;
            // Subtracting the camera's Z move keeps the drift relative to the view rather than the
            // world.
            Tool.SetPositionZ(cmc.cloudObj.transform,
                cmc.cloudObj.transform.position.z + cmc.direction * cmc.curSpeed * Tool.deltaTime
                - CameraMgr.self.curMoveV3.z);
            cmc.curSpeed += (cmc.acceleration * Tool.deltaTime);
            // The depth passed to ViewportToWorldPoint is camera X minus cloud X. A direction 1
            // cloud past toPosInScreen wraps back to fromPosInScreen.
            if (cmc.cloudObj.transform.position.z >= Camera.main.ViewportToWorldPoint(new Vector3(
                    cmc.toPosInScreen,
                    0.5f,
                Camera.main.transform.position.x - cmc.cloudObj.transform.position.x)).z && cmc.direction == 1)
            {
                Tool.SetPositionZ(cmc.cloudObj.transform, Camera.main.ViewportToWorldPoint(new Vector3(
                        cmc.fromPosInScreen,
                        0.5f,
                    Camera.main.transform.position.x - cmc.cloudObj.transform.position.x)).z);
                cmc.curSpeed = cmc.originalSpeed;
            }
            else if (cmc.cloudObj.transform.position.z <= Camera.main.ViewportToWorldPoint(new Vector3(
                    cmc.fromPosInScreen,
                    0.5f,
                Camera.main.transform.position.x - cmc.cloudObj.transform.position.x)).z && cmc.direction == -1)
            {
                Tool.SetPositionZ(cmc.cloudObj.transform, Camera.main.ViewportToWorldPoint(new Vector3(
                        cmc.toPosInScreen,
                        0.5f,
                    Camera.main.transform.position.x - cmc.cloudObj.transform.position.x)).z);
                cmc.curSpeed = cmc.originalSpeed;
            }
        }
    }
}
