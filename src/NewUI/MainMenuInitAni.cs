/*
 * Plays the main menu's intro. It waits for the logo animator's current state to finish, then
 * slides the button groups in from offsets with DOTween, and finally lets PanelMainMenu accept
 * clicks. Awake caches each group's resting anchored position, which InitAni tweens back to. The
 * intro runs only on the first enable; later enables skip straight to the idle logo and unlock
 * clicks at once. Update polls the logo only while initAniOver is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

        //　tweening动画
public class MainMenuInitAni : MonoBehaviour
{
    public PanelMainMenu panelManiMenu;
    public Animator logoAni;
    public AddAnimaEffect aniControl;

    public RectTransform btnGroupTopTF;
    public RectTransform btnGroupBottomTF;
    public RectTransform btnBackTF;
    public RectTransform btnStartTF;
    public RectTransform btnControlTF;

    private AnimatorStateInfo logoStateInfo;

    private AnimatorStateInfo backStateInfo;

    /// <summary>
    /// 0 means waiting for the logo animation to finish; UpdateAni sets it to -1 so the coroutine
    /// starts only once.
    /// </summary>
    private int aniState = 0;

    [System.NonSerialized]
    public bool initAniOver = false;

    private Vector3 posGroupTop = Vector3.zero;
    private Vector3 posGroupBottom = Vector3.zero;
    private Vector3 posBack = Vector3.zero;
    private Vector3 posStart = Vector3.zero;
    private Vector3 posControl = Vector3.zero;
    private bool showInitAni = true;

    void Awake()
    {
        // Copies the layout positions before any tween moves the rectangles, because InitAni
        // offsets them and needs the originals as tween targets.
        if (btnGroupTopTF)
            posGroupTop = new Vector3(btnGroupTopTF.anchoredPosition3D.x, btnGroupTopTF.anchoredPosition3D.y, btnGroupTopTF.anchoredPosition3D.z);
        if (btnGroupBottomTF)
            posGroupBottom = new Vector3(btnGroupBottomTF.anchoredPosition3D.x, btnGroupBottomTF.anchoredPosition3D.y, btnGroupBottomTF.anchoredPosition3D.z);
        if (btnBackTF)
            posBack = new Vector3(btnBackTF.anchoredPosition3D.x, btnBackTF.anchoredPosition3D.y, btnBackTF.anchoredPosition3D.z);
        if (btnStartTF)
            posStart = new Vector3(btnStartTF.anchoredPosition3D.x, btnStartTF.anchoredPosition3D.y, btnStartTF.anchoredPosition3D.z);
        if (btnControlTF)
            posControl = new Vector3(btnControlTF.anchoredPosition3D.x, btnControlTF.anchoredPosition3D.y, btnControlTF.anchoredPosition3D.z);
    }

    void OnEnable()
    {
        aniControl.gameObject.SetActive(false);

        // True only on the first enable, so the full intro plays once per component lifetime.
        ShowInitAni(showInitAni);
        showInitAni = false;
    }

    void Update()
    {
        if (initAniOver)
            return;

        UpdateAni();
    }



    public void ShowInitAni(bool show)
    {
        if (!show)
        {
            initAniOver = true;
            panelManiMenu.canClick = true;
            logoAni.Play("mainmenu_idle", -1, 0);
            return;
        }

        // Hides every button group so that each appears only when InitAni slides it in; setting
        // aniState to 0 restarts the logo wait.
        initAniOver = false;
        aniControl.gameObject.SetActive(true);
        logoAni.gameObject.SetActive(true);
        btnGroupTopTF.gameObject.SetActive(false);
        btnGroupBottomTF.gameObject.SetActive(false);
        btnBackTF.gameObject.SetActive(false);
        btnStartTF.gameObject.SetActive(false);
        btnControlTF.gameObject.SetActive(false);
       
        aniState = 0;
    }


    void UpdateAni()
    {
        switch (aniState)
        {
            case 0:
                logoStateInfo = logoAni.GetCurrentAnimatorStateInfo(0);
                // normalizedTime reaches 1 once the state has played through one full length, so
                // the buttons appear right after the logo animation.
                if (logoStateInfo.normalizedTime >= 1.0f)
                {
                    aniState = -1;
                    logoAni.Play("mainmenu_idle", -1, 0);
                    StartCoroutine(InitAni());
                }
                break;
        }
    }

    IEnumerator InitAni()
    {
        btnGroupTopTF.gameObject.SetActive(true);
        // Starts 200 units left of its resting spot and slides back over 0.3 seconds; the back
        // button comes from the right and the start button from 400 units below.
        btnGroupTopTF.anchoredPosition3D = new Vector3(posGroupTop.x - 200f, posGroupTop.y, posGroupTop.z);
        btnGroupTopTF.DOAnchorPos3D(posGroupTop, 0.3f);

        btnBackTF.gameObject.SetActive(true);
        btnBackTF.anchoredPosition3D = new Vector3(posBack.x + 200f, posBack.y, posBack.z);
        btnBackTF.DOAnchorPos3D(posBack, 0.3f);

        btnGroupBottomTF.gameObject.SetActive(true);
        btnGroupBottomTF.anchoredPosition3D = new Vector3(posGroupBottom.x - 200f, posGroupBottom.y, posGroupBottom.z);
        btnGroupBottomTF.DOAnchorPos3D(posGroupBottom, 0.3f);

        btnStartTF.gameObject.SetActive(true);
        btnStartTF.anchoredPosition3D = new Vector3(posStart.x, posStart.y - 400f, posStart.z);
        btnStartTF.DOAnchorPos3D(posStart, 0.3f);

        btnControlTF.gameObject.SetActive(true);
        btnControlTF.anchoredPosition3D = new Vector3(posControl.x - 200f, posControl.y, posControl.z);
        btnControlTF.DOAnchorPos3D(posControl, 0.3f);

        //　动画结束
        yield return new WaitForSeconds(0.5f);
        // Clicks unlock 0.5 seconds after the tweens start, once the 0.3-second slides have
        // finished.
        panelManiMenu.canClick = true;
        initAniOver = true;
    }
}
