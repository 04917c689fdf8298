/*
 * Marks a pooled copy with its home parent and restores its starting scale each time it is
 * disabled.
 */
using UnityEngine;

public class PoolSign : MonoBehaviour
{
    public Transform spawnParentTF;

    private Vector3 localScale;
    private void Awake()
    {
        localScale = transform.localScale;
    }

    private void OnDisable()
    {
        transform.localScale = localScale;
    }
}
