/*
 * Plays a sequence of child effect steps in time with the parent Biont's "Skill" animation, using
 * the animator's normalized time. Steps switch on in array order as their start fractions are
 * reached. The step switched on last can auto-hide at its own fraction. The object turns itself
 * off at the end of the animation, or on freezing if configured, and OnDisable hides every step.
 */
using UnityEngine;

public class Skill : MonoBehaviour
{
	protected Biont biont;
	
	[System.Serializable]
	public class SkillStep
	{
		[Range(0f,1f)]
		public float StartWithAnim;
		[Range(0f,1f)]
		public float HideWithAnim;
		public bool isAutoHide;
		public Transform skillStepTF;
	}
	
	public SkillStep[] SkillSteps;

	public bool isStopByFrozen;
	
	private SkillStep CurSkillStep;
	private int CurSkillStepI;

	private bool isAllSonHide;

	void Awake()
	{
		biont = GetComponentInParent<Biont>();
	}

	void OnEnable()
	{
		CurSkillStep = null;
		CurSkillStepI = 0;
	}

	void Update ()
	{
		// Nothing advances while the parent's animator is in any other state, so steps stay as
		// they are.
		if(!biont.curAnimatorStateInfo.IsName("Skill"))
		{
			return;
		}
		
		SetCheckAnimState();
		
		HideSelf();
	}
	
	/// <summary>
	/// At most one new step starts per frame. With start fractions 0.2 and 0.5, the first shows at
	/// 20% of the clip and the second at 50%.
	/// </summary>
	private void SetCheckAnimState()
	{
		if(isStopByFrozen && biont.curDebuffType == HurtType.Forzen)
		{
			this.gameObject.SetActive(false);
		}

		// Only the step that started most recently is checked for auto-hide, so an earlier step
		// stays visible once a later one has started.
		if(CurSkillStep != null && CurSkillStep.isAutoHide && biont.curAnimatorStateInfo.normalizedTime >= CurSkillStep.HideWithAnim)
		{
			CurSkillStep.skillStepTF.gameObject.SetActive(false);
		}
		
		if(CurSkillStepI < SkillSteps.Length  && biont.curAnimatorStateInfo.normalizedTime >= SkillSteps[CurSkillStepI].StartWithAnim)
		{
			CurSkillStep = SkillSteps[CurSkillStepI];
			CurSkillStep.skillStepTF.gameObject.SetActive(true);
			CurSkillStepI++;
		}
	}
	
	/// <summary>
	/// isAllSonHide ends true only when no step object is active. When the last step has started,
	/// the object waits for both that and the clip's end. Otherwise it turns off at the clip's end
	/// alone.
	/// </summary>
	private void HideSelf()
	{
		for(int i = 0 ; i < SkillSteps.Length ; i++)
		{
			if(SkillSteps[i].skillStepTF.gameObject.activeSelf)
			{
				isAllSonHide = false;
				break;
			}
			else
			{
				isAllSonHide = true;
			}
		}
		
		if(CurSkillStep == SkillSteps[SkillSteps.Length - 1])
		{
			if(isAllSonHide && biont.curAnimatorStateInfo.normalizedTime >= 1f)
			{
				this.gameObject.SetActive(false);
			}
		}
		else
		{
			if(biont.curAnimatorStateInfo.normalizedTime >= 1f)
			{
				this.gameObject.SetActive(false);
			}
		}
	}
	
	void OnDisable()
	{
		for(int i = 0 ; i < SkillSteps.Length ; i++)
		{
			SkillSteps[i].skillStepTF.gameObject.SetActive(false);
		}
	}
}
