/*
 * Coordinates the pig show objects of the BossShoePig boss. Each public call fans a state or
 * special-attack step out to the pigShows entries and, for some steps, plays the matching sound.
 * On enable, it takes the BossShoePig on the same object and hands it to every PigShow. Special
 * attacks are split into a ready, a middle and an end step.
 */
using DG.Tweening;
using UnityEngine;

public class ThreePigMgr : MonoBehaviour {

    public PigShow[] pigShows;

    public AudioClip special1Audio;
    public AudioClip special2Audio;
    public AudioClip comeAudio;
    public AudioClip provocationAuido;
    public AudioClip deadAudio;
    public AudioClip pigDeadAudio;

    private BossShoePig bossShoePig;

    [System.NonSerialized]
    public int attackI;

    private void OnEnable()
    {
        bossShoePig = GetComponent<BossShoePig>();
        for (int i = 0; i < pigShows.Length; i++)
            pigShows[i].SetBoss(bossShoePig);
    }

    public void SetComeProvocation()
    {
        for (int i = 0; i < pigShows.Length; i++)
            pigShows[i].SetState(PigShow.ShowEnum.ComeProvocation);

        SoundEffectMgr.self.SetPlayEffectAC(comeAudio);
    }

    /// <summary>
    /// WalkBossShoePig calls this when the boss's walk-in ends.
    /// </summary>
    public void SetCarProvocation()
    {
        for (int i = 0; i < pigShows.Length; i++)
            pigShows[i].SetState(PigShow.ShowEnum.CarProvocation);
        SoundEffectMgr.self.SetPlayEffectAC(provocationAuido);
    }

    public void SetHurt()
    {
        for (int i = 0; i < pigShows.Length; i++)
            pigShows[i].SetState(PigShow.ShowEnum.Hurt);
    }

    /// <summary>
    /// The special steps address pigShows[0] and pigShows[2] by index, so the array needs at least
    /// three entries. Pig 0 always gets variant 2, and pig 2 gets 0 or 1 at random.
    /// </summary>
    public void SetSpecialAttack1Ready()
    {
        attackI = 1;
        pigShows[0].SetSpecialStart(2);
        if (Random.Range(0, 2) == 0)
            pigShows[2].SetSpecialStart(0);
        else
            pigShows[2].SetSpecialStart(1);

        SoundEffectMgr.self.SetPlayEffectAC( special1Audio);
    }

    public void SetSpecialAttack2Ready()
    {
        attackI = 2;
        // Unlike attack 1, this also calls the boss's SetSpecialAttack2Times before starting the
        // pigs.
        bossShoePig.SetSpecialAttack2Times();
        pigShows[0].SetSpecialStart(2);
        if (Random.Range(0, 2) == 0)
            pigShows[2].SetSpecialStart(0);
        else
            pigShows[2].SetSpecialStart(1);
        SoundEffectMgr.self.SetPlayEffectAC( special2Audio);
    }

    public void SetSpecialAttack(int index)
    {
        for (int i = 0; i < pigShows.Length; i++)
            pigShows[i].SetSpecialMiddle(index);
    }

    /// <summary>
    /// Pig 2 always ends with variant 0, and pig 0 picks 0 or 1 at random.
    /// </summary>
    public void SetSpecialAttackEnd()
    {
        pigShows[2].SetSpecialEnd(0);
        if (Random.Range(0, 2) == 0)
            pigShows[0].SetSpecialEnd(0);
        else
            pigShows[0].SetSpecialEnd(1);
    }

    public void SetDead()
    {
        // Each PigShow receives this manager's transform.
        for (int i = 0; i < pigShows.Length; i++)
            pigShows[i].SetDead(transform);
    }

    public void SetDown()
    {
        for (int i = 0; i < pigShows.Length; i++)
            pigShows[i].SetState(PigShow.ShowEnum.Down);
        // Both death sounds are started together.
        SoundEffectMgr.self.SetPlayEffectAC(deadAudio);
        SoundEffectMgr.self.SetPlayEffectAC(pigDeadAudio);
    }





}
