/*
 * Runs one game session as a state machine in Update. In None it waits for the first press. In
 * Play it advances the distance, raises speed at growing thresholds and turns taps into jump or
 * dash. After the player is caught or dies, the state moves through End to Finish, a game-over
 * object is shown, and three seconds later the run's values go to the scene manager. ContinueGame
 * and finishCountDown bring a finished run back to Play through a countdown.
 */
using UnityEngine;
using System.Collections;

namespace GiantRun
{

	public class GameController : MonoBehaviour 
	{
		[SerializeField] private PlayerController _player;
		[SerializeField] private EnemyController _enemy;
		[SerializeField] private PathController _paths;
        /// <summary>
        /// Start replaces this with a new instance, so any serialized value is not used.
        /// </summary>
        [SerializeField] private CameraController _camera;

        

		[SerializeField] private float _startVelocity;

		[SerializeField] private GameObject _prefabGameOver;

		[SerializeField] private GameObject _prefabCountdown;

		private GameState _state;
		private float _distance;
		private float _nextDistance;

		private bool _isSoundOn;
		private AudioSource _bgMusic;
		private AudioSource _sBattle;
		private AudioSource _sGetPoint;
	
		/// <summary>
		/// Used to flip touch y into GUI coordinates and to size the controls; setHeightScreen can
		/// override the screen height.
		/// </summary>
		private float _heightScreen;
		private bool _isTouchDevice;
		/// <summary>
		/// Index 0 is the jump button and 1 the dash button, which TouchDown relies on; later
		/// entries are removed when play starts.
		/// </summary>
		private ArrayList _controls;
		private kGameScene _gameScene;
		private GameObject _tempObj;

		public void setHeightScreen(string strH){
			Debug.Log("RalneVo - setHeightScreen " + strH);
			// int.Parse throws on text that is not a whole number.
			_heightScreen = int.Parse(strH);
		}

		// Use this for initialization
		void Start () 
		{
			Debug.Log("GameController - Start");

			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				_isTouchDevice = true;
				Debug.Log("Touch device");
			} else {
				_isTouchDevice = false;
			}
			_heightScreen = Screen.height;

			_gameScene = (kGameScene)kSceneManager.GetCurrentScene();
			_gameScene.setGems(kCommon.getGem());

			SetupSounds();
			initControls();

			// load continue data
			if(PlayerPrefs.GetInt("kIsContinue")==1){
				// A continued run resumes the speed, distance and next speed-up point saved
				// earlier; otherwise the first speed-up comes after 10 units.
				_startVelocity = PlayerPrefs.GetFloat("kVelocity");
				Debug.Log("is continue; " + _startVelocity);
				_distance=PlayerPrefs.GetFloat("kDistance");
				_nextDistance=PlayerPrefs.GetFloat("kNextDistance");
			}
			else{
				_distance = 0;
				_nextDistance = 10;
			}
			// Clears the saved continue values right after reading them, so they apply to one
			// Start only.
			resetData(); // patch 2013/10/28

			_camera = new CameraController();
            
            _player.state = PlayerState.Run;
            _enemy.state = EnemyState.Run;
            _paths.velocity = _startVelocity;
			// The game waits in None until the first press.
			_state = GameState.None;
		}

		// Update is called once per frame
		void Update () 
		{
			float timeScale = Time.timeScale;
			// A zero time scale means paused; returning here also skips the score update.
			if (timeScale == 0) {
				return;
			}

			if (_state == GameState.Play) {
				_camera.Update ();
				float deltaTime = Time.deltaTime;
				float length_z = _startVelocity * deltaTime;
				_distance += length_z;

				// Each threshold raises speed by 10% and moves the next threshold 30% further:
				// starting from 10, speed-ups happen past 10, 13, 16.9 and so on.
				if (_distance > _nextDistance) {
					Debug.Log ("Speed Up ");
					_startVelocity *= 1.1f;
					_player.speedUp();
					_paths.velocity = _startVelocity;
					_paths.speedUp();
					_nextDistance *= 1.3f;
				}
		
				if (_isTouchDevice) {
					if (Input.touchCount > 0) {
						// Only touches that began this frame count, so holding a finger does not
						// repeat a jump or dash.
						Touch[] listTouch = Input.touches;

						foreach (Touch touch in listTouch) {
							TouchPhase touchPhase = touch.phase;
							if (touchPhase == TouchPhase.Began) {
								TouchDown (touch.position);
							}
						}
					}
				} else {

					if (Input.GetMouseButtonDown (0)) {
						TouchDown (Input.mousePosition);
					}
				}
			} else if (_state == GameState.Finish) {
				_camera.Update ();
			} else if (_state == GameState.End) {

				// End lasts one frame: the game-over object is shown, the state moves to Finish so
				// it is not created again, and the coroutine takes over.
				_tempObj = (GameObject)GameObject.Instantiate(_prefabGameOver);

				_state = GameState.Finish;
				StartCoroutine(CallResultScene());
			} else if (_state == GameState.None) {

				// Any held press or touch starts play, unlike the Play branch, which needs a new
				// press.
				if(Input.GetMouseButton (0) || Input.touchCount != 0){
					_state = GameState.Play;
					_paths.state = PathState.Play;
					_player.setGamePlay(true);
					
					// remove control after start
					for(int i = _controls.Count -1 ; i >=2 ; i--){
						// Always removes index 2, so every entry after the jump and dash buttons
						// goes, however many there are.
						_controls.RemoveAt(2);	
					}
				}
			}
			
			// The score shown is the whole part of the distance.
			_gameScene.setScore((int)_distance);
		}


