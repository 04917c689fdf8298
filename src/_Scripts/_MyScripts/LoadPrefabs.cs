/*
 * At startup, gives each panel in panelRTFs its own sorting band so later panels draw above
 * earlier ones, then moves each panel prefab under the UI canvas and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary> 
/// 启动项目时，加载所需Prefabs文件。 
/// </summary> 
public class LoadPrefabs : MonoBehaviour
{

	public Transform[] panelPrefabs;

    /// <summary> 
    /// Awake this instance. 
    /// 加载完Awake函数后加载 
    /// </summary> 
    void Awake()
    {
		for (int i = 0; i < panelRTFs.Length; i ++) {
			Canvas g = panelRTFs [i].GetComponent<Canvas> ();
			if (panelRTFs [i].GetComponent<GraphicRaycaster> () == null) {
				panelRTFs [i].gameObject.AddComponent<GraphicRaycaster> ();
			}
			// Canvas takes the even order 2*i and its child renderers take 2*i+1, so panel 1 uses
			// 2 and 3, drawing above panel 0's 0 and 1.
			g.sortingOrder = 2 * i;

			// Passing true includes inactive children, so renderers switched on later already have
			// the right order.
			Renderer []rs = panelRTFs [i].GetComponentsInChildren<Renderer>(true);
			int renderOrder = 2 * i + 1;
			for (int j = 0; j < rs.Length; j++) {
				rs [j].sortingOrder = renderOrder;
			}
		}
		loadPanelPrefabs ();
    }

	// 加载图片面板
	void loadPanelPrefabs(){
		for (int i = 0; i < this.panelPrefabs.Length; i ++) {
			//将对象放到UI画布下
			this.panelPrefabs[i]. SetParent(UiMgr.self.uiCanvas.transform, false);
			this.panelPrefabs[i].gameObject.SetActive(false);
		}
	}
	public Transform[]panelRTFs;
}
