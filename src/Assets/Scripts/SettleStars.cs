/*
 * Animates the level-end star rating. showStars hides every star, then starts one coroutine per
 * earned star with staggered delays. Each star plays its sound and appears, and after further
 * delays its particle object shows and the background animation restarts.
 */
using UnityEngine;
using System.Collections;

public class SettleStars : MonoBehaviour {
    //恭喜破关奖励的星星数量
    public Transform[] starsTF;
	public Transform[] particle_stars;
	public ParticleSystem[] starsParticle;

	public Animator backBGAni;

	public float starsDelayNextTM = 0.2f;
	public float starsParticleAppearDelayTM = 0.3f;
	public float backBGAniDelayTM = 0.1f;

	void hideTransform()
	{
		for(int i = 0; i < starsTF.Length;i++)
		{
			starsTF[i].gameObject.SetActive(false);
		}

		for(int j = 0;j < particle_stars.Length;j++)
		{
			particle_stars[j].gameObject.SetActive(false);
		}
	}
	//展示结算界面的各种信息
	public void showStars(int nums)
	{
		hideTransform();
		// Delays grow by starsDelayNextTM per star, so with the default of 0.2, three stars start
		// at 0.1, 0.3 and 0.5.
		float delTime = 0.1f;
		for(int i = 0; i < starsTF.Length; i++)
		{
			if(i < nums)
			{
				StartCoroutine( showStarAni(i, delTime));
				delTime += starsDelayNextTM;
			}
		}
	}

	IEnumerator showStarAni(int index, float delaytime)
	{
		yield return StartCoroutine(Data.self.GameDelayTime(delaytime));

		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Settle_Star[index]);

		starsTF[index].gameObject.SetActive(true);

		StartCoroutine(showParticleStar(index, starsParticleAppearDelayTM));

		StartCoroutine(showBackBGAni(backBGAniDelayTM));
	}

	IEnumerator showParticleStar(int index, float delaytime)
	{
		yield return StartCoroutine(Data.self.GameDelayTime(delaytime));

		particle_stars[index].gameObject.SetActive(true);
	}

	IEnumerator showBackBGAni(float delaytime)
	{
		yield return StartCoroutine(Data.self.GameDelayTime(delaytime));
		// Normalized time 0 replays the state from its start for every star.
		backBGAni.Play("cg_jiesuan_2",-1, 0f);
	}
}
