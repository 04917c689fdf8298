/*
 * Audio manager kept across scenes and reached through self. It drives four AudioSources:
 * background music, overlapping effects, interruptible character speech and one looping sound.
 * SetPlayEffectAC sends clips found in E_UI_Tank or E_UI_Plane to the speech source and plays
 * every other clip as a one-shot effect. The volume setters group the sources so that muting or
 * unmuting sets them all at once.
 */
using System;
using UnityEngine;

public class SoundEffectMgr : MonoBehaviour {
    public static SoundEffectMgr self;
    public AudioSource bgAS;
    public AudioSource effectAS;
    public AudioSource speakAS;
    public AudioSource loopaudio;
    public AudioClip M_BG_Menu;
    public AudioClip M_BG_Try;
    public AudioClip m_BG_Sky;
    public AudioClip M_BG_SkyBoss;
    public AudioClip E_Btn_Back;
    public AudioClip E_Btn_Click;
    public AudioClip E_Btn_Start;
    public AudioClip E_Open_ReadPacket;
    public AudioClip E_logo;
    public AudioClip E_UpLV_Down;
    public AudioClip E_UpLV_Ani;

    public AudioClip[] E_UI_Tank;
    public AudioClip[] E_UI_TankCar;
    public AudioClip[] E_UI_Plane;
    public AudioClip[] E_UI_PlaneAir;

    public AudioClip[] E_Settle_Star;
    public AudioClip[] E_Pass_Level;
    public AudioClip E_Settle_Fail;
    public AudioClip E_Settle_Success;
    public AudioClip E_Login_Get;
    public AudioClip E_Luckey_Get;
    public AudioClip E_Role1_5;
    public AudioClip E_TargetApp;
    public AudioClip E_FlyToSky;
    public AudioClip E_SkyBossWarn;
    public AudioClip E_Tank6DuoJiao;
    public AudioClip E_FlySkillCome;
    public AudioClip E_TransformCar;
    public AudioClip E_TransformRobot;
    public AudioClip E_LotteryGet;
    public AudioClip E_T5_Try;
    public AudioClip E_T5_Hand;
    public AudioClip E_T5_Foot;
    public AudioClip[] E_EndlessSuccess;
    public AudioClip E_TreasureOpen;
    public AudioClip E_Score;/////////////////积分播报音效
    public AudioClip E_Repair;//////修复音效
    public AudioClip E_BuyChange;//////星币购买

    [NonSerialized]
    public bool beAllSoundPlay;
    void Awake () {
        self = this;
        DontDestroyOnLoad(gameObject);
    }
    public void SetAllSoundPlay () {
        beAllSoundPlay = true;
        SetBgAudioVolume(1f);
        SetEffectAudioVolume(1f);
        SetSpeakAudioVolume(1f);
    }
    public void SetAllSoundStop () {
        beAllSoundPlay = false;
        SetBgAudioVolume(0);
        SetEffectAudioVolume(0);
        SetSpeakAudioVolume(0);
    }
    //特效播报
    public void SetPlayEffectAC (AudioClip audioClip) {
        if (audioClip == null) { return; }
        if (beRoleAudio(audioClip)) {
            SetPlaySpeakAC(audioClip);
        } else {
            // PlayOneShot lets effects overlap instead of replacing the source's clip.
            effectAS.PlayOneShot(audioClip);
        }
    }
    public void SetPlayEffectAC (AudioClip audioClip, float volume) {
        if (beRoleAudio(audioClip)) {
            SetPlaySpeakAC(audioClip);
        } else {
            // The volume argument scales the effect source's own volume for this one shot; speech
            // clips ignore it.
            effectAS.PlayOneShot(audioClip, volume);
        }
    }
    //人物
    public void SetPlaySpeakAC (AudioClip audioClip) {
        // Stopping first means a new speech line cuts off any line still playing.
        speakAS.Stop();
        speakAS.clip = audioClip;
        speakAS.Play();
    }
    public void SetStopSpeakAC () {
        speakAS.Stop();
    }
    //无限延续播报
    public void SetPlayloopAC (AudioClip audioClip) {
        loopaudio.clip = audioClip;
        loopaudio.Play();
    }
    /// <summary>
    /// Resumes or stops whatever clip SetPlayloopAC(AudioClip) last assigned.
    /// </summary>
    public void SetPlayloopAC (bool isPlay) {
        if (isPlay) {
            loopaudio.Play();
        } else {
            loopaudio.Stop();
        }
    }
    //背景音乐
    public void SetPlayBgAC (AudioClip audioClip) {
        // Assigning a new clip and calling Play restarts background music from the beginning.
        bgAS.clip = audioClip;
        bgAS.Play();
    }
    //背景音乐音量
    public void SetBgAudioVolume (float volume) {
        bgAS.volume = volume;
    }
    //人物及循环音量
    public void SetSpeakAudioVolume (float volume) {
        // The loop source shares the speech volume.
        loopaudio.volume = volume;
        speakAS.volume = volume;
    }
    //特效音乐音量
    public void SetEffectAudioVolume (float volume) {
        effectAS.volume = volume;
    }
    public void SetLoopAudioStop () {
        loopaudio.Stop();
    }

    /// <summary>
    /// Scans the tank and plane voice arrays by reference. E_UI_TankCar and E_UI_PlaneAir are not
    /// checked, so their clips play as effects.
    /// </summary>
    bool beRoleAudio (AudioClip audioClip) {
        for (int i = 0; i < E_UI_Tank.Length; i++) {
            if (audioClip == E_UI_Tank[i]) {
                return true;
            }
        }
        for (int i = 0; i < E_UI_Plane.Length; i++) {
            if (audioClip == E_UI_Plane[i]) {
                return true;
            }
        }
        return false;
    }
}
