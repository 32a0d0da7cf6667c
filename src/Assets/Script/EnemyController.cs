/*
 * Drives the giant's animation and hit sound: setting state plays the clip named "Giant_" plus the
 * state name and stops all others, and the Beat state also plays the hit sound when sound is
 * enabled.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
	[SerializeField]
	private GameObject _enemyModel;
	private EnemyState _state;
	private bool _isSoundOn;
	private AudioSource _sHit;

	public EnemyState state {
		set {
			_state = value;
			string name = getAnimationName(_state);
			_enemyModel.animation.Play(name, PlayMode.StopAll);

			if (_state == EnemyState.Beat) {
				if(_isSoundOn)
					_sHit.Play();
			}
		}
		get {
			return _state;
		}
	}

	void Start()
	{
		Debug.Log("EnemyController - Start");

		// Every clip runs at half speed and loops.
		foreach (AnimationState anim in _enemyModel.animation) {
			anim.speed = 0.5f;
			anim.wrapMode = WrapMode.Loop;
		}

		_isSoundOn=kSceneManager.GetSound();
		if(_isSoundOn){
			// The audio source exists only when sound is on; the state setter checks the same flag
			// before using it.
			_sHit=gameObject.AddComponent<AudioSource>();
			_sHit.loop = false;
			_sHit.clip = (AudioClip)Resources.Load("Sounds/monster");
		}
	}

	void Update()
	{
	}

	public void stopAnimation(){
		_enemyModel.animation.Stop();
	}

	private string getAnimationName(EnemyState state){

		return "Giant_" + state.ToString();
	}
}
