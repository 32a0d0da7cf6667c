/*
 * Builds one piece of roadside scenery: an empty parent holding a grass instance at double scale
 * and a random set of trees. The owner moves it along z through Update and setPosition.
 */
using UnityEngine;

class GrassPath 
{
	private GameObject _gameObject;

	public GrassPath(Transform parent, GameObject preGrass, GameObject preTree1, GameObject preTree2, GameObject preTree3) 
	{
		_gameObject = new GameObject();
		_gameObject.transform.parent = parent;

		GameObject grass=(GameObject)GameObject.Instantiate(preGrass);
		grass.transform.localScale = new Vector3(2,2,2);
		grass.transform.parent = _gameObject.transform;

		// Integer Random.Range excludes the upper bound, so there are 4 to 7 tries; type 3 gives
		// no tree, so about a quarter of the tries leave a gap.
		int treeNum = Random.Range(4,8);
		for(int i=0;i<treeNum;i++){
			int tree_type = Random.Range(0,4);
			GameObject treeObject=null;
			if(tree_type==0){
				treeObject=(GameObject)GameObject.Instantiate(preTree1);
			}else if(tree_type==1){
				treeObject=(GameObject)GameObject.Instantiate(preTree2);
			}else if(tree_type==2){
				treeObject=(GameObject)GameObject.Instantiate(preTree3);
			}

			if(treeObject!=null){
				treeObject.transform.parent=_gameObject.transform;
				Vector3 pos=Vector3.zero;
				pos.x=Random.Range(-1.2f,-1.0f);
				pos.z=Random.Range(-1.0f,1.0f);
				
				// The world position is set while the new parent still sits at the origin, so the
				// trees land at x -1.2 to -1.0 and z -1 to 1 relative to it.
				treeObject.transform.position=pos;
				
				Vector3 scale=treeObject.transform.localScale;
				float s=Random.Range(2.0f,3.0f);
				scale.x*=s;
				scale.y*=s;
				scale.z*=s;
				
				treeObject.transform.localScale=scale;
			}
		}

	}

	public GameObject gameObject{
		get{ return _gameObject; } 
	}

	public void Update(float zVelocity){
		Vector3 pos = _gameObject.transform.position;
		// Subtracts zVelocity as given, with no frame-time scaling, so the caller decides the step
		// per call.
		pos.z -= zVelocity;
		_gameObject.transform.position = pos;
	}

	public void setPosition(Vector3 pos){
		_gameObject.transform.position = pos;
	}
	
	public float getZPosition(){
		return _gameObject.transform.position.z;
	}
}
