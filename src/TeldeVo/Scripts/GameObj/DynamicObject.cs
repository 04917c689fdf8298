/*
 * Passes a weather type to the child Animator as the StateI integer and skips repeats of the
 * current value.
 */
using UnityEngine;

public class DynamicObject : MonoBehaviour
{
	weatherType curType;
	Animator animator;

	void Awake()
	{
		animator = GetComponentInChildren<Animator>();
	}

    public void SetState(weatherType type)
    {
		if (curType == type)
		{
			return;
		}
		curType = type;
		animator.SetInteger("StateI", (int)type);
	}
}
