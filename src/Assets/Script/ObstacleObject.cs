/*
 * Base for obstacles that travel toward z 0.25 and are then flung aside. Until then, Update moves
 * the object along its own axes by velocity times frame time. At z 0.25 it picks a random throw
 * velocity and spin, removes the collider and switches to Throw. From then on it flies in world
 * space until it is a unit from the centre in x and is marked Destroy. Subclasses fill the fields
 * in their own constructors and may replace the throw or the whole update.
 */
using UnityEngine;

public class ObstacleObject
{
	protected ObstacleType _type;
	protected ObstacleState _state;
	protected GameObject _gameObject;
    protected Vector3 _velocity;
	protected Vector3 _rotateVelocity;

    /// <summary>
    /// Used by subclasses that fill every field themselves.
    /// </summary>
    public ObstacleObject()
    {
    }

    public ObstacleObject(ObstacleType type, GameObject prefab, Transform parent)
    {
		Vector3 scale = Vector3.zero;
		Vector3 position = Vector3.zero;

        _type = type;
        _gameObject = (GameObject)GameObject.Instantiate(prefab);

        _gameObject.name = "O"; // for check collision

        scale = new Vector3(3.0f, 3.0f, 3.0f);
        position.y = 0.61f;

        _gameObject.AddComponent<BoxCollider>();
        _velocity = Vector3.zero;

        _gameObject.transform.localScale = scale;
        _gameObject.transform.position = position;
        _gameObject.transform.parent = parent;
    }

    public ObstacleType type
    {
        get { return _type; }
    }

	public ObstacleState state
    {
        get { return _state; }
    }

    public GameObject gameObject
    {
        get { return _gameObject; }
    }

    public Vector3 velocity
    {
        get { return _velocity; }
        set { _velocity = value; }
    }

    public virtual void Update()
    {
        float deltaTime = Time.deltaTime;

        Vector3 position = _gameObject.transform.position;
        Vector3 velocity = Vector3.zero;

        velocity.x = _velocity.x * deltaTime;
        velocity.y = _velocity.y * deltaTime;
        velocity.z = _velocity.z * deltaTime;

		if (_state == ObstacleState.Throw) {
			position += velocity;
			_gameObject.transform.position = position;
			
			Vector3 rotation = _gameObject.transform.eulerAngles;
			rotation.x += _rotateVelocity.x * deltaTime;
			rotation.y += _rotateVelocity.y * deltaTime;
			rotation.z += _rotateVelocity.z * deltaTime;
			
			_gameObject.transform.eulerAngles = rotation;
			// E.g. with an x speed of 1.0 from x 0, this takes about one second.
			if(Mathf.Abs(position.x) >= 1.0f) {
				_state = ObstacleState.Destroy;
			}
		} else {
			_gameObject.transform.Translate (velocity);

			position = _gameObject.transform.position;
			if (position.z <= 0.25f) {
				createThrowVelocity();
				Object.Destroy(_gameObject.collider);
				
				if(_gameObject.animation != null)
				{
					_gameObject.animation.Stop();
				}

				_state = ObstacleState.Throw;
			}
		}
    }

    public void setPosition(Vector3 pos)
    {
        _gameObject.transform.position = pos;
    }

    public void setZPosition(float zPos)
    {
        Vector3 pos = _gameObject.transform.position;
        pos.z = zPos;
        _gameObject.transform.position = pos;
    }

    protected virtual void createThrowVelocity()
    {
        // Random.Range(0, 2) gives 0 or 1, so s is -1 or 1 with equal chance and decides which
        // side the obstacle flies to.
        int s = (Random.Range(0,2) == 0)? -1:1;
        _velocity.x = Random.Range(0.8f * s,1.2f* s);
		// The base throw goes mostly up (y 2 to 4) with a smaller z push; the spin on each axis is
		// up to 120 degrees per second either way.
		_velocity.y = Random.Range(2.0f, 4.0f);
		_velocity.z = Random.Range(0.5f, 1.2f);
		
		_rotateVelocity.x = Random.Range(-120.0f,120.0f);
		_rotateVelocity.y = Random.Range(-120.0f,120.0f);
		_rotateVelocity.z = Random.Range(-120.0f,120.0f);
    }
}
