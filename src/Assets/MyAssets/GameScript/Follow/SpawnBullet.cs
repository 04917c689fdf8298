using UnityEngine;
using KV;

public class SpawnBullet : MonoBehaviour
{
	private Transform ThisTF;
	
	[System.Serializable]
	public class Spawn
	{
		public int WaveNum;                     
		public float WaveInterval;              
		public int SpawnNum;              
		public Vector3 AddRotateV3;              
		public float AddPointForward;              
		public Vector3 addPositionV3;              
		public Vector3 LocalScaleV3;              
		public bool isCtrlMove;              
		[VisibilityWithBool("isCtrlMove" , true)]
		public float MoveSpeed;            
		[VisibilityWithBool("isCtrlMove" , true)]
		public float MoveDistanceZ;

		public float stopDelayTM;
	}

	public Spawn[] _Spawns;
	public GameObject[] SpawnObjs = new GameObject[1];
	public float SpawnRadiusX;
	public float SpawnRadiusY;
	public float SpawnRadiusZ;
	
	private float CurWaveInterval;
	
	public bool isHideByOther;						//是否由其他物体触发隐藏自身

	private int CurSpawnI;
	private int CurSpawnWaveI;

	private bool isStarted;
	
	void Awake()
	{
		ThisTF = transform;
	}

	/// <summary>
	/// The first enable comes before Start, so that reset happens in Start, and every later enable
	/// from the pool resets here.
	/// </summary>
	void OnEnable()
	{
		if(isStarted)
		{
			SetInit();
		}
	}

	void Start()
	{
		isStarted = true;
		SetInit();
	}
	
	void SetInit()
	{
		CurWaveInterval = 0f;
		CurSpawnI = 0;
		CurSpawnWaveI = 0;
	}

	/// <summary>
	/// Each _Spawns entry fires WaveNum waves of SpawnNum objects, with WaveInterval between waves,
	/// before moving on to the next entry. For example, WaveNum 2, WaveInterval 0.5 and SpawnNum 3
	/// give 3 objects at once, 3 more 0.5 s later, and the next entry after a further 0.5 s. When
	/// every entry is done, this spawner recycles itself unless isHideByOther is set.
	/// </summary>
	void Update ()
	{
		CurWaveInterval -= Tool.deltaTime;
		if(CurWaveInterval <= 0)
		{
			if(CurSpawnI < _Spawns.Length)
			{
				for(int i = 0 ; i < _Spawns[CurSpawnI].SpawnNum ; i++)
				{				
					Vector3 SpawnPointV3 = ThisTF.position;
					if(_Spawns[CurSpawnI].addPositionV3 != Vector3.zero)
					{
						// The local offset is turned into world space and scaled by this object's
						// x scale only.
						SpawnPointV3 += ThisTF.TransformDirection(_Spawns[CurSpawnI].addPositionV3 * ThisTF.lossyScale.x);
					}
					
					if(SpawnRadiusX > 0)
					{
						SpawnPointV3.x += Random.Range(-SpawnRadiusX , SpawnRadiusX);
					}
					
					if(SpawnRadiusY > 0)
					{
						SpawnPointV3.y += Random.Range(-SpawnRadiusY , SpawnRadiusY);
					}
					
					if(SpawnRadiusZ > 0)
					{
						SpawnPointV3.z += Random.Range(-SpawnRadiusZ , SpawnRadiusZ);
					}
					
					if(_Spawns[CurSpawnI].AddPointForward != 0)
					{
						SpawnPointV3 += ThisTF.forward * _Spawns[CurSpawnI].AddPointForward;
					}
					
					// Each object is a random pick from SpawnObjs, turned by this spawner's
					// rotation and then by the entry's extra euler rotation.
					GameObject go = Data.self.objectPool.SetSpawn(SpawnObjs[Random.Range(0 , SpawnObjs.Length)] , SpawnPointV3 , ThisTF.rotation * Quaternion.Euler(_Spawns[CurSpawnI].AddRotateV3) , null , true).gameObject;
					if(_Spawns[CurSpawnI].isCtrlMove)
					{
						// Controlled movement expects the spawned object to carry a
						// FollowTSkillBullet component.
						go.GetComponent<FollowTSkillBullet>().SetCtrolMove(_Spawns[CurSpawnI].MoveSpeed , _Spawns[CurSpawnI].MoveDistanceZ);
					}
					
					// A zero scale vector means the spawned object keeps its own scale.
					if (_Spawns[CurSpawnI].LocalScaleV3 != Vector3.zero)
						go.transform.localScale = _Spawns[CurSpawnI].LocalScaleV3;

					if(go.GetComponent<T3Missile>())
					{
						go.GetComponent<T3Missile>().SetStopDelayTM(_Spawns[CurSpawnI].stopDelayTM);
					}
				}
				
				CurWaveInterval = _Spawns[CurSpawnI].WaveInterval;
				CurSpawnWaveI++;
				
				// The wave count is compared with ==, and the entry advances once it reaches
				// WaveNum.
				if(CurSpawnWaveI == _Spawns[CurSpawnI].WaveNum)
				{
					CurSpawnI++;
					CurSpawnWaveI = 0;
				}
			}
			else
			{
				if(isHideByOther == false)
				{
					Pool.SetRecycleOrDestroy(gameObject);
				}
			}
		}
		
		// A won game or an open relive panel also recycles the spawner, unless isHideByOther is
		// set.
		if(Data.self.isGameWin || PanelGameRelive.bePanelActive())
		{
			if(isHideByOther == false)
			{
				Pool.SetRecycleOrDestroy(gameObject);
			}
		}
	}
}
