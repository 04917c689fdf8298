/*
 * Moves an object along a queue of paths one after another. Each path's points are built relative
 * to where the object stands when that path starts, then handed to a PathInterpolator with times
 * derived from speed. The interpolator's end callback only sets a flag, and Update starts the next
 * path on the following frame. Point callbacks can change the owner's state or ask to switch to
 * another path, which Update also applies. SetTargetDead drops the queue and resets the
 * interpolator, and it runs again on disable.
 */
using System.Collections.Generic;
using UnityEngine;
using KV;

/// <summary>
/// 关卡移动控制器：让物体(飞行模式的敌人、道具、Boss)依次沿几段路径(AddMovePath)移动
/// 路径点相对物体开始走这段路时的位置，按 startAngle 旋转；用 PathInterpolator 插值
/// </summary>
public class MovePathControl : MonoBehaviour
{
    private PathInterpolator interpolator;
    private ObjectBase myObject;

    private List<AddMovePath> movePaths;
    private int curPathI;
    private AddMovePath curPath;
    private bool beNextPath;                    //当前路径走完，下一帧换下一段
    private MovePathInformation trackerPath;    //路径点要求改走的路径

    void Awake()
    {
        interpolator = GetComponent<PathInterpolator>();
        if (interpolator == null)
        {
            interpolator = gameObject.AddComponent<PathInterpolator>();
        }
        myObject = GetComponent<ObjectBase>();
    }

    void OnDisable()
    {
        // Clears the queue on disable so an object that is enabled again does not carry on with a
        // stale route.
        SetTargetDead();
    }

    /// <summary>
    /// 开始按顺序走这些路径
    /// </summary>
    public void SetInit(List<AddMovePath> paths)
    {
        // Resets first so a flag or tracker request left from an earlier route cannot fire into
        // this one.
        SetTargetDead();
        movePaths = paths;
        curPathI = 0;
        StartNextPath();
    }

    /// <summary>
    /// 暂停/继续移动
    /// </summary>
    public void SetStop(bool stop)
    {
        interpolator.SetStop(stop);
    }

    /// <summary>
    /// 不再由路径控制(加速冲出、被吸走、回收)
    /// </summary>
    public void SetTargetDead()
    {
        movePaths = null;
        curPath = null;
        beNextPath = false;
        trackerPath = null;
        if (interpolator)
        {
            interpolator.Reset();
        }
    }

    void Update()
    {
        if (trackerPath != null)
        {
            // The tracker path runs with no extra rotation and uses the speed and facing flag of
            // the current entry. The queue index is kept, so once the tracker path ends, the
            // remaining queued paths continue.
            MovePathInformation path = trackerPath;
            trackerPath = null;
            beNextPath = false;
            StartPath(path.transform, Vector3.zero, curPath.moveSpeed, curPath.BeRotationTargetPath);
        }
        else if (beNextPath)
        {
            beNextPath = false;
            StartNextPath();
        }
    }

    void StartNextPath()
    {
        // Skips entries that are null, have no path, or yield fewer than two points. If none are
        // left, the object is simply no longer driven.
        while (movePaths != null && curPathI < movePaths.Count)
        {
            curPath = movePaths[curPathI];
            curPathI++;
            if (curPath != null && curPath.movePath != null &&
                StartPath(curPath.movePath, curPath.startAngle, curPath.moveSpeed, curPath.BeRotationTargetPath))
            {
                return;
            }
        }
    }

    //沿一条路径走，路径点少于 2 个返回 false
    bool StartPath(Transform pathTF, Vector3 angle, float speed, bool beRotation)
    {
        Quaternion pathRot = Quaternion.Euler(angle);
        List<Vector3> points = new List<Vector3>();
        List<PathPointItem> items = new List<PathPointItem>();
        points.Add(transform.position);
        items.Add(null);
        for (int i = 0; i < pathTF.childCount; i++)
        {
            Transform pointTF = pathTF.GetChild(i);
            // The child's offset from the path root is rotated by startAngle and added to the
            // object's current position. For example, a child at root+(0,0,5) with angle (0,90,0)
            // lands at position+(5,0,0).
            Vector3 pos = transform.position + pathRot * (pointTF.position - pathTF.position);
            // A point equal to the previous kept point is dropped, which also keeps LookRotation
            // below from getting a zero direction.
            if (pos == points[points.Count - 1])
            {
                continue;
            }
            points.Add(pos);
            items.Add(pointTF.GetComponent<PathPointItem>());
        }
        // The start point plus at least one distinct point is needed; otherwise the caller tries
        // the next entry.
        if (points.Count < 2)
        {
            return false;
        }

        MovePathInformation info = pathTF.GetComponent<MovePathInformation>();
        interpolator.Reset();
        interpolator.SetPathEnum(info != null ? info.pathEnum : PathEnum.Path_Curve);
        float time = 0f;
        for (int i = 0; i < points.Count; i++)
        {
            if (i > 0 && speed > 0)
            {
                // Time is cumulative distance divided by speed: points at 0 and (3,4,0) with speed
                // 5 get times 0 and 1. When speed is zero or less, every point gets time 0.
                time += Vector3.Distance(points[i - 1], points[i]) / speed;
            }
            //朝向下一个点
            Vector3 dir = i < points.Count - 1 ? points[i + 1] - points[i] : points[i] - points[i - 1];
            interpolator.AddPoint(points[i], Quaternion.LookRotation(dir), time, new Vector2(0f, 1f), items[i]);
        }
        interpolator.SetOnPointCallBack(OnPathPoint);
        interpolator.StartInterpolation(OnPathEnd, beRotation, eWrapMode.ONCE, false, speed, transform);
        return true;
    }

    void OnPathEnd()
    {
        // Only sets a flag here; the next path starts in Update, not inside the interpolator's
        // callback.
        beNextPath = true;
    }

    //到达带 PathPointItem 的路径点
    void OnPathPoint(PathPointItem pointItem)
    {
        if (pointItem.BeChangeAni && myObject && !myObject.isDead)
        {
            ChangeAnimaType change = pointItem.changeAnimaType;
            // Bosses read bossState and everything else reads enemyState from the same point.
            ObjectBase.StateEnum state = myObject.isBoss ? change.bossState : change.enemyState;
            //天上的 Boss 自己按序号记下攻击、嘲笑、起手
            if (myObject is Virus)
            {
                ((Virus)myObject).PathControl(state, change.index);
            }
            else if (myObject is BossFly)
            {
                ((BossFly)myObject).PathControl(state, change.index);
            }
            else
            {
                // The attack index is set before SetState so the attack state already holds the
                // index to use.
                if (state == ObjectBase.StateEnum.Attack)
                {
                    myObject.curAttackI = change.index;
                }
                myObject.SetState(state);
            }
        }
        if (pointItem.BeSpecialDialogAni)
        {
            SpecialEnemy specialEnemy = myObject as SpecialEnemy;
            if (specialEnemy)
            {
                specialEnemy.SetDialogAni();
            }
        }
        if (pointItem.BeTracker && pointItem.pathTracker)
        {
            // Only stored here; Update switches to this path on the next frame and clears the
            // request.
            trackerPath = pointItem.pathTracker;
        }
    }
}
