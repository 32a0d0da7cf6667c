/*
 * Moves the player model forward along z while play is active, with speed raised by AddVelocity
 * and settling back to a base value after _dVelocity seconds on the ground. The state property
 * drives animation, sound, and a velocity stop when caught. Each frame the position is checked:
 * dropping below y 0.05 reports death, falling back to z 0.25 reports capture, otherwise a zoom
 * level by distance goes to the GameController. A two-level jump and a floor collider toggled
 * between trigger and solid let the player fall into holes.
 */
using UnityEngine;

namespace GiantRun {
	public class PlayerController : MonoBehaviour {
		[SerializeField] private GameController _gameCTRL;
		
		// model
		[SerializeField] private GameObject _playerModel;
		
		// MIN速度
		[SerializeField] private float _minVelocity;
		
		// MAX速度
		[SerializeField] private float _maxVelocity;
		
		// 床
		[SerializeField] private GameObject _PlanePath;
		
		// 速度増加間隔(sec)
		[SerializeField] private float _dVelocity;
		
		// player状態
		private PlayerState _state;
		
		// ゲーム中
		private bool _isGamePlay;
		
		// 現状速度
		private float _velocity;
		
		// 増加した速度
		private float _addedVelocity;
		
		// 助走による増加時間
		private float _eVelocity;
		
		#region SoundProperty
		private bool _isSoundOn;
		
		// sound
		private AudioSource _sfall;
		private AudioSource _sjump;
		private AudioSource _swooh;
		private AudioSource _haaa;
		#endregion
		
		#region Property
		
		// player状態
		public PlayerState state {
			get { return _state; }		
			set {
				_state = value;
				
				// アニメ再生
				if (_state != PlayerState.Fall) {
					// Fall keeps the current clip playing; Jump2 reuses the Jump clip through
					// getAnimationName.
					string aniName = getAnimationName(_state);
					_playerModel.animation.Play(aniName, PlayMode.StopAll);
				}
				
				// 捕まった
				if (_state == PlayerState.Beatup) {
					_playerModel.rigidbody.velocity = Vector3.zero;
				}
				
				#region SE
				// The AudioSources exist only if sound was on at Start, and this flag gates every
				// use of them.
				if (_isSoundOn) {
					// playerジャンプ音
					if (_state == PlayerState.Jump || _state == PlayerState.Jump2) {
						_sjump.Play();
					}
					// playerシマッタ音
					else if (_state == PlayerState.Fall) {
						_sfall.Play();
					}
					// playerごめんね音
					else if (_state == PlayerState.Beatup) {
						_haaa.Play();
					}
				}
				#endregion
			}
		}
		
		// 現状速度
		public float velocity {
			get { return _velocity; }		
			set { _velocity = value; }
		}
		
		#endregion
		
		#region MonoBehaviour
		// Use this for initialization
		void Start () {
			Debug.Log("PlayerState - Start");

			// Starting at -1 adds one second before the first speed settle.
			_eVelocity = -1f;

			// 初期 
			_velocity = _minVelocity; // default速度 
			_addedVelocity = 0;	// 増加速度
			
			// アニメ setting
			foreach(AnimationState item in _playerModel.animation){
				item.speed = 0.4f;  
				item.wrapMode = WrapMode.Loop; 
			}
			
			#region SE
			_isSoundOn = kSceneManager.GetSound();
			if (_isSoundOn) {
				// 音初期化
				_sfall = gameObject.AddComponent<AudioSource>();
				_sfall.loop = false;
				_sfall.clip = (AudioClip)Resources.Load("Sounds/fall");
				
				_sjump = gameObject.AddComponent<AudioSource>();
				_sjump.loop = false;
				_sjump.clip = (AudioClip)Resources.Load("Sounds/jump");
				
				_swooh = gameObject.AddComponent<AudioSource>();
				_swooh.loop = false;
				_swooh.clip = (AudioClip)Resources.Load("Sounds/Wooh");
				
				_haaa = gameObject.AddComponent<AudioSource>();
				_haaa.loop = false;
				_haaa.clip = (AudioClip)Resources.Load("Sounds/Haaa");
			}
			#endregion
			
			_isGamePlay = false;
			// Assigning through the property starts the run animation; movement stays off until
			// setGamePlay(true).
			state = PlayerState.Run;
		}
		
