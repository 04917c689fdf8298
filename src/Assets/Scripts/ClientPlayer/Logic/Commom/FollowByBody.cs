/*
 * Each frame copies BodyTF's local position onto this transform's local position.
 */
using UnityEngine;
using DG.Tweening;

public class FollowByBody : MonoBehaviour
{
    Transform MyTF;
    public Transform BodyTF;

    void Awake()
    {
        MyTF = transform;
    }

    void Update()
    {
        if (MyTF.localPosition != BodyTF.localPosition)
        {
            MyTF.localPosition = BodyTF.localPosition;
        }
    }
}
