/*
 * Top bar showing diamonds (item 1), coins (item 2) and energy (item 3) from LItemManager. It
 * refreshes through Data.self.ItemChangedHandler while enabled, and its buttons open the shop or
 * the energy panel. Cached counts skip rewriting unchanged texts; when energy is 0, Update shows
 * EnargyMgr's countdown instead.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 顶部ui组件
/// </summary>
public class TopCompent : MonoBehaviour {

	public Text diamondTX;
	public Text coinsTX;
	public Text enargyTX;
	public Button diamondBtn;
	public Button coinsBtn;
	public Button enargyBtn;

	public OnEvent DiamondChangeEvent;
	/// <summary>
	/// 初始化点击按钮事件
	/// </summary>	
	void Awake () {
		diamondBtn.onClick.AddListener (()=>{BtnDiamond();});
		coinsBtn.onClick.AddListener (()=>{BtnCoins();});
		enargyBtn.onClick.AddListener (()=>{BtnEnargy();});

		DiamondChangeEvent = delegate(object tag, LGameEvent gameEvent)
		{
			showTopData();
		};
	}
	private int diamondnum = -1;
	private int coinsnum = -1;
	private int enargynum = -1;
	void OnEnable(){
		// Resetting caches to -1 forces every text to be rewritten on enable.
		diamondnum = -1;
		coinsnum = -1;
		enargynum = -1;
		Data.self.ItemChangedHandler += new Data.ItemChange(showTopData);
		showTopData();
	}
	void OnDisable(){
		Data.self.ItemChangedHandler -= new Data.ItemChange(showTopData);
	}
	
	private  float updateTm = 0;
	readonly float updateCD = 1;
	
	
	void Update () {
		// Countdown refresh runs at most once per updateCD (1 second) of Tool.time.
		if(enargynum <= 0){
			if(Tool.time >= updateTm){
				updateTm = Tool.time +updateCD;
				enargyTX.text = EnargyMgr.self.getSubTime();
			}
			
		}
	}

	public void showTopData(){
		int diamondNum = LItemManager.Instance.GetItem(1).Count;
		int coinNum =LItemManager.Instance.GetItem(2).Count;
		
		if (diamondnum != diamondNum) {
			diamondnum = diamondNum;
			diamondTX.text = diamondNum.ToString ();
		}
		if (coinsnum != coinNum) {
			coinsnum = coinNum;
			coinsTX.text = coinNum.ToString ();
		}
		if(LItemManager.Instance.GetItem(3).Count > 0){
			if (enargynum != LItemManager.Instance.GetItem(3).Count) {
				enargynum =  LItemManager.Instance.GetItem(3).Count;
				enargyTX.text =LItemManager.Instance.GetItem(3).Count.ToString ();
			}
		}else{
			// At zero energy the count is cached but not written, leaving the text to Update's
			// countdown.
			enargynum =  LItemManager.Instance.GetItem(3).Count;
		}

		
	}
	
	
	/// <summary>
	/// 按钮点击事件
	/// </summary>
    public void BtnDiamond()
    {
		AldeniaManager.GetInstance.SendPageLog(false,"钻石", "商店");

       
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        PanelGameShop.OpenPanel();
        // Shop view 1 is used for diamonds; BtnCoins uses view 0.
        PanelGameShop.self.ShowViewIndex(1);
    }
    public void BtnCoins()
    {


		AldeniaManager.GetInstance.SendPageLog(false,"金币", "商店");
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        PanelGameShop.OpenPanel();
        PanelGameShop.self.ShowViewIndex(0);

    }
    public void BtnEnargy()
    {
		// The energy panel opens only below EnargyMgr's MAX_NUM; at or above it a tip is shown
		// instead.
		if(LItemManager.Instance.GetItem(3).Count < EnargyMgr.self.MAX_NUM){
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
			PanelHeartTips.OpenPanel();

		}else{
			UiMgr.self.panelShowTips.ShowWordTips("当前体力已满!");
		}
    }

    
	
}
