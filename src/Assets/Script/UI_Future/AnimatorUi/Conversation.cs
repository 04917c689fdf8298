/*
 * Shows a speech bubble over a world position. conversation finds the current chapter's Dialoue by
 * chapterType and the line for the role, fills one of two bubbles and plays the clip. After
 * speakSecond it hides the bubbles, sets Player.self.isCanShowDialogue and deactivates this
 * object. SetPlaneToSky shows a fixed line, locks player control and after two seconds calls
 * ChapterMgr.self.ShowFlyShootModel. Both methods place the bubble by projecting through the main
 * camera into the UI camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Conversation : MonoBehaviour {
    [System.Serializable]
    public class Dialoue
    {
        public ChapterTargetType kind;
        public TypeDia[] typeDias;
    }

    [System.Serializable]
    public class TypeDia
    {
        public RoleType type;
        public string word;
        public AudioClip speakAudio;
        public float speakSecond;
    }

    public GameObject XiongDa;
    public GameObject XiongEr;
    public Text TextXiongDa;
    public Text TextXiongEr;
    public Dialoue[] PlayerDialogues;

    private float speakTm;
    private ChapterMgr.ChapterContrl chapterContrl;
    /// <summary>
    /// 角色对话
    /// </summary>
    /// <param name="type"></param>
    /// <param name="position"></param>
    public void conversation(RoleType type, Vector3 position) {
        chapterContrl = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
        // PlayerDialogues must hold an entry for the chapter type, and that entry must hold a line
        // for the role; each lookup returns the first match or null.
        Dialoue dialoue = GetDialoue();
        TypeDia typeDia = GetTypeDia(dialoue,type);
        if (typeDia.type==RoleType.Player) {
            XiongDa.SetActive(true);
            XiongEr.SetActive(false);
            TextXiongDa.text = typeDia.word;
        }
        else {
            XiongEr.SetActive(true);
            XiongDa.SetActive(false);
            TextXiongEr.text = typeDia.word;
        }
        SetPos(position);
        SoundEffectMgr.self.SetPlayEffectAC(typeDia.speakAudio);
        speakTm= typeDia.speakSecond;
        // The coroutine runs on this object, so the object must be active when this is called.
        StartCoroutine(PlaneSpeak());
    }

    Dialoue GetDialoue() {
        Dialoue tdialoue=null;
        for (int i = 0; i < PlayerDialogues.Length; i++) {
            if (PlayerDialogues[i].kind == chapterContrl.chapterType) {
                tdialoue = PlayerDialogues[i];
                break;
            }
        }
        return tdialoue;
    }
    TypeDia GetTypeDia(Dialoue dialoue, RoleType type) {
        TypeDia tdialoue = null;
        for (int i = 0; i < dialoue.typeDias.Length; i++) {
            if (dialoue.typeDias[i].type== type) {
                tdialoue = dialoue.typeDias[i];
                break;
            }
        }
        return tdialoue;
    }
    IEnumerator PlaneSpeak() {
        // WaitForSeconds counts scaled time, so the bubble stays longer while the game is slowed.
        yield return new WaitForSeconds(speakTm);
            XiongDa.SetActive(false);
            XiongEr.SetActive(false);
        Player.self.isCanShowDialogue = true;
        gameObject.SetActive(false);
    }
    void SetPos(Vector3 pos) {
        Vector3 tv3 = Camera.main.WorldToScreenPoint(pos);
        tv3 = UiMgr.self.UICamera.ScreenToWorldPoint(tv3);
        // Puts the bubble at a fixed depth for the UI camera; the screen z from the main camera is
        // discarded.
        tv3.z = 1;
        this.transform.position = tv3;
    }

    /// <summary>
    /// 主角飞机飞向空中
    /// </summary>
    /// <param name="position"></param>
    public void SetPlaneToSky(Vector3 position) {
        Player.self.IsDisControl = true;
        XiongEr.SetActive(true);
        XiongDa.SetActive(false);
        TextXiongEr.text = "让俺出马吧！";
        SetPos(position);
        this.SetCoroutine(() => {
            ChapterMgr.self.ShowFlyShootModel();
            XiongDa.SetActive(false);
            XiongEr.SetActive(false);
            gameObject.SetActive(false);
        },2f);
    }
}
