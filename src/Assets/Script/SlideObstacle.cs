/*
 * A stack of one to five slide pieces under an empty parent named "O", with one box collider sized
 * to the whole stack. The stack moves as a unit until its z drops to 0.25. Then each piece gets
 * its own random velocity and spin, the collider is removed, and each piece flies on its own. The
 * three lists share indexes: entry i of the velocities and rotations belongs to slide i.
 */
using UnityEngine;
using System.Collections;

class SlideObstacle : ObstacleObject
{
	ArrayList _slides;
	ArrayList _velocities;
	ArrayList _rotations;

	public SlideObstacle(GameObject prefab, Transform parent){
		_type = ObstacleType.Slide;
		_slides = new ArrayList ();
		
		Vector3 scale = Vector3.zero;
		Vector3 position = Vector3.zero;

		_gameObject = new GameObject ();
		_gameObject.name = "O";
		
		// The upper bound is exclusive, so there are 1 to 5 pieces.
		int count = Random.Range(1, 6);
		
		for (int i =0; i < count; i++) {
					GameObject slide = (GameObject)GameObject.Instantiate (prefab);
					// Pieces are 0.028 apart in y; the parent is still at the origin, so these are
					// also their local positions.
					slide.transform.position = new Vector3 (0.0f, 0.028f * i, 0.0f);
					slide.transform.parent = _gameObject.transform;
					_slides.Add (slide);
		}
		
		scale = new Vector3 (3.0f, 3.0f, 3.0f);
		position.y = 0.61f;
		
		BoxCollider bc = _gameObject.AddComponent<BoxCollider>();
		// The box spans the stack: with 3 pieces its height is 0.084, centred at 0.042.
		bc.center = new Vector3 (0.0f, 0.028f * count / 2.0f, 0.0f);
		bc.size = new Vector3 (0.12f, 0.028f * count , 0.056f);

		_gameObject.transform.localScale = scale;
		_gameObject.transform.position = position;
		_gameObject.transform.parent = parent;
		_state = ObstacleState.None;
	}


	public override void Update(){
		float deltaTime = Time.deltaTime;

		if (_state != ObstacleState.Throw) {
			Vector3 position = _gameObject.transform.position;
			Vector3 velocity = Vector3.zero;

			velocity.x = _velocity.x * deltaTime;
			velocity.y = _velocity.y * deltaTime;
			velocity.z = _velocity.z * deltaTime;

			// Unlike the base class, the whole stack moves in world space rather than along its
			// own axes.
			position += velocity;
			_gameObject.transform.position = position;

			if (position.z <= 0.25f) {
				// These lists are built only here, so the Throw branch below depends on this step
				// having run first.
				_velocities = new ArrayList ();
				_rotations = new ArrayList ();

				int count = _slides.Count;
				for (int i = 0; i < count; i++) {
					int s = (Random.Range(0,2) == 0)? -1:1;
					Vector3 v = Vector3.zero;
					v.x = Random.Range (0.8f * s, 1.2f * s);
					v.y = Random.Range (0.5f, 1.2f);
					v.z = Random.Range (2.0f, 4.0f);
					_velocities.Add (v);
					
					Vector3 r = Vector3.zero;
					r.x = Random.Range (-120.0f, 120.0f);
					r.y = Random.Range (-120.0f, 120.0f);
					r.z = Random.Range (-120.0f, 120.0f);
					_rotations.Add (r);
				}
				
				Object.Destroy (_gameObject.collider);
		
				_state = ObstacleState.Throw;
			}
		} else {
			Vector3 v;
			Vector3 r;
			Vector3 velocity = Vector3.zero;
	
			int count = _slides.Count;
			for (int i = 0; i < count; i++) {
				GameObject go = (GameObject)_slides [i];
				v = (Vector3)_velocities [i];
				r = (Vector3)_rotations [i];

				velocity.x = v.x * deltaTime;
				velocity.y = v.y * deltaTime;
				velocity.z = v.z * deltaTime;

				// Each piece moves in world space by its own velocity and spins by its own rates;
				// the parent itself no longer moves.
				Vector3 p = go.transform.position + velocity;
				go.transform.position = p;
				
				Vector3 rr = go.transform.eulerAngles;
				rr.x += r.x * deltaTime;
				rr.y += r.y * deltaTime;
				rr.z += r.z * deltaTime;
				
				go.transform.eulerAngles = rr;
			}
		}
	}
}
