/*
 * Drives the SkillPre animator state. Each frame it tests the next Player.self.skillPreData entry,
 * and once normalized time passes that entry's aniTM it spawns or shows the entry's effect, plays
 * its clip and starts its tweened body move. It fires one entry per frame, then switches the
 * player to the Skill state when the clip completes.
 */
using UnityEngine;
using DG.Tweening;

public class Ani_Robot6_SkillPre : StateMachineBehaviour
{
    /// <summary>
    /// Next skillPreData entry to fire. It is reset on every state enter, so the list replays each
    /// time the state plays.
    /// </summary>
    int skillIndex;

    // 动画播放
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        skillIndex = 0;
    }

    // 动画更新
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!stateInfo.IsName("SkillPre")) return;
        if (skillIndex < Player.self.skillPreData.Length)
        {
            Player.SkillData skillPre = Player.self.skillPreData[skillIndex];
            if (skillPre.aniTM < stateInfo.normalizedTime)
            {
                if (skillPre.aniObjEffect.effectObj)
                {
                    if (skillPre.aniObjEffect.beCreatObj && skillPre.aniObjEffect.effectObj)
                    {
                        Vector3 spawnEftPos = skillPre.aniObjEffect.effectPos.position + skillPre.aniObjEffect.disPos;
                        Data.self.objectPool.SetSpawn(skillPre.aniObjEffect.effectObj, spawnEftPos, Quaternion.identity, null, true);
                    }
                    else skillPre.aniObjEffect.effectObj.SetActive(true);
                }

                if (skillPre.aniObjEffect.effectAudioClip)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(skillPre.aniObjEffect.effectAudioClip);
                }
                // A moveTM of zero means this entry has no body move.
                if (skillPre.moveEvent.moveTM != 0) Player.self.MyTFBody.DOLocalMove(skillPre.moveEvent.distanceMoveV3,skillPre.moveEvent.moveTM);
                skillIndex++;//播放动画事件
            }
        }      
        // Past 85% of the clip this repeats on every later frame, not just once.
        if(stateInfo.normalizedTime >0.85 && FollowC.self){
			FollowC.self.SetPlayerInSkill(false);
		}
        if (stateInfo.normalizedTime >= 1.0f)
        {
            Player.self.SetState(Player.StateEnum.Skill);
        }
    }

}
