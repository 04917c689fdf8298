/*
 * Switches the player between a car form and a robot form, two separate Player objects with only
 * one active at a time. Awake starts with the car, and each switch points Player.self at the form
 * that becomes active. Before a form is deactivated, its position, health, facing, scale and
 * IsShiYong flag are read so they can be copied onto the other form. The camera and FollowC are
 * then pointed at the new form.
 */
using UnityEngine;

public class Player_CarAndRobot : MonoBehaviour {
    public static Player_CarAndRobot self;

    public Player playerCar;
    public Player playerRobort;

	
    void Awake()
    {
        self = this;
        Player.self = playerCar;
        playerCar.gameObject.SetActive(true);
        playerRobort.gameObject.SetActive(false);
    }

    public void SetTransformRobot()
    {
        // These values must be read before Player.self is reassigned below, because after that it
        // refers to the new form.
        Vector3 point = Player.self.myTF.position;
        int hp = Player.self.curHp;
        bool lookR = Player.self.isLookRight;
        // The robot's scale is taken from the outgoing form's stored initScale_Robot.
        Vector3 localScaleVector3 = Player.self.initScale_Robot;
        bool isShiYong = Player.self.IsShiYong;

        playerCar.gameObject.SetActive(false);
        playerRobort.gameObject.SetActive(true);        
        Player.self = playerRobort;

        playerRobort.myTF.position = point;
        // The robot's rigidbody velocity is cleared on arrival; the car switch below does not do
        // this.
        playerRobort.thisRigidbody.velocity = Vector3.zero;

        Player.self.IsShiYong = isShiYong;
        if (isShiYong)
        {
            // With IsShiYong set, health is reset to the base value for this form's id instead of
            // being carried over.
            Player.self.curHp = (int)Data.self.PlayerPropertys[Player.self.id].BaseHp;
        }
        else
        {
            Player.self.curHp = hp;
        }

                
        Player.self.SetTransformRobot(false);
        Player.self.SetBodyScale(localScaleVector3);
        Player.self.SetRotation(lookR ? true : false);

        CameraMgr.self.SetFollowTarget(Player.self.myTF);
        FollowC.self.SetPlayerTarget(Player.self);
    }

    public void SetTransformCar()
    {
        Vector3 point = Player.self.myTF.position;
        int hp = Player.self.curHp;
        bool lookR = Player.self.isLookRight;
        Vector3 localScaleVector3 = Player.self.initScale_Car;
        bool isShiYong = Player.self.IsShiYong;

        playerCar.gameObject.SetActive(true);
        playerRobort.gameObject.SetActive(false);
        Player.self = playerCar;

        playerCar.myTF.position = point;

        Player.self.IsShiYong = isShiYong;
        if (isShiYong)
        {
            Player.self.curHp = (int)Data.self.PlayerPropertys[Player.self.id].BaseHp;
        }
        else
        {
            Player.self.curHp = hp;
        }

        Player.self.SetTransformCar(false);
        Player.self.SetBodyScale(localScaleVector3);
        Player.self.SetRotation(lookR ? true : false);

        CameraMgr.self.SetFollowTarget(Player.self.myTF);
        FollowC.self.SetPlayerTarget(Player.self);
    }
}
