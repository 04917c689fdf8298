//Assembly-CSharp.dll!TaskTip

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the wave warning. The final wave uses waveType[1] without a number; other waves use
/// waveType[0] plus the wave number. The tip hides itself when its animation ends.
/// </summary>
public class TaskTip : MonoBehaviour
{
	private void Update()
	{
		this.checkTaskTip();
	}

	private void checkTaskTip()
	{
		this.curAnimatorStateInfo = this.myAnimator.GetCurrentAnimatorStateInfo(0);
		if (this.curAnimatorStateInfo.normalizedTime >= 1f)
		{
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Activating this object last means Update starts checking only after the image and number are
	/// set.
	/// </summary>
	public void showTaskTip(int wavenums, int maxwave)
	{
		this.waveNear.gameObject.SetActive(true);
		if (wavenums == maxwave)
		{
			this.waveImg.texture = this.waveType[1];
			this.waveNums.gameObject.SetActive(false);
		}
		else
		{
			this.waveNums.setNumber(wavenums);
			this.waveNums.gameObject.SetActive(true);
			this.waveImg.texture = this.waveType[0];
		}
		base.gameObject.SetActive(true);
	}

	public Transform waveNear;

	public Animator myAnimator;

	public RawImage waveImg;

	public SpriteNumber waveNums;

	public Texture[] waveType;

	private AnimatorStateInfo curAnimatorStateInfo;
}
