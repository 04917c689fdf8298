/*
 * Drives one chapter button on the map. ChaptersMap assigns its index once, then calls showChapter
 * to set its sprite, number and stars from saved progress. A click opens the level-goal panel only
 * for chapters the player has reached.
 */
using UnityEngine;
using UnityEngine.UI;
using ASL;

public class ChapterItem : MonoBehaviour {
    public Button btn;
    public Transform[] starsTF;
    public SpriteNumber chapterNum;

    void Start() {
    }

    void Update() {
        
    }

    /// <summary>
    /// Each call adds another listener. ChaptersMap calls this once per item in Awake.
    /// </summary>
    public void setChapterI(int chapterI) {
        btn.onClick.AddListener (()=>{
        	BtnChapterInto(chapterI);
        });
    }


    public void showChapter(int chapterI, ChapterTargetType type, int lockType) {
        btn.GetComponent<Image>().sprite = getChapterImgType(type, lockType);
        hideStars();
        // The label shows a one-based number while chapterI is zero-based. Stars fill by count:
        // one star lights slot 1, two also light slot 0, and three also light slot 2.
        chapterNum.setNumber(chapterI + 1);
        if (Data.self.chapterStars[chapterI] >= 1) {
            starsTF[1].gameObject.SetActive(true);
        }
        if (Data.self.chapterStars[chapterI] >= 2) {
            starsTF[0].gameObject.SetActive(true);
        }
        if (Data.self.chapterStars[chapterI] >= 3) {
            starsTF[2].gameObject.SetActive(true);
        }
    }

    private void hideStars() {
        for (int i = 0; i < starsTF.Length; i++) {
            starsTF[i].gameObject.SetActive(false);
        }
    }

    private Sprite getChapterImgType(ChapterTargetType type, int lockType) {
        for (int i = 0; i < PanelSelectChapter.self.chapterImgType.Length; i++) {
            if (type == PanelSelectChapter.self.chapterImgType[i].targetType) {
                // lockType indexes the matched entry's sprites (ChaptersMap passes 0 for locked, 1
                // for the next chapter, 2 for passed). If no entry's type matches, the first
                // entry's first sprite is used.
                return PanelSelectChapter.self.chapterImgType[i].chapterImg[lockType];
            }
        }
        return PanelSelectChapter.self.chapterImgType[0].chapterImg[0];
        
    }

    private void BtnChapterInto(int index) {
        // A chapter can be entered up to one past the last passed chapter: with passed index 3,
        // chapters 0 to 4 open. An index beyond chaptersCtrl falls back to chapter 0.
        if (GameDataSave.GetPassChapterI() + 1 >= index || InitSet.self.passAllChapter) {
            SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
            Data.self.selectChapterI = index >= ChapterMgr.self.chaptersCtrl.Length ? 0 : index;
            Data.self.SetSaveData();
            PanelLevelGoal.OpenPanel(Data.self.selectChapterI);
        }
    }
}
