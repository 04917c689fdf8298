/*
 * Shows a line of dialogue in a UI Text, either all at once or a few characters at a time.
 * SetDialogStr stores the string and toggles the object off and on, so OnEnable clears the text
 * and the next Update calls ShowDialog once. In word mode, ShowDialogWord waits intervalTime,
 * reveals dialogIndex more characters and restarts itself. It stops when the whole string is shown
 * or when showDialogAni is cleared, as SetDialogOver does when it shows the full text at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DoDialogAni : MonoBehaviour {
    /// <summary>
    /// 对话文本
    /// </summary>
    public Text dialogTX;

    /// <summary>
    /// 类型（一次性显示或-只要延迟就可文字一个个显示）
    /// </summary>
    public DialogEnum dialogEnum;

    [System.Serializable]
    public enum DialogEnum {
        Dialog_All = 0, //对白一次性全出来
        Dialog_Word = 1 //对白文字是一个个出来
    }

    /// <summary>
    /// 播放是否真实时间
    /// </summary>
    public bool ignoreTime;

    /// <summary>
    /// 间隔时间
    /// </summary>
    [KV.VisibilityWithEnum("dialogEnum", true, new int[] { 1 })]
    public float intervalTime;

    /// <summary>
    /// With 2 on a 7-character string, the text shows 2, 4 and 6 characters, then the full 7 once
    /// the index reaches 8.
    /// </summary>
    [KV.VisibilityWithEnum("dialogEnum", true, new int[] { 1 })]
    public int dialogIndex; //对白文字增加个数

    /// <summary>
    /// 不显示的文字
    /// </summary>
    private string dialogStr;

    /// <summary>
    /// 是否可动画播放
    /// </summary>
    [System.NonSerialized]
    public bool showDialogAni;

    /// <summary>
    /// 对话文字动画
    /// </summary>
    private bool dialogani;

    /// <summary>
    /// 显示下标
    /// </summary>
    private int showWordIndex;

    /// <summary>
    /// Clearing dialogani makes the following Update start the display again for the current
    /// dialogStr.
    /// </summary>
    private void OnEnable() {
        dialogTX.text = string.Empty;
        dialogani = false;
    }

    // Update is called once per frame
    void Update() {
        if (!dialogani) {
            dialogani = true;
            //对话文字
            ShowDialog();
        }
    }

    /// <summary>
    /// 修改字符
    /// </summary>
    /// <param name="str"></param>
    public void SetDialogStr(string str) {
        // Toggling the active state reruns OnEnable even when the object was already active, so a
        // new string restarts from the beginning.
        gameObject.SetActive(false);
        dialogStr = str;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Lets a caller skip ahead: the running ShowDialogWord sees showDialogAni false after its wait
    /// and stops without touching the text.
    /// </summary>
    public void SetDialogOver() {
        dialogTX.text = dialogStr;
        showWordIndex = 0;
        showDialogAni = false;
    }

    /// <summary>
    /// 对白型效果
    /// </summary>
    private void ShowDialog() {
        if (dialogEnum == DialogEnum.Dialog_All) {
            //语音一次性全出来(字节型)
            dialogTX.text = dialogStr;
            showDialogAni = false;
        }
        else {
            //字符出来时
            showWordIndex = 0;
            showDialogAni = true;
            StartCoroutine(ShowDialogWord());
        }
    }

    IEnumerator ShowDialogWord() {
        if (ignoreTime) {
            // With ignoreTime the wait goes through Data.self.GameDelayTime; otherwise
            // WaitForSeconds is used, which follows Time.timeScale.
            yield return StartCoroutine(Data.self.GameDelayTime(intervalTime));
        }
        else {
            yield return new WaitForSeconds(intervalTime);
        }

        if (showDialogAni) {
            showWordIndex += dialogIndex;
            if (showWordIndex >= dialogStr.Length) {
                showDialogAni = false;
                dialogTX.text = dialogStr;
                yield break;
            }

            dialogTX.text = dialogStr.Substring(0, showWordIndex);
            // Each step starts a new coroutine instead of looping, so the next step begins only
            // after this one's wait.
            StartCoroutine(ShowDialogWord());
        }
        else {
            yield return null;
        }
    }
}
