/*
 * Scrolls an endless track toward negative z: a queue of bridge segments, a queue of grass strips
 * and, while the state is Play, a list of obstacles and a diamond all move by _velocity times the
 * frame time each frame. Segments that pass a threshold behind the player are destroyed and
 * replaced at the far end, whose z is tracked by _currPosition and _currPosGrass. Obstacles spawn
 * on a timer and beside broken bridges. Callers set velocity and state, call speedUp to shorten
 * the spawn interval, and call resetPath or destroyGem between attempts.
 */
using UnityEngine;
using System.Collections;
using System;

public class PathController : MonoBehaviour {

	// 橋
	[SerializeField] private GameObject _prefabBridge;

	// 橋 壊れた
	[SerializeField] private GameObject _prefabBridgeBroken;

	// グラス
	[SerializeField] private GameObject _prefabGrass;

	// 木1
	[SerializeField] private GameObject _prefabTree1;

	// 木2
	[SerializeField] private GameObject _prefabTree2;

	// 木3
	[SerializeField] private GameObject _prefabTree3;

	// 障害物1
	[SerializeField] private GameObject _prefabObs1;

	// 障害物2
	[SerializeField] private GameObject _prefabObs2;

	// 障害物3
	[SerializeField] private GameObject _prefabObs3;

	// 岩
	[SerializeField] private GameObject _prefabRock1;

	// ダイヤ
	[SerializeField] private GameObject _diamond;

	// 障害物間隔
	[SerializeField] private float _dObstacle;

	// 橋ARY
	ArrayList _arrBridge;

	// 障害物ARY
	ArrayList _arrObstacle;

	// ドームARY
	ArrayList _arrPath;

	// 壊れた
	bool _isCreateBroken;

	// 現在位置
	Vector3 _currPosition;

	// 地面位置
	Vector3 _currPosGrass;

	// 初期拡大比率
	Vector3 _defaultScale;

	// スピード
	float _velocity;

	// PathState
	PathState _state;

	/// <summary>
	/// Seconds since the last timed obstacle spawn, compared against _dObstacle in Update.
	/// </summary>
	float _eObstacle;
	
	public float velocity {
		get { return _velocity; }		
		set { _velocity = value; }
	}

	public PathState state {
		get { return _state; }		
		set { _state = value; }
	}

	// Use this for initialization
	void Start () {
		Debug.Log("PathController - Start");

		_arrBridge = new ArrayList();
		_arrObstacle = new ArrayList();
		_eObstacle = 0;

		_arrPath = new ArrayList();
		_currPosGrass = Vector3.zero;

		_defaultScale = new Vector3(4f, 4f, 0.96f);
		_currPosition = Vector3.zero;
		_velocity = 0f;
		_state = PathState.None;
		_isCreateBroken = false;
		
		// Six bridges 1.3 apart span z 0 to 6.5 and leave _currPosition at 7.8; five grass strips
		// 2 apart span z 0 to 8. State is still None here, so none of these bridges is broken.
		for (int i=0; i<6; i++){
			createBridge();
		}

		for (int i=0; i<5; i++){
			createGrassLand();
		}

		Vector3 pos = _diamond.transform.position;
		pos.z = UnityEngine.Random.Range(80f, 150f);
		_diamond.transform.position = pos;
	}