        void OnGUI()
        {
			// Editor-only keyboard shortcuts; checking only on Repaint keeps one key release from
			// firing once for every GUI event in the frame.
			if(Application.isEditor && Event.current.type == EventType.Repaint){
				if(Input.GetKeyUp(KeyCode.F)){
					Dash();
				}
				
				if(Input.GetKeyUp(KeyCode.Space)){
					Jump();
				}
			}
			
			// Draws every control still in the list, so the extra entries vanish once play starts.
			foreach(kControl control in _controls){
					control.render();
			}
        }

		public void zoom(int level){
			_camera.zoom (level);
		}

		public void PlayerOnCollisionEnter(Collision collision){
			string name = collision.gameObject.name;
			if(name == "PlaneMax"){
				// dead, do nothing
				return;
			}

			// Any other contact while jumping counts as landing: the player goes back to Run and
			// its z velocity is zeroed.
			if(_player.isJump()){
				_player.state = PlayerState.Run;
				Vector3 velocity = _player.getRigidbody().velocity;
				velocity.z = 0.0f;
				_player.getRigidbody().velocity = velocity;
			}

			if(name == "O"){
				// because player gameObject is out of mesh for wrap celling
				// so in some case perspective the collision object is on the right player 
				// when actually the collision point is behind player gameObject
				float z_player = _player.getZPosition();
				float z_object = collision.gameObject.transform.position.z;
				// E.g. with an obstacle at z 1.0, the sound plays only if the player's z is 0.8 or
				// less.
				if(z_player <= z_object - 0.2f){
					_player.playHitObstacleSound();
				}
			}
		}

		public void PlayerOnTriggerEnter(Collider other){
            if (other.name == "Diamond")
            {
                kCommon.addGem(1);
                _paths.destroyGem();
				_gameScene.setGems(kCommon.getGem());

				if (_isSoundOn)
				{
					_sGetPoint.Play();
				}
			}
            
            // "H" is the name HoleObstacle gives its trigger, so touching a hole makes the player
            // fall.
            if (other.name == "H")
            {
                Debug.Log("fall");
                _player.falling();
            }
		}

		/// <summary>
		/// Ending by capture also switches the enemy to Beat and starts the camera shake and the
		/// battle loop; both endings lock touch, save the best score and set End for Update to
		/// handle.
		/// </summary>
		public void PlayerBeCatched()
		{
			_enemy.state = EnemyState.Beat;
			_paths.state = PathState.End;
			_camera.Shake ();

			_gameScene.setLockTouch(true);
			
			if(_isSoundOn)
				_sBattle.Play();

			kCommon.saveBestScore((int)_distance);

			_state = GameState.End;
		}
		
		public void PlayerDead()
		{		
			_paths.state = PathState.End;
			
			_gameScene.setLockTouch(true);

			kCommon.saveBestScore((int)_distance);
			_state = GameState.End;
		}
		
		/// <summary>
		/// Overwrites speed, distance and the next speed-up point without any checks.
		/// </summary>
		public void SetData(float velocity, float distance, float nextDistance){
			Debug.Log("setData: " + velocity);
			_startVelocity=velocity;
			_distance=distance;
			_nextDistance=nextDistance;
		}
		
		/// <summary>
		/// Returns a finished run to play: the game-over object is swapped for a countdown, the
		/// path and enemy are reset, and the player is placed at the bridge break. Update has no
		/// CountDown branch, so here only the score keeps updating until finishCountDown sets Play.
		/// </summary>
		public void ContinueGame(){
			_state=GameState.CountDown;
			Destroy(_tempObj);
			
			// add countdown
			_tempObj=(GameObject)GameObject.Instantiate(_prefabCountdown);
			
			_paths.resetPath();
			
			_enemy.state = EnemyState.Run;
			
			_player.resetPlayer(_paths.getBreakBridgePosition());

			_gameScene=(kGameScene)kSceneManager.GetCurrentScene();
			_gameScene.setGems(kCommon.getGem());
		}

		public void resetData(){
			// Zeroes the flag together with the three values, so the next Start takes the
			// fresh-run path.
			PlayerPrefs.SetInt("kIsContinue", 0);
			PlayerPrefs.SetFloat("kVelocity", 0);
			PlayerPrefs.SetFloat("kDistance", 0);
			PlayerPrefs.SetFloat("kNextDistance",0);
		}

