/*
 * Speech bubble that tracks a SpecialEnemy on screen. SetDialog picks the text and background, and
 * each Update projects the enemy's dialog point through the main camera into UI-camera space. The
 * bubble hides itself when the enemy is gone, dead or inactive, or when the bubble animation
 * finishes one play.
 */
using UnityEngine.UI;
using UnityEngine;

public class FlyDialog : MonoBehaviour
{
    [System.Serializable]
    public enum FlyDialogType
    {
        KBW,
        KLK,
        LD,
        LRP,
        CYB,
        DDX,
    }

    public RawImage dialogTX;
    public RawImage dialogBG;
    public Animator dialogAni;

    public Texture[] dialogTexts;
    public Texture[] dialogBacks;

    Transform myTF;
    RawImage dialogImg;

    SpecialEnemy parentBiont;
    // Use this for initialization
    void Awake()

    {
        myTF = transform;
    }

    // Update is called once per frame
    void Update()
    {
        // SetDialog must run before the next Update; otherwise the null target hides the bubble at
        // once.
        if (parentBiont == null || parentBiont.isDead || !parentBiont.gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            return;
        }

        Vector3 screenPos = Camera.main.WorldToScreenPoint(parentBiont.DialogPosTF != null ? parentBiont.DialogPosTF.position : parentBiont.bodyCenterV3);
        screenPos = UiMgr.self.UICamera.ScreenToWorldPoint(screenPos);
        screenPos.z = 1f;
        myTF.position = screenPos;

        if (dialogAni.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1 || parentBiont.isDead)
        {
            gameObject.SetActive(false);
        }
    }

    public void SetDialog(FlyDialogType type, SpecialEnemy biont)
    {
        dialogTX.texture = dialogTexts[(int)type];
        // The text uses the enum ordinal directly; the background is 0 for KBW and KLK, 1 for LD
        // and CYB, and 2 for the rest.
        if (type == FlyDialogType.KBW || type == FlyDialogType.KLK)
        {
            dialogBG.texture = dialogBacks[0];
        }
        else if (type == FlyDialogType.LD || type == FlyDialogType.CYB)
        {
            dialogBG.texture = dialogBacks[1];
        }
        else
        {
            dialogBG.texture = dialogBacks[2];
        }
        parentBiont = biont;
    }

    void OnDisable()
    {
        parentBiont = null;
    }
}
