/*
 * Base for bullet scripts: the owner type decides which layer a bullet may hit.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    protected Transform thisTF;

    public enum SelfType
    {
        Player,
        Enemy,
        FollowT,
        FollowC,
        SupportPlane,
    }
    public SelfType selfType;
    protected int attackTargetLayer;

    protected void SetCheckTargetLayerMask()
    {
        // Player-side owners hit the Enemy layer and Enemy hits Player; SupportPlane matches
        // neither branch, so attackTargetLayer keeps its default 0.
        if (selfType == SelfType.Player || selfType == SelfType.FollowT || selfType == SelfType.FollowC) attackTargetLayer = LayerMask.NameToLayer("Enemy");
        else if (selfType == SelfType.Enemy) attackTargetLayer = LayerMask.NameToLayer("Player");
    }
}
