/*
 * On enable, places this object at an offset in the player's local space and tweens it with
 * DOTween to a second player-local point. Both points are computed once, so later player movement
 * is not followed.
 */
using UnityEngine;
using DG.Tweening;

public class TornadoMove : MonoBehaviour {
    private Transform thisTF;
    public Vector3 disPositionV3;
    public Vector3 addLocalMoveV3;

    public float time = 1f;
    public bool isLoop;
    public bool isUnscaled;
    public DG.Tweening.LoopType _looptype = LoopType.Yoyo;
    public Ease ease;

    public bool isPlayerSpawn;

    private Biont biont;

    private void Awake()
    {
        thisTF = transform;
    }
    
	void OnEnable () 
    {        
        biont = Player.self;

        thisTF.position = biont.myTF.TransformPoint(disPositionV3);
        Vector3 disPosition = biont.myTF.TransformPoint(addLocalMoveV3);
        Tweener tweener = thisTF.DOMove(disPosition, time).SetEase(ease);
        // A loop count of -1 repeats forever, and SetUpdate(true) runs the tween on unscaled time.
        if (isLoop)
            tweener.SetLoops(-1, _looptype);
        if (isUnscaled)
            tweener.SetUpdate(true);
	}
    
    private void OnDisable()
    {
        // Kills this transform's tweens, so the next enable does not stack a second tween on the
        // first.
        thisTF.DOKill();
    }
}
