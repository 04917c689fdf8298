/*
 * Runs the chapter-select screen as a singleton that persists under the UI canvas. OpenPanel
 * fetches it from UiMgr on first use. openPanel then shows it, points a tutorial finger at Start
 * when no chapter has been passed, sets the YSQ button from its tutorial state, and offers a push
 * gift unless a tutorial panel is open. The Btn methods, called from BtnControlSelectChapter,
 * either launch a chapter through PanelLevelGoal or open another panel, sometimes closing this
 * screen, and log page visits.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSelectChapter : MonoBehaviour {
    public const string panelName = "PanelSelectChapter";
    public static PanelSelectChapter self;

    public Transform btnStartTF;
    public ChaptersMap chapterMap;
    public Transform btnYSQTF;
    public Transform btnEndLess;//无尽模式按钮

    [System.Serializable]
    public class ChapterBtnType {
        public ChapterTargetType targetType;
        public Sprite[] chapterImg; 
    }

    public ChapterBtnType[] chapterImgType;


    void Awake() {
        // The panel is kept across scene loads and reparented without keeping its world position,
        // so it lays out under the canvas. The endless button starts hidden.
        DontDestroyOnLoad(gameObject);

        transform.SetParent(UiMgr.self.uiCanvas.transform, false);

        btnEndLess.gameObject.SetActive (false);
    }

    void OnEnable() {
        UiDepth.self.SetPanelDepthOrder(gameObject);
        UiMgr.self.PanelAction.Add (() => {
            BtnBack ();
        });
    }

    void OnDisable() {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1) {
            UiMgr.self.PanelAction.RemoveAt (UiMgr.self.PanelAction.Count - 1);
        }
    }

    public static bool bePanelActive() {
        if (self == null || !self.gameObject.activeSelf) {
            return false;
        }
        return true;
    }

    public static void OpenPanel() {
        if (self == null) {
            Transform tran = UiMgr.self.GetPanel (panelName);
            if (tran) {
                self = tran.GetComponent<PanelSelectChapter> ();
            }
        }
        self.openPanel();
    }

    public void openPanel() {
        gameObject.SetActive(true);

        // GetPassChapterI() + 1 == 0 means no chapter has been passed yet, so the first-play
        // finger points at the Start button.
        if (GameDataSave.GetPassChapterI() + 1 == 0) {
            PanelTeach.self.SetFreeTeach (btnStartTF, Vector3.zero, true, TeachFingerDic.F_LeftDown);
        }

        // The YSQ button appears only once its tutorial is finished. Until then it stays hidden,
        // and the tutorial panel opens with it as the target.
        if (btnYSQTF.GetComponent<BtnYSQ> ().beShowYSQBtn) {
            if (TeachMgr.self.CheckTeachOver (TeachEnum.Teach_YSQ)) {
                btnYSQTF.gameObject.SetActive (true);
            } else {
                btnYSQTF.gameObject.SetActive (false);
                PanelTeach.OpenPanel (TeachEnum.Teach_YSQ, btnYSQTF, GameDataSave.GetPassChapterI() + 1);
            }
        } else {
            btnYSQTF.gameObject.SetActive (false);
        }

        // The gift is skipped while a tutorial is showing, so the gift popup does not cover it.
        if (!PanelTeach.bePanelActive())
        {
            ShowPushGift();
        }
    }

    public void exitPanel() {
        gameObject.SetActive(false);
    }

    public void BtnBack() {
        AldeniaManager.GetInstance.SendPageLog (false, "返回按钮", "熊二飞机选择界面");
		exitPanel();
        PanelSelectPlane.OpenPanel (false, false, false);
	}

    public void BtnStart() {
        // Clears the free-teach finger, then picks the chapter right after the last passed one and
        // saves that choice before opening its goal panel.
        PanelTeach.self.SetFreeTeach (null, Vector3.zero, false, TeachFingerDic.F_RightDown);
        Data.self.selectChapterI = GameDataSave.GetPassChapterI() + 1;
        Data.self.SetSaveData();
        PanelLevelGoal.OpenPanel(Data.self.selectChapterI);
        
        Data.self.endlessMode = false;
	}

	public void BtnSelectTank() {
		exitPanel();
		PanelSelectTank.OpenPanel (true, false, false);
	}

	public void BtnSelectPlane() {
		exitPanel();
		PanelSelectPlane.OpenPanel (true, false, false);
	}

    public void BtnFindTreasure() {
        AldeniaManager.GetInstance.SendPageLog (false, "寻宝", "寻宝界面");
		PanelLucky.OpenPanel ();
	}

    public void BtnVip() {
        AldeniaManager.GetInstance.SendPageLog (false, "VIP", "双vip界面");
        PanelVip.OpenPanel(false);
	}

	public void BtnYSQ() {
		PanelTeach.self.SetEndTeach (TeachEnum.Teach_YSQ);
		PanelGiftYSQ.OpenPanel ();
    }

	public void BtnEndLessGoal() {
		// Ends the endless tutorial if any tutorial panel is open or the current tutorial is the
		// endless one.
		if (PanelTeach.bePanelActive() || PanelTeach.self.teachEnum == TeachEnum.Teach_EndLess) {
			PanelTeach.self.SetEndTeach (TeachEnum.Teach_EndLess);
		}
		PanelLevelGoalEndLess.OpenPanel();
	}

    /// <summary>
    /// 显示推送礼包
    /// </summary>
    private void ShowPushGift()
    {
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_SelectChapter);
    }

}
