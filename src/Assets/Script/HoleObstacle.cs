/*
 * Places a hole on the path: an empty object named "H" with a flat trigger box, which
 * GameController treats as a fall. It moves by the velocity set from outside and loses its trigger
 * once its z drops to 0.25.
 */
using UnityEngine;

public class HoleObstacle : ObstacleObject
{
	public HoleObstacle(Transform parent, Vector3 center){

		_type = ObstacleType.Hole;
		Vector3 scale = Vector3.zero;
		Vector3 position = Vector3.zero;

		scale = new Vector3 (1.0f, 1.0f, 1.0f);
		position.y = 0.61f;
		position.z = center.z;

		_gameObject = new GameObject ();
		_gameObject.name = "H";
		BoxCollider boxCollider=_gameObject.AddComponent<BoxCollider>();
		boxCollider.isTrigger = true;
		boxCollider.center = new Vector3(0.0f, 0.05f, 0);
		// A zero height makes the trigger a flat patch just above the hole's origin.
		boxCollider.size=new Vector3(0.4f, 0.0f, 0.1f);
		
        _velocity = Vector3.zero;

        _gameObject.transform.localScale = scale;
		_gameObject.transform.position = position;
		_gameObject.transform.parent = parent;
		_state = ObstacleState.None;
	}

	public override void Update(){

		float deltaTime = Time.deltaTime;

		Vector3 position = _gameObject.transform.position;
		Vector3 velocity = Vector3.zero;

		velocity.x = _velocity.x * deltaTime;
		velocity.y = _velocity.y * deltaTime;
		velocity.z = _velocity.z * deltaTime;

		_gameObject.transform.Translate (velocity);

		position = _gameObject.transform.position;
		// Unlike the base class, a passed hole is not thrown; it only loses its trigger and is
		// marked Destroy.
		if (position.z <= 0.25f) {
			Debug.Log("destroy Hold");
			Object.Destroy(_gameObject.collider);
			
			if(_gameObject.animation != null)
			{
				_gameObject.animation.Stop();
			}
			
			_state = ObstacleState.Destroy;
		}
	}

}