		public void finishCountDown(){
			Destroy(_tempObj);
			_player.setGamePlay(true);
			_enemy.state = EnemyState.Run;
			_paths.state = PathState.Play;
			_state = GameState.Play;
		}

		private void TouchDown(Vector3 pos){
			// Input positions count y from the bottom, while control frames count from the top;
			// e.g. with a height of 768, a touch at y 100 becomes 668.
			pos.y=_heightScreen - pos.y;
			kControl control;
			control=(kControl)_controls[0];
			Debug.Log ("frame: " + control.frame.ToString() + " - pos: " + pos.ToString());
			// The frames are checked separately, so a point inside both would trigger jump and
			// dash.
			if(control.frame.Contains(pos)){
				Jump();
			}
			
			control=(kControl)_controls[1];
			Debug.Log ("frame: " + control.frame.ToString() + " - pos: " + pos.ToString());
			if(control.frame.Contains(pos)){
				Dash();
			}
		}

		private void Dash(){
			_player.AddVelocity();
		}

		private void Jump(){
			_player.Jump();
		}

		private IEnumerator CallResultScene(){
			// WaitForSeconds runs on scaled time, so a pause also delays the switch.
			yield return new WaitForSeconds(3.0f);
			
			// Hands over the values the continue screen needs, then stops the shake (restoring the
			// camera pose), both animations and the battle loop.
			kSceneManager.ChangeContinueScene(_startVelocity, _distance, _nextDistance);
	
			_camera.Shake(0,0);
			_player.stopAnimation();
			_enemy.stopAnimation();
			
			if(_isSoundOn)
				_sBattle.Stop();
		}


		
		private void SetupSounds(){
			// Audio sources are created only when sound is on; every later Play or Stop checks
			// _isSoundOn first.
			_isSoundOn=kSceneManager.GetSound();
			if(_isSoundOn){
				//playing bg music
				_bgMusic = gameObject.AddComponent<AudioSource>();
				_bgMusic.volume = 0.3f;
				_bgMusic.loop = true;
				_bgMusic.clip = (AudioClip)Resources.Load("Sounds/BGM");
				_bgMusic.Play();
				
				// battle sound
				_sBattle = gameObject.AddComponent<AudioSource>();
				_sBattle.loop = true;
				_sBattle.clip = (AudioClip)Resources.Load("Sounds/battle12");
				
				// get point sound
				_sGetPoint = gameObject.AddComponent<AudioSource>();
				_sGetPoint.loop = false;
				_sGetPoint.clip = (AudioClip)Resources.Load("Sounds/get_point");
			}
		}
		
		private void initControls(){
			// The layout is designed for 1280x768 and scaled by the smaller ratio so shapes keep
			// their proportions; e.g. at 1920x1080 the ratios are 1.5 and 1.40625, so scale is
			// 1.40625 and the buttons are about 211 pixels square.
			float lscale = Screen.width/1280.0f;
			float vscale = _heightScreen/768.0f;
			
			float scale = Mathf.Min(lscale, vscale);
			
			float w = 150.0f * scale;
			
			_controls = new ArrayList();
			string path = "Games/Images/Button_jmp;0,0,80,80;";
			kButtonControl control = new kButtonControl(path, 1.0f, Vector3.zero);
			// Frames are measured up from Screen.height in GUI coordinates, which puts jump at the
			// lower left and dash at the lower right.
			control.frame = new Rect(80*scale, Screen.height-158*scale, w, w);
			_controls.Add(control);
			
			path = "Games/Images/Button_dash;0,0,80,80;";
			kButtonControl control2 = new kButtonControl(path, 1.0f, Vector3.zero);
			control2.frame = new Rect(Screen.width-230*scale, Screen.height-158*scale, w, w);
			_controls.Add(control2);
			
			// The entries added from here on are shown only before play; Update removes them when
			// play starts.
			float h = 267.0f * scale;
			
			path = "Games/Images/H1,Games/Images/H2;0,0,111,267;0.4";
			kAnimationImageControl animation = new kAnimationImageControl(path,1.0f,Vector3.zero);
			animation.frame=new Rect(Screen.width - 179*scale,Screen.height - 385*scale ,111*scale, h);
			_controls.Add(animation);
			
			path="ジャンプ！;0,0,500,80;Z10-WIN_0;32.0;1,0,0,1;4";
			kLabelControl label=new kLabelControl(path, scale, Vector3.zero);
			label.frame=new Rect(70*scale,Screen.height - 320*scale ,111*scale, h);
			_controls.Add(label);
			
			path="連打ダッシュ！;0,0,500,80;Z10-WIN_0;32.0;1,0,0,1;4";
			label=new kLabelControl(path, scale, Vector3.zero);
			label.frame=new Rect(Screen.width - 180*scale,Screen.height -  385*scale ,111*scale, h);
			_controls.Add(label);
		}
    }
}
