//Assembly-CSharp.dll!TaskEndLessWave

using UnityEngine;

/// <summary>
/// Shows the endless wave number and hides itself once its animator's first-layer state reaches
/// normalizedTime 1.
/// </summary>
public class TaskEndLessWave : MonoBehaviour
{
	private void Update()
	{
		if (this.myAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
		{
			base.gameObject.SetActive(false);
		}
	}

	public void SetShowEndLessWave(int num)
	{
		this.endLessWaveNum.setNumber(num);
		base.gameObject.SetActive(true);
	}

	public SpriteNumber endLessWaveNum;

	public Animator myAnimator;
}
