/*
 * Lays out the horizontally scrolling chapter map. Awake collects every ChapterItem from a
 * two-level hierarchy. Each enable jumps the strip to the page that holds the next chapter, clamps
 * it and refreshes every item's lock state. The left and right buttons tween the strip by one
 * viewport width and ignore clicks while a tween runs. adjustChaptersMap keeps the strip in
 * bounds, toggles the arrow buttons, tilts UiMgr's map background in proportion to the scroll and
 * moves the selection marker onto the next chapter to play.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ASL;

public class ChaptersMap : MonoBehaviour {
    public Transform chaptersMap;
    public RectTransform viewPort;
    public Transform chapters;
    public RectTransform chaptersTF;
    public Transform selectPointTF;
    public Button btnLeft;
    public Button btnRight;

    public ChapterItem[] chapterItem;

    private Vector3 initChaptersMapPos;
    private Vector2 viewSize;

    /// <summary>
    /// True while a scroll tween is running, which blocks new moves until the tween completes.
    /// </summary>
    private bool canChaptersMapMove;

    void Awake() {
        chapterItem = new ChapterItem[Data.self.ChapterMaxNum];

        initChaptersMapPos = new Vector3(chaptersTF.anchoredPosition3D.x, chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);

        int chapterI = 0;
        Transform trans = chapters.transform;
        // Chapter indices follow child order, group by group. The total number of grandchildren
        // must not exceed ChapterMaxNum.
        for (int i = 0; i < trans.childCount; i++) {
            Transform tans = trans.GetChild(i);
            for (int j = 0; j < tans.childCount; j++) {
                chapterItem[chapterI] = tans.GetChild(j).GetComponent<ChapterItem>();
                chapterItem[chapterI].setChapterI(chapterI);
                chapterI++;
            }
        }

        viewSize = new Vector2(viewPort.rect.width, viewPort.rect.height);
    }

    void OnEnable() {
        showChapterMapInit();
        showChapterItems();
        if (UiMgr.self.mapBackGround) {
            UiMgr.self.mapBackGround.SetActive (true);
        }
    }

    void OnDisable() {
        if (UiMgr.self.mapBackGround) {
            UiMgr.self.mapBackGround.SetActive (false);
        }
    }

    private void showChapterMapInit() {
        // Each page holds five chapters. With passed index 6 the next chapter is 7, and 7/5 = 1,
        // so the strip shifts left by one viewport width.
        int mapI = (GameDataSave.GetPassChapterI() + 1)/5;
        chaptersTF.anchoredPosition3D = new Vector3(initChaptersMapPos.x - viewSize.x * mapI,
            chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);

        adjustChaptersMap();
    }



    public void BtnLeft() {
        chapersMapMoveTo(new Vector3(viewSize.x, 0, 0));
    }

    public void BtnRight() {
        chapersMapMoveTo(new Vector3(-viewSize.x, 0, 0));
    }

    private void chapersMapMoveTo(Vector3 vec) {
        if (canChaptersMapMove) {
            return;
        }
        canChaptersMapMove = true;

        Vector3 vec3;
        vec3 = new Vector3(
            chaptersTF.anchoredPosition3D.x + vec.x,
            chaptersTF.anchoredPosition3D.y,
            chaptersTF.anchoredPosition3D.z);
        // SetUpdate(true) makes the tween ignore Time.timeScale, so the map still scrolls while
        // time is scaled to zero.
        chaptersTF.DOAnchorPos3D(vec3, 0.3f).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() => {
            canChaptersMapMove = false;
        });
    }

    public void adjustChaptersMap() {
        bool btnL=false, btnR=false;
        float maps;
		// The 20-unit margins count positions near either end as being at that end, so an arrow
		// hides once the strip is within 20 of its limit. Note that btnL controls the right arrow
		// and btnR controls the left one.
		if (chaptersTF.anchoredPosition3D.x <= initChaptersMapPos.x + viewSize.x - chaptersTF.rect.width + 20) {
            btnL = false;
        } else {
            btnL = true;
        }

        if (chaptersTF.anchoredPosition3D.x >= initChaptersMapPos.x - 20) {
            btnR = false;
        } else {
            btnR = true;
        }

        btnRight.gameObject.SetActive (btnL);
        btnLeft.gameObject.SetActive (btnR);
      

        // If the right edge has moved inside the viewport, it is pinned to the viewport's right
        // edge. After that, positions near the start snap back to the start.
        if (chaptersTF.anchoredPosition3D.x + chaptersTF.rect.width <=
            initChaptersMapPos.x + viewSize.x) {
            maps = initChaptersMapPos.x + viewSize.x - chaptersTF.rect.width;

            chaptersTF.anchoredPosition3D = new Vector3(maps, chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);
        }
       


        if (chaptersTF.anchoredPosition3D.x >= initChaptersMapPos.x - 20) {
            chaptersTF.anchoredPosition3D = new Vector3(initChaptersMapPos.x, chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);
        }

        // The tilt is the scroll fraction times 33 degrees. With width 3000 and view 1000, a strip
        // moved 1000 to the left gives 1000/2000*33 = 16.5.
        maps = (initChaptersMapPos.x - chaptersTF.anchoredPosition3D.x) / (chaptersTF.rect.width - viewSize.x) * 33f;

        if (UiMgr.self.mapBG) {
            UiMgr.self.mapBG.localEulerAngles = new Vector3(0, 0, maps);
        }

        // Passed index + 1 must be below chapterItem.Length, because the marker sits on the next
        // chapter to play.
        selectPointTF.position = new Vector3(
            chapterItem[GameDataSave.GetPassChapterI()+1].transform.position.x,
            chapterItem[GameDataSave.GetPassChapterI()+1].transform.position.y,
            chapterItem[GameDataSave.GetPassChapterI()+1].transform.position.z);

    }

    private void showChapterItems() {
        for (int i = 0; i < chapterItem.Length; i++) {
            // Chapters beyond the end of chaptersCtrl borrow entry 0's type. lockType 2 marks a
            // passed chapter, 1 the next playable one and 0 a locked one.
            ChapterMgr.ChapterContrl chapterCtrl = ChapterMgr.self.chaptersCtrl[i <= ChapterMgr.self.chaptersCtrl.Length - 1 ? i : 0];
            //已通关
            if (i < GameDataSave.GetPassChapterI() + 1) {
                chapterItem[i].showChapter(i, chapterCtrl.chapterType, 2);
            }
            else if (i == GameDataSave.GetPassChapterI() + 1) {
                chapterItem[i].showChapter(i, chapterCtrl.chapterType, 1);
            } else {
                chapterItem[i].showChapter(i, chapterCtrl.chapterType, 0);
            }
        }
    }
}
