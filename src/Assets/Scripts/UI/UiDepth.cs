/*
 * Manages canvas sorting orders and raycast targets for UI panels; the last instance to run Awake
 * is stored in the static self. On Start it can turn off raycastTarget on non-interactive children
 * of panelRTFs. It can also set each listed panel's renderers one order above its canvas and
 * remember that order per panel. At runtime SetPanelDepthOrder stacks newly shown panels using a
 * shared counter, RemovePanelDepthOrder steps the counter back, and SetChangeRendersDepth applies
 * a stored panel order to renderers added later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI渲染方式
/// </summary>
public class UiDepth : MonoBehaviour {
    public static UiDepth self;

    /// <summary>
    /// 是否修改射线接收
    /// </summary>
    [CNName("图片，字点击射线取消")]
    public bool beChangeRaycastTarget;

    /// <summary>
    /// 是否修改显示
    /// </summary>
    [CNName("修改显示层次")]
    public bool beDepthPanel;

    /// <summary>
    /// 面板层级(从内向外)
    /// </summary>
    public RectTransform[] panelRTFs;

    /// <summary>
    /// 层次设置
    /// </summary>
    [System.NonSerialized]
    public int PanelDepthOrder;

    /// <summary>
    /// 面板层级：UIPanel对应的Depth(render queue)
    /// </summary>
    public Dictionary<RectTransform, int> panelRenderOrderDic = new Dictionary<RectTransform, int>();

    private void Awake() {
        self = this;
    }

    private void Start() {
        //射线接收影响option
        if (beChangeRaycastTarget) {
            SetRaycastTarget();
        }

        //显示层级
        if (beDepthPanel) {
            DepthPanel();
        }
    }

    /// <summary>
    /// UI面板显示层级 panelRTFs
    /// </summary>
    void DepthPanel() {
        // Each listed panel is expected to have a Canvas, since its sortingOrder is read without a
        // check. A GraphicRaycaster is added when missing so the panel still takes clicks.
        for (int i = 0; i < panelRTFs.Length; i++) {
            Canvas canvas = panelRTFs[i].GetComponent<Canvas>();
            if (panelRTFs[i].GetComponent<GraphicRaycaster>() == null) {
                panelRTFs[i].gameObject.AddComponent<GraphicRaycaster>();
            }

            // The true argument includes inactive children, so renderers enabled later already
            // have the right order. Canvas order 4 gives renderers 5, which draws them above that
            // canvas's UI.
            Renderer[] renders = panelRTFs[i].GetComponentsInChildren<Renderer>(true);
            //每个界面罩子+1
            int UILayerOrder = canvas.sortingOrder + 1;
            for (int j = 0; j < renders.Length; j++) {
                renders[j].sortingOrder = UILayerOrder;
            }

            // Dictionary.Add throws on a duplicate key, so each RectTransform may appear in
            // panelRTFs only once.
            panelRenderOrderDic.Add(panelRTFs[i], UILayerOrder);
        }
    }

    /// <summary>
    /// 加入render存储
    /// </summary>
    /// <param name="panelRTF"></param>
    /// <param name="renders"></param>
    public void SetChangeRendersDepth(RectTransform panelRTF, Renderer[] renders) {
        // The panel must have been registered by DepthPanel; the indexer throws
        // KeyNotFoundException for any other RectTransform.
        int orderindex = panelRenderOrderDic[panelRTF];
        for (int i = 0; i < renders.Length; i++) {
            renders[i].sortingOrder = orderindex;
        }
    }

    /// <summary>
    /// 生成界面前后层级
    /// </summary>
    /// <param name="obj"></param>
    public void SetPanelDepthOrder(GameObject obj) {
        //如果是父节点(先遍历父节点，再遍历子节点)
        Canvas canvas = obj.GetComponent<Canvas>();
        if (obj.GetComponent<GraphicRaycaster>() == null) {
            obj.gameObject.AddComponent<GraphicRaycaster>();
        }

        // Each new panel takes two slots: canvas at 2n and its renderers at 2n+1. Renderers then
        // sit above their own canvas and below the next panel's. The third panel gets canvas 6 and
        // renderers 7, and the fourth starts at 8.
        PanelDepthOrder++;
        //给界面
        canvas.sortingOrder = 2 * PanelDepthOrder;
        Renderer[] renders = obj.GetComponentsInChildren<Renderer>(true);
        int UILayerOrder = 2 * PanelDepthOrder + 1;
        for (int i = 0; i < renders.Length; i++) {
            renders[i].sortingOrder = UILayerOrder;
        }
    }

    /// <summary>
    /// 移除界面保存的UI层级排序
    /// </summary>
    public void RemovePanelDepthOrder() {
        // Only the counter goes down; orders already set on open panels stay. To reuse slots, each
        // SetPanelDepthOrder needs one matching call here.
        PanelDepthOrder--;
    }

    private void SetRaycastTarget() {
        for (int k = 0; k < panelRTFs.Length; k++) {
            ChangeRaycastTarget(panelRTFs[k].transform);
        }
    }

    /// <summary>
    /// 点击穿透
    /// </summary>
    /// <param name="obj"></param>
    void ChangeRaycastTarget(Transform obj) {
        for (int i = 0; i < obj.childCount; i++) {
            Transform child = obj.GetChild(i);

            // Toggle, Slider, Scrollbar, Dropdown, InputField and ScrollRect must keep receiving
            // clicks, so these children and their whole subtrees are skipped.
            if (child.GetComponent<Toggle>() || child.GetComponent<Slider>() || child.GetComponent<Scrollbar>() ||
                child.GetComponent<Dropdown>() || child.GetComponent<InputField>() || child.GetComponent<ScrollRect>())
            {
                continue;

            }


            // Text always loses raycastTarget here, whether or not it sits on a button.
            Text text = child.GetComponent<Text>();
            if (text)
            {
                text.raycastTarget = false;
                ChangeRaycastTarget(child);
            }


            Image image = child.GetComponent<Image>();
            // An Image or RawImage on a Button keeps raycastTarget so the button still gets
            // clicks.
            if (image && !child.GetComponent<Button>())
            {
                image.raycastTarget = false;
            }


            RawImage rawImg = child.GetComponent<RawImage>();
            if (rawImg && !child.GetComponent<Button>())

            {
                rawImg.raycastTarget = false;

            }


            // Recursion covers the whole hierarchy under each panel except below the skipped
            // controls.
            ChangeRaycastTarget(child);
        }
    }
}