	void Update () {
		if (_state == PathState.End) {
			return;
		}

		float delta = Time.deltaTime;
		float dest = _velocity * delta;

		if (_velocity == 0) {
			return;
		}

		// The spawn point scrolls with the track so each new bridge lands 1.3 past the last one.
		_currPosition.z -= dest;

		// 橋
		Vector3 moveOffset = new Vector3(0f, dest, 0f);
		foreach (GameObject item in _arrBridge) {
			item.transform.Translate(moveOffset);
		}

		// 橋 end check
		GameObject first = (GameObject)_arrBridge[0];
		// Only the front bridge is checked, so at most one bridge is recycled per frame.
		Vector3 firstPos = first.transform.position;
		if (firstPos.z <= -1.5f) {
			Destroy(first);
			_arrBridge.RemoveAt(0);
			createBridge();
		}

		// 地面
		_currPosGrass.z -= dest;

		// 地面ARY
		int arrCnt = _arrPath.Count;
		// After a removal, stepping i and arrCnt back rechecks the strip that shifted into slot i;
		// the replacement appended by createGrassLand lies past arrCnt and is first updated next
		// frame.
		for (int i=0; i<arrCnt; i++) {
			GrassPath item = (GrassPath)_arrPath[i];

			// Update
			item.Update(dest);

			// end check
			if (item.getZPosition() <= -1.8f) {
				Destroy(item.gameObject);
				_arrPath.RemoveAt(i);
				
				// reset 
				arrCnt--;
				i--;

				createGrassLand();
			}
		}

		// 障害物
		if (_state == PathState.Play) {
			// Obstacles, the spawn timer and the diamond advance only in Play, while bridges and
			// grass scroll in every state but End.
			arrCnt = _arrObstacle.Count;
			for (int i=0; i<arrCnt; i++) {
				ObstacleObject item = (ObstacleObject)_arrObstacle[i];

				// Update
				item.Update();

				// end check
				if (item.state == ObstacleState.Destroy) {
					Destroy(item.gameObject);
					_arrObstacle.RemoveAt(i);
					
					// reset 
					arrCnt--;
					i--;
				}
			} 

			_eObstacle += delta;
			// With _dObstacle at 3, an obstacle spawns about every three seconds; time past the
			// threshold is discarded when the timer resets.
			if (_eObstacle >= _dObstacle) {
				// 障害物生成
				createObstacle();
				_eObstacle = 0f;
			}

			// ダイヤ
			if(_diamond != null) {
				Vector3 pos = _diamond.transform.position;
				pos.z -= dest;
				_diamond.transform.position = pos;
			}


		}	
	}

	/// <summary>
	/// Shortens the spawn interval by 0.5 down to a floor of 1 (2.2, 1.7, 1.2, then 1) and
	/// reapplies the per-type speeds of createObstacle to every live obstacle using the current
	/// _velocity.
	/// </summary>
	public void speedUp() {
		_dObstacle -= 0.5f;
		if (_dObstacle <= 1f) {
			_dObstacle = 1f;
		}

		// 障害物
		Vector3 obstacleVelocity = Vector3.zero; 
		foreach (ObstacleObject item in _arrObstacle) {

			obstacleVelocity = Vector3.zero; 

			ObstacleType type = item.type;
			switch(type) {
			case ObstacleType.Slide:  // slide
			case ObstacleType.Hole:   // とらばさみ
				obstacleVelocity.z = -_velocity;
				break; 

			case ObstacleType.Rolling:   // 丸太
				obstacleVelocity.z = -_velocity - 0.5f;
				break; 

			case ObstacleType.Box:   // 箱
				obstacleVelocity.y = _velocity;
				break; 

			case ObstacleType.Rock:   // rock
				obstacleVelocity.z = 0f;
				break; 

			default:
				break;
			}

			item.velocity = obstacleVelocity;
		} 
	}

	/// <summary>
	/// z -4 is behind the bridge recycle threshold; the diamond object is kept so resetPath can
	/// reposition it.
	/// </summary>
	public void destroyGem() {
		Debug.Log("destroyGem");
		Vector3 pos = _diamond.transform.position;
		pos.z = -4f;
		_diamond.transform.position = pos;
	}


	/// <summary>
	/// Re-randomizes the diamond as Start does and destroys every obstacle from the front; bridges
	/// and grass stay as they are.
	/// </summary>
	public void resetPath() {
		Vector3 pos = _diamond.transform.position;
		pos.z = UnityEngine.Random.Range(80f, 150f);
		_diamond.transform.position = pos;

		int arrCnt = _arrObstacle.Count;
		for(int i=arrCnt; i>0; i--) {
			ObstacleObject item = (ObstacleObject)_arrObstacle[0];

			Destroy(item.gameObject);
			_arrObstacle.RemoveAt(0);
		} 

		_eObstacle = 0; 

	}

