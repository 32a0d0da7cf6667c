/*
 * A rock obstacle that starts in the Roll state with a default box collider; it keeps its
 * instantiated name, so GameController's "O" check does not match it.
 */
using UnityEngine;

class RockObstacle : ObstacleObject
{
	public RockObstacle(GameObject prefab, Transform parent){
		_type=ObstacleType.Rock;
		Vector3 scale=Vector3.zero;
		Vector3 position=Vector3.zero;

		_gameObject=(GameObject)GameObject.Instantiate(prefab);
		scale=new Vector3(3.0f,3.0f,3.0f);
		position.y=0.61f;
		
		_gameObject.AddComponent<BoxCollider>();
		
		_state=ObstacleState.Roll;
		_velocity=Vector3.zero;
		
		_gameObject.transform.localScale=scale;
		_gameObject.transform.position=position;
		_gameObject.transform.parent = parent;
	}                           
}
