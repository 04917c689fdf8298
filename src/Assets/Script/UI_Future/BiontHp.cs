/*
 * Keeps a health bar over a Biont. Each frame it projects the Biont's position plus Heigh through
 * the main camera into the UI camera and sets the fill to curHp/maxHp. The first time the ratio
 * falls to the warning level, it swaps to the warning sprite and shows the flashing image instead.
 * A second image trails the real fill in steps. setFatherTF must run before the first Update,
 * because Update reads WorldBiont's health.
 */
using UnityEngine;
using UnityEngine.UI;

public class BiontHp : MonoBehaviour {

    public Transform HpShowTF;
    public Transform Hp;
    public Sprite[] HpSprite;

    public Image HpIma;
    public Image HpMutipleIma;
    public Image FlashIma;

    private Transform WorldBiontTF;
    private Biont WorldBiont;

    private float Heigh;
    public float MutipleIntervalTm=0.05f;
    private float tempFillAmount;
    private float HpMutipleFillAmount ;
    private float tempMutipleIntervalTm;

    private float warningNum;
    private bool isWarning;


    private bool isStarted;
    /// <summary>
    /// isStarted stops OnEnable from initialising before Start on the first activation; after that,
    /// each re-enable initialises in OnEnable.
    /// </summary>
    void Start() {
        isStarted = true;
        SetInit();
    }

    void OnEnable() {
        if (isStarted) {
            SetInit();
        }
        HpShowTF.gameObject.SetActive(true);
        Hp.gameObject.SetActive(true);
    }

    void SetInit() {
        if (WorldBiontTF == null) {
            WorldBiontTF = this.transform;
        }
    }


    public void setFatherTF(Biont biont,float heigh,int maxHp,float warning) {
        isWarning = false;
        WorldBiont = biont;
        WorldBiontTF = biont.myTF;
        Heigh = heigh;
        HpIma.fillAmount = 1f;
        HpMutipleIma.fillAmount = 1f;
        HpMutipleFillAmount = 1f;
        HpIma.sprite = HpSprite[0];
        warningNum = warning;
        FlashIma.gameObject.SetActive(false);
        HpIma.gameObject.SetActive(true);
    }

    void Update() {
        if (WorldBiontTF==null || Camera.main==null) {
            this.transform.gameObject.SetActive(false);
            return;
        }

        // Data.self.isNonShowHpTF hides the display root globally while tracking continues.
        if (Data.self.isNonShowHpTF) {
            if (HpShowTF.gameObject.activeSelf) {
                HpShowTF.gameObject.SetActive(false);
            }
        }
        else {
            if (!HpShowTF.gameObject.activeSelf) {
                HpShowTF.gameObject.SetActive(true);
            }
        }

        Vector3 tv3 = Vector3.zero;
        tv3 = Camera.main.WorldToScreenPoint(WorldBiontTF.position + new Vector3(0, Heigh, 0));
        tv3 = UiMgr.self.UICamera.ScreenToWorldPoint(tv3);
        tv3.z = 1;
        this.transform.position = tv3;
        tempFillAmount = (float)WorldBiont.curHp / (float)WorldBiont.maxHp;
        // The warning state latches, and only setFatherTF clears it, so healing above the
        // threshold keeps the warning look.
        if (!isWarning) {
            if (tempFillAmount <= warningNum) {
                HpIma.sprite = HpSprite[1];
                isWarning = true;
                FlashIma.gameObject.SetActive(true);
                HpIma.gameObject.SetActive(false);
            }
        }
        if (tempFillAmount != HpIma.fillAmount)
        {
            HpIma.fillAmount = tempFillAmount;
        }
        FlashIma.fillAmount = tempFillAmount;
        showHpMutiple();
    }
    private void showHpMutiple()
    {
        // The trailing image waits MutipleIntervalTm between steps, and each step removes one
        // frame's deltaTime of fill. At 60 fps with 0.05 s that is one step every three or four
        // frames, roughly a quarter to a third of the bar per second, until it is no longer above
        // the real fill.
        if (tempMutipleIntervalTm>0) {
            tempMutipleIntervalTm -= Tool.deltaTime;
        }
        else if(HpIma.fillAmount< HpMutipleIma.fillAmount) {
            HpMutipleFillAmount -= Tool.deltaTime;
            HpMutipleIma.fillAmount = HpMutipleFillAmount;
            this.tempMutipleIntervalTm = MutipleIntervalTm;
        }
    }
}
