/*
 * Enabling shows the showTF effect and hides the optional HideTF effect, and disabling hides both.
 */
using UnityEngine;

/// <summary>
/// 显示/隐藏特效
/// </summary>
public class ShowOrHideEffect : MonoBehaviour
{
	public Transform showTF;						//显示特效
	public Transform HideTF;						//关闭特效

	void OnEnable()
	{
		showTF.gameObject.SetActive(true);

		if(HideTF)
		{
			HideTF.gameObject.SetActive(false);
		}
	}

	void OnDisable()
	{
		showTF.gameObject.SetActive(false);

		if(HideTF)
		{
			HideTF.gameObject.SetActive(false);
		}
	}
}
