/*
 * Shows a loading bar in two modes. LoadScene runs a coroutine that loads a named scene
 * asynchronously, moves the fill toward the operation's progress by 0.01 per frame, then to 1 by
 * 0.02 per frame, and closes the panel. SetLoadGamePool instead makes Update step a scripted
 * progress value by 0.01 each frame, start an async load of the "Data" scene at about 0.12, hold
 * at 0.95 while that load is running, and at 1 hide the panel, cache the ObjectPool's Pool in
 * Data.self and open chapter selection. Every frame a particle slides along the bar in step with
 * the fill.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PanelLoading : MonoBehaviour
{
	public static PanelLoading Self;
	public Image progressImg;
	public Text progressNum;
	public Transform particle_load;		// 粒子特效
	public Transform particle_end;		// 粒子特效终点物体

	Vector3 disPoint;		// 粒子初始位置到终点物体的距离
	Vector3 initPoint;

	bool beLoadGamePool = false;	// 加载只加载->加载Pool
	float loadprogress;				// 加载比例
	AsyncOperation SceneAsyncOperation_loadpool;	//异步加载，加载pool



	void Awake(){
		Self = this;
    }

	void OnEnable ()
	{
        progressImg.fillAmount = 0;
        // Each enable starts the bar empty, showing "0%".
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
	}

	void Start(){
		// Captured in Start, so the particle's track starts from its placed scene position.
		this.initPoint = new Vector3 (this.particle_load.position.x, this.particle_load.position.y, this.particle_load.position.z);
		this.disPoint = this.particle_end.position - this.particle_load.position;
	}

	void Update ()
	{
		// 设置粒子物体动态显示位置
		this.updateParticleLoad();

		// The flag set by SetLoadGamePool picks the scripted pool loading; LoadScene clears it.
		if(this.beLoadGamePool){
			LoadGameObjectPool();
		}else{
			LoadLevel ();
		}
	}

    //打开面板
    public void openPanel()
    {
		this.gameObject.SetActive(true);
		progressImg.fillAmount = 0;
		progressNum.text = "0%";
		this.gameObject.SetActive(true);
    }

	//关闭面板
	public void exitPanel(){
		this.gameObject.SetActive(false);
	}

	#region 加载场景动画
	//加载场景动画
	public IEnumerator LoadScene(string sceneStr)
	{
		beLoadGamePool = false;
		yield return StartCoroutine (this.StartLoadScene(sceneStr));
	}
	//加载场景动画
	public IEnumerator StartLoadScene(string sceneStr){
		//当前读取的进度
		float DisplayProgress = 0;

		//设置读取的目标进度  由正在加载的进度获得
		float ToProgress = 0;
		yield return new WaitForEndOfFrame ();
		
		AsyncOperation SceneAsyncOperation = new AsyncOperation ();
		SceneAsyncOperation = Application.LoadLevelAsync (sceneStr);
		
		// 如果场景准备完毕之后会set为true,意思是true代表场景加载好了   
		while (!SceneAsyncOperation.isDone)
		{
			//得到加载的进度
			ToProgress = SceneAsyncOperation.progress;
			// The shown value catches up by 0.01 per frame, so a jump from 0 to 0.5 takes about 50
			// frames.
			while(DisplayProgress < ToProgress){
				DisplayProgress += 0.01f;
                this.progressImg.fillAmount = DisplayProgress;
                progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
				yield return null;
			}
			yield return null;
		}
		// After the operation is done, the bar finishes to full at 0.02 per frame before the panel
		// closes.
		ToProgress = 1F;
		while(DisplayProgress < ToProgress){
			DisplayProgress += 0.02f;
            this.progressImg.fillAmount = DisplayProgress;
            progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
            
			yield return null;
		}
		this.exitPanel();
	}
	#endregion

	#region 进度条【游戏启动界面】
	void LoadLevel(){
		if(!beLoadGamePool){
			return;
		}
		if (loadprogress <= 0.1F) {
			loadprogress += 0.01F;
		}else if (loadprogress <= 0.11F) {
			loadprogress += 0.01F;
		}else if (loadprogress <= 0.12F) {
			loadprogress += 0.01F;
			StartCoroutine (this.StartLoadPool ());
		}else if (loadprogress <= 0.95F) {
			loadprogress += 0.01F;
			if(this.SceneAsyncOperation_loadpool != null)
			{
				if (!this.SceneAsyncOperation_loadpool.isDone) {
					if(loadprogress > 0.95f){
						loadprogress = 0.95F;
					}
				}
			}
		}else if (loadprogress <= 1F) {
			loadprogress += 0.01F;
			if(loadprogress >= 1F){
				this.exitPanel();	//加载完毕后，退出
			}
		}
		this.progressImg.fillAmount = loadprogress;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
	}

	void updateParticleLoad()
	{
		// Only x moves: with a 200-unit gap and fill 0.5, the particle sits 100 units right of its
		// start while y and z stay put.
		this.particle_load.position = new Vector3 (this.initPoint.x + this.disPoint.x * progressImg.fillAmount, this.particle_load.position.y, this.particle_load.position.z);
	}
	#endregion
	#region 进度条【游戏内】

	public void SetLoadGamePool(){
		beLoadGamePool = true;
		loadprogress = 0F;
		gameObject.SetActive (true);
	}
	void LoadGameObjectPool(){
		if (!beLoadGamePool) {
			return;
		}
		if (loadprogress <= 0.1F) {
			loadprogress += 0.01F;
		} else if (loadprogress <= 0.11F) {
			loadprogress += 0.01F;
		} else if (loadprogress <= 0.12F) {
			loadprogress += 0.01F;
			// Reached when progress passes about 0.12; this coroutine begins the "Data" load.
			StartCoroutine (this.StartLoadPool ());
		} else if (loadprogress <= 0.95F) {
			loadprogress += 0.01F;
			if (this.SceneAsyncOperation_loadpool != null) {
				if (!this.SceneAsyncOperation_loadpool.isDone) {
					// Holding: 0.95 plus 0.01 is clamped back to 0.95 on each frame until the Data
					// load reports isDone, which keeps the bar from finishing early.
					if (loadprogress > 0.95f) {
						loadprogress = 0.95F;
					}
				}
			}
		} else if (loadprogress <= 1F) {
			loadprogress += 0.01F;
			if (loadprogress >= 1F) {
				beLoadGamePool = false;
				this.gameObject.SetActive (false);	//加载完毕后，退出
				// Looks up the scene object named ObjectPool and stores its Pool on Data.self
				// before chapter selection opens.
				Data.self.objectPool = GameObject.Find ("ObjectPool").GetComponent<Pool> ();
		        PanelSelectChapter.OpenPanel();

            }
		}
		this.progressImg.fillAmount = loadprogress;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
	}
	#endregion
	#region 公用
	//启动一个协程
	public IEnumerator StartLoadPool(){
		// Waits for the end of the current frame before the load starts.
		yield return new WaitForEndOfFrame ();
		
		this.SceneAsyncOperation_loadpool = new AsyncOperation ();
		this.SceneAsyncOperation_loadpool = Application.LoadLevelAsync ("Data") ;
	}
	#endregion
}
