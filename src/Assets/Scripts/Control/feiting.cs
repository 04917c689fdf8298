/*
 * A carrier that flies along its forward axis and, once its throw point is in camera view, drops
 * up to monsterNum pooled enemies at that point, one every throwCD seconds. It is counted in
 * curAttakEnemyNum from OnEnable to OnDisable. It recycles itself once its tail passes the
 * camera's corner bound.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class feiting : MonoBehaviour {
    public float speed;
    public float flyHeight;
    public GameObject monsters;
    public Transform throwpoint;
    public Transform tail;
    public int monsterNum;
    public float throwCD;
    private float spawnTm;
    private int throwedNum;

    private Transform myTF;

    private bool isCanThrow;
    private bool isFaceRight = false;

    void Awake() {
        myTF = transform;
    }

    void OnEnable() {
        isFaceRight = false;
        throwedNum = 0;
        isCanThrow = false;

        Tool.SetPositionY(myTF, myTF.position.y + flyHeight);
        // Faces straight along Z toward the player's side, so translating forward closes the Z
        // gap.
        myTF.rotation = Quaternion.LookRotation(new Vector3(0, 0, Player.self.myTF.position.z - myTF.position.z));

        Data.self.curAttakEnemyNum++;
    }

    void Update() {
        if (!ChapterMgr.self.GameStart) {
            return;
        }

        myTF.Translate(Vector3.forward * speed * Tool.deltaTime);


        // 到达可创建范围的时候，设置可创建
        if (!isCanThrow && throwpoint && CameraMgr.self) {
            if (CameraMgr.self.IsInCameraView(throwpoint.position.z)) {
                isCanThrow = true;
                // The first throw comes a full throwCD after the throw point enters view.
                spawnTm = throwCD + Tool.time;
            }
        }

        // 可以创建的时候，等待间隔时间创建
        if (isCanThrow) {
            if (Tool.time >= spawnTm) {
                spawnTm = throwCD + Tool.time;
                ThrowMonsters();
            }
        }

        // 最后超出视野回收
        if (tail && CameraMgr.self) {

            // When not facing right, the ship is recycled once its tail's z drops below corner 0's
            // z; when facing right, once its tail's z passes corner 1's z.
            if (!isFaceRight && (tail.position.z < CameraMgr.self.getCornersPos()[0].z)) {
                Pool.SetRecycleOrDestroy(gameObject);
            }
            else if (isFaceRight && (tail.position.z > CameraMgr.self.getCornersPos()[1].z)) {
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
    }

    private void ThrowMonsters() {
        // Example: monsterNum 3 throws three enemies throwCD apart, then throwing stops.
        if (monsters && throwedNum < monsterNum) {
            throwedNum++;
            Enemy curEnemy = Data.self.objectPool.SetSpawn(monsters, throwpoint.position, Quaternion.identity).gameObject.GetComponent<Enemy>();
            if (curEnemy != null) {
                curEnemy.SpawnInit (false, IdleType.Idle0);
            }
            // 丢射完成
            if (throwedNum >= monsterNum) {
                isCanThrow = false;
            }
        }
    }

    void OnDisable() {
        Data.self.curAttakEnemyNum--;
    }

}
