using UnityEngine;
using UnityEngine.UI;

public class DialoguePlay : MonoBehaviour {
    public RectTransform DialogueTF;
    public Text dialogueText;
    private UiMgr.DialogueOfRole[] dialogueStr;
	// Use this for initialization
	void Start () {
		
	}

    /// <summary>
    /// 设置开启关卡剧情对话
    /// </summary>
    /// <param name="diaEnum"></param>
    public void SetPlayDialogue(UiMgr.DialogueEnum diaEnum) {
        // This only shows the object and pauses time.
        gameObject.SetActive(true);
        TimeScale.SetPause(true);
    }

	
	// Update is called once per frame
	void Update () {
		
	}
}