	/// <summary>
	/// Finds a broken bridge by the name set in createBridge, otherwise returns the (-1,-1,-1)
	/// sentinel that resetPlayer checks.
	/// </summary>
	public Vector3 getBreakBridgePosition() {

		foreach (GameObject item in _arrBridge) {
			if (item.name == "BB") {
				return item.transform.position;
			}
		}

		return new Vector3(-1f, -1f, -1f);

	}

	// 橋生成
	void createBridge() {
		GameObject bridgeObj = null;
		bool isBroken = false;

		// Random.Range(0, 10) gives 0 to 9, so one bridge in ten is broken once the state leaves
		// None.
		if (_state == PathState.None) {
			isBroken = false;
		} else {
			isBroken = UnityEngine.Random.Range(0, 10) < 1;
		}

		// 壊れた橋
		if (isBroken) {
			// 橋
			bridgeObj = (GameObject)Instantiate(_prefabBridgeBroken);
			// Lets createObstacle keep timed obstacles clear of this bridge's hole.
			_isCreateBroken = true;
			bridgeObj.name = "BB";

			// 障害物(holl)
			HoleObstacle obstacleObj = new HoleObstacle(transform, _currPosition);
			Vector3 vObstacle = Vector3.zero;
			vObstacle.z = -_velocity;
			obstacleObj.velocity = vObstacle;

			// 障害物ARY
			_arrObstacle.Add(obstacleObj);

		// 通常の橋  
		} else {
			bridgeObj = (GameObject)Instantiate(_prefabBridge);
			_isCreateBroken = false;
			bridgeObj.name = "B";
		}

		bridgeObj.transform.parent = transform;
		bridgeObj.transform.position = _currPosition;
		bridgeObj.transform.localScale = _defaultScale;

		// 橋ARY
		_arrBridge.Add(bridgeObj);

		_currPosition.z += 1.3f;
	}

	// 障害物生成
	void createObstacle() {
		Vector3 vObstacle = Vector3.zero;
		// The integer overload excludes the upper bound, so this picks enum value 1, 2 or 3.
		ObstacleType type = (ObstacleType)UnityEngine.Random.Range(1, 4);

		// 障害物
		ObstacleObject obstacleObj = null;
		switch(type) {
		case ObstacleType.Slide:
			obstacleObj = new SlideObstacle(_prefabObs1, transform);
			vObstacle.z = -_velocity;
			break; 

		case ObstacleType.Rolling:
			obstacleObj = new RollingObstacle(_prefabObs2, transform);
			vObstacle.z = -_velocity - 0.5f;
			break; 

		case ObstacleType.Box:
			obstacleObj = new ObstacleObject(ObstacleType.Box, _prefabObs3, transform);
			vObstacle.y = _velocity;
			break; 

		case ObstacleType.Rock:
			break; 

		default:
			break;
		}


		// 位置を設定
		float zPos = 0f;
		// z of the newest bridge. Beside a broken one the obstacle goes 0.45 to 0.65 above it or
		// 0.4 to 0.65 below it, the higher side when the 0 to 8 roll is 5 or more (four in nine);
		// otherwise it goes anywhere within 0.65 either side.
		float beforeBridgeZPos = _currPosition.z - 1.3f;
		if (_isCreateBroken) {
			bool isHead = UnityEngine.Random.Range(0, 9) >= 5;
			if (isHead) {
				zPos = beforeBridgeZPos + UnityEngine.Random.Range(0.45f, 0.65f);
			}
			else {
				zPos = beforeBridgeZPos + UnityEngine.Random.Range(-0.65f, -0.4f);
			}
			
		}
		else {
			zPos = beforeBridgeZPos + UnityEngine.Random.Range(-0.65f, 0.65f);
		}

		obstacleObj.setZPosition(zPos);
		obstacleObj.velocity = vObstacle;

		// 障害物ARY
		_arrObstacle.Add(obstacleObj);
	}

	// 草 生成
	void createGrassLand() {
		GrassPath grassPath = new GrassPath(transform, _prefabGrass, _prefabTree1, _prefabTree2, _prefabTree3);
		grassPath.setPosition(_currPosGrass);

		// 地面ARY
		_arrPath.Add(grassPath);
		
		_currPosGrass.z += 2f;
	}
}