		// Update is called once per frame
		void Update () {
			if (_isGamePlay) {
				float delta = Time.deltaTime;
				
				// ジャンプ中の場合は、update行われない(落ちたら終わり)
				if (isJump () == false)	{	
					
					// 床上歩いている際の速度管理
					_eVelocity += delta;
					// The settle timer pauses during jumps. Once it reaches _dVelocity, speed
					// returns to _minVelocity plus _addedVelocity, e.g. 1 plus -0.1 gives 0.9, and
					// the run animation drops back to 0.4.
					if (_eVelocity >= _dVelocity) {
						_velocity = _minVelocity + _addedVelocity;
						_playerModel.animation[getAnimationName(PlayerState.Run)].speed = 0.4f;
						_eVelocity = 0;
					}
				}
				
				float dest = _velocity * delta;
				Vector3 moveOffset = Vector3.zero;
				moveOffset.z = dest;
				
				_playerModel.transform.Translate(moveOffset);
				
				Vector3 pos = _playerModel.transform.position;
				
				// 落ちた
				if (pos.y < 0.05f) { 
					// Falling is checked before capture, and each branch clears _isGamePlay so the
					// outcome is reported once.
					state = PlayerState.Fall;
					_isGamePlay = false;
					
					_gameCTRL.PlayerDead();
				}
				// 捕まった
				else if (pos.z <= 0.25f) {
					state = PlayerState.Beatup;
					_isGamePlay = false;
					
					_gameCTRL.PlayerBeCatched();
				}
				// 近い
				else if (pos.z <= 1f) {
					// Closer positions give lower zoom levels: up to 1 is level 0, up to 2 is
					// level 1, beyond that level 2.
					_gameCTRL.zoom(0);
				}
				// 通常
				else if (pos.z <= 2f) {
					_gameCTRL.zoom(1);
				}
				// 遠い
				else {
					_gameCTRL.zoom(2);
				}
			}
		}
		#endregion
		
		
		#region Public
		// 速度アップ		
		public void AddVelocity() {
			// Only while running: adds 0.1 up to _maxVelocity, sets the run animation to 0.4 plus
			// a fifth of the speed (2 gives 0.8), and restarts the settle timer.
			if (_state == PlayerState.Run) {
				_velocity += 0.1f;
				if (_velocity >= _maxVelocity) {
					_velocity = _maxVelocity;
				}
				
				_playerModel.animation[getAnimationName(PlayerState.Run)].speed = 0.4f + _velocity / 5f;
				_eVelocity = 0f;
			}
		}

		/// <summary>
		/// Sleeping the rigidbody freezes physics while play is off.
		/// </summary>
		public void setGamePlay(bool isGamePlay) {
			_isGamePlay = isGamePlay;
			if (_isGamePlay) {
				_playerModel.rigidbody.WakeUp();
			}else{
				_playerModel.rigidbody.Sleep();
			}
		}

		public Rigidbody getRigidbody() {
			return _playerModel.rigidbody;
		}
		
		// ジャンップ中かどうか、二レベルジャンプ確認
		public bool isJump() {
			return (_state == PlayerState.Jump || _state == PlayerState.Jump2);
		}	
		public void Jump() {
			if (_state == PlayerState.Run) {
				// VelocityChange adds 3 then 2 upward regardless of mass; a call while in Jump2
				// adds nothing. In every case the floor is made solid again.
				_playerModel.rigidbody.AddForce(new Vector3(0f, 3f, 0f), ForceMode.VelocityChange);
				state = PlayerState.Jump;
			}
			else if (_state == PlayerState.Jump) {
				_playerModel.rigidbody.AddForce(new Vector3(0f, 2f, 0f), ForceMode.VelocityChange);
				state = PlayerState.Jump2;
			}
			
			// 床
			BoxCollider planeCollider = (BoxCollider)_PlanePath.GetComponent(typeof(BoxCollider));
			if (planeCollider != null) {
				planeCollider.isTrigger = false;
			}
		}

		// 障害物に当たった際、速度down
		public void speedUp() {
			// Lowers the base speed offset by 0.05 per call, bounded at -1.
			_addedVelocity -= 0.05f;
			if (_addedVelocity < -1f) {
				_addedVelocity = -1f;
			}
		}

		// playerの現状位置
		public float getZPosition() {
			return _playerModel.transform.position.z;
		}

		// player hit at obstacle sound 
		public void playHitObstacleSound() {
			if (_isSoundOn) {
				_swooh.Play();
			}
		}

		// ゲーム終わって時に使う
		public void stopAnimation() {
			_playerModel.animation.Stop();
		}

		// reset
		public void resetPlayer(Vector3 posBreakBridge) {
			state = PlayerState.Run;
			_playerModel.rigidbody.velocity = Vector3.zero;
			// Respawns at z 1.5; if a broken bridge lies within 0.25 of it, e.g. at 1.6, the
			// player moves to 1.85. An x of -1 from getBreakBridgePosition means there is none.
			Vector3 pos = new Vector3(0f, 0.61f, 1.5f);
			
			// 壊れた橋
			if (posBreakBridge.x != -1f && posBreakBridge.z-0.25f <= pos.z && pos.z <= posBreakBridge.z+0.25f) {
				pos.z += 0.35f;
			}

			_playerModel.transform.position = pos;			

			// 床
			((BoxCollider)_PlanePath.GetComponent(typeof(BoxCollider))).isTrigger = false;
		}

		// 穴に行った場合、床のcollider trigger on
		public void falling() {
			// A trigger floor stops colliding, letting the body drop through a hole until Jump or
			// resetPlayer makes it solid.
			BoxCollider planeCollider = (BoxCollider)_PlanePath.GetComponent(typeof(BoxCollider));
			if (planeCollider != null) {
				planeCollider.isTrigger = true;
			}
		}

		#endregion
		
		#region Private
		// アニメ取得
		private string getAnimationName(PlayerState pState) {
			if (pState == PlayerState.Jump2) {
				pState = PlayerState.Jump;
			}
			// Clip names are "StickMan_" followed by the state name.
			return ("StickMan_" + pState.ToString());
		}
		#endregion
		
	}
}
