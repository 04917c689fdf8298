/*
 * Runs a loading screen that survives scene loads. Start reads a saved flag to choose between
 * playing two intro animations first or going straight to the progress bar. Update then drives a
 * state machine through animation1, animation2 and the bar. The bar climbs 0.01 per frame and,
 * near 98%, starts loading UIScene asynchronously, while a particle marker follows the fill along
 * x.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Init : MonoBehaviour
{

    void Start()
    {
        // Keeps this loader alive when UIScene replaces the current scene.
        DontDestroyOnLoad(gameObject);
        // Only the stored string "1" counts as shown; a missing key plays the intro.
        beShowAnimation = (PlayerPrefs.GetString("beShowAnimation") == "1")?true:false;
        // ShowAniAgain forces the intro. Otherwise the flag is saved as "1" before the animations
        // run, so they play on the first launch only.
        if (!beShowAnimation || ShowAniAgain)
        {
            animation1TF.gameObject.SetActive(true);
            animation2TF.gameObject.SetActive(false);
            progress.gameObject.SetActive(false);
            beShowAnimation = true;
            PlayerPrefs.SetString("beShowAnimation", !beShowAnimation?"0":"1");
            loadState = 0;
        }
        else
        {
            animation1TF.gameObject.SetActive(false);
            animation2TF.gameObject.SetActive(false);
            progress.gameObject.SetActive(true);
            loadState = 3;
        }
        initPoint = new Vector3(particle_load.position.x, particle_load.position.y, particle_load.position.z);
        disPoint = particle_end.position - particle_load.position;
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
        progaressIma.fillAmount = DisplayProgress;
        ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
    }

    void Update()
    {
        LoadAni();
    }
    void LoadAni()
    {
        switch (loadState)
        {
            case 0:
                animation1TF.gameObject.SetActive(true);
                animation2TF.gameObject.SetActive(false);
                progress.gameObject.SetActive(false);
                loadState = 1;
                break;
            case 1:
                curAnimatorState = animation1.GetCurrentAnimatorStateInfo(0);
                if (curAnimatorState.normalizedTime >= 1.0f)
                {
                    loadState = 2;
                    animation1TF.gameObject.SetActive(false);
                    animation2TF.gameObject.SetActive(true);
                    progress.gameObject.SetActive(false);
                }
                break;
            case 2:
                curAnimatorState = animation2.GetCurrentAnimatorStateInfo(0);
                if (curAnimatorState.normalizedTime >= 1.0f)
                {
                    loadState = 3;
                    animation1TF.gameObject.SetActive(false);
                    animation2TF.gameObject.SetActive(false);
                    progress.gameObject.SetActive(true);
                }
                break;
            case 3:
                animation1TF.gameObject.SetActive(false);
                animation2TF.gameObject.SetActive(false);
                progress.gameObject.SetActive(true);
                btnBack.gameObject.SetActive(false);
                loadState = 4;
                break;
            case 4:
                {
                    // Starting from 0.05, about 92 frames pass before the loader starts. A value
                    // in (0.97, 0.98] starts LoadGame and steps past 0.98 in the same frame, so
                    // the load starts once and the bar then holds at 98 or 99%.
                    if (DisplayProgress <= 0.97f)
                    {
                        DisplayProgress += 0.01f;
                    }
                    else if (DisplayProgress <= 0.98f)
                    {
                        StartCoroutine(LoadGame());
                        DisplayProgress += 0.01f;
                    }
                    progaressIma.fillAmount = DisplayProgress;
                    // Truncates the percentage: a fill of 0.985 shows 98%.
                    ProgressText.text = ((int)(progaressIma.fillAmount*100)).ToString() + "%";
                    break;
                }
        }
        updateParticleLoad();
    }

    IEnumerator LoadGame()
    {
        SceneAsyncOperation = Application.LoadLevelAsync("UIScene");
        yield return SceneAsyncOperation;
    }
    
    /// <summary>
    /// This local DisplayProgress shadows the field, so the ramp starts from 0 and leaves the value
    /// LoadAni advances untouched.
    /// </summary>
    IEnumerator InitGame()
    {
        float DisplayProgress = 0.0f;
        float ToProgress = 0.0f;

        yield return new WaitForEndOfFrame();

        SceneAsyncOperation = Application.LoadLevelAsync("UIScene");

        while (SceneAsyncOperation.isDone)
        {
            ToProgress = SceneAsyncOperation.progress;
            while (DisplayProgress < ToProgress)
            {
                DisplayProgress += 0.01f;
                progaressIma.fillAmount = DisplayProgress;
                ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
                yield return null;
            }
        }

        // Takes about 100 frames from empty to full, then this object is hidden.
        ToProgress = 1.0f;
        while (DisplayProgress < ToProgress)
        {
            DisplayProgress += 0.01f;
            progaressIma.fillAmount = DisplayProgress;
            ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
            yield return null;
        }
        gameObject.SetActive(false);
        yield return null;
    }

    /// <summary>
    /// Skips the intro: state 3 shows the bar and hides this button.
    /// </summary>
    public void BtnBack()
    {
        loadState = 3;
    }

    void updateParticleLoad()
    {
        // Only x moves: with load at x=-2, end at x=4 and a fill of 0.5, the marker sits at -2 + 6
        // * 0.5 = 1.
        progressparticle.position = new Vector3(initPoint.x + disPoint.x * progaressIma.fillAmount, progressparticle.position.y, progressparticle.position.z);
    }


    public Transform animation1TF;
    public Transform animation2TF;
    public Transform progress;
    public Animator animation1;
    public Animator animation2;
    public AnimatorStateInfo curAnimatorState;
    public Transform btnBack;
    public Image progaressIma;
    public Text ProgressText;
    /// <summary>
    /// 0 shows animation1, 1 waits for it to finish, 2 waits for animation2, 3 shows the bar, 4
    /// advances it.
    /// </summary>
    private int loadState;
    bool beShowAnimation;

    public Transform particle_load;
    public Transform particle_end;
    public Transform progressparticle;
    Vector3 disPoint;
    Vector3 initPoint;
    public bool ShowAniAgain;
    AsyncOperation SceneAsyncOperation;
    float DisplayProgress = 0.05f;
}
