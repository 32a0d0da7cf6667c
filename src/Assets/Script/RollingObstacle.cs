/*
 * A rolling obstacle named "O" with a small box collider fitted to its model and a looping
 * "Obs_Rolling" clip. The base Update moves and throws it, using the throw velocity chosen below.
 */
using UnityEngine;

class RollingObstacle : ObstacleObject
{
	public RollingObstacle(GameObject prefab, Transform parent){
		_type = ObstacleType.Rolling;
		Vector3 scale = Vector3.zero;
		Vector3 position = Vector3.zero;

		_gameObject = (GameObject)GameObject.Instantiate (prefab);
		_gameObject.name = "O";

		scale = new Vector3 (3.0f, 3.0f, 3.0f);
		position.y = 0.61f;

		BoxCollider bc =_gameObject.AddComponent<BoxCollider>();
		bc.center = new Vector3 (0.0f, 0.045f, 0f);
		// The collider size is in local units, before the object's 3x scale.
		bc.size = new Vector3 (0.09f, .08f, .09f);

		_state=ObstacleState.Roll;
		_velocity=Vector3.zero;
		
		_gameObject.transform.localScale=scale;
		_gameObject.transform.position=position;
		_gameObject.transform.parent = parent;

		_gameObject.animation["Obs_Rolling"].wrapMode=WrapMode.Loop;
		_gameObject.animation.Play("Obs_Rolling", PlayMode.StopAll);
	}

	protected override void createThrowVelocity(){
		_gameObject.transform.Translate (Vector3.zero);

		int s = (Random.Range(0,2) == 0)? -1:1;
		_velocity.x = Random.Range(0.8f * s,1.2f* s);
		// Swaps the base ranges for y and z, so it is thrown mostly along z (2 to 4) rather than
		// upward.
		_velocity.y = Random.Range(0.5f, 1.2f);
		_velocity.z = Random.Range(2.0f, 4.0f);
		
		_rotateVelocity.x = Random.Range(-120.0f,120.0f);
		_rotateVelocity.y = Random.Range(-120.0f,120.0f);
		_rotateVelocity.z = Random.Range(-120.0f,120.0f);
	}
}
