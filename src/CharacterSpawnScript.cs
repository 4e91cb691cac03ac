using UnityEngine;

/*
 * 1)	Spawn x on awake at specified point, where point is either specified or
 * 		is start location.
 * 
*/



public class CharacterSpawnScript : MonoBehaviour 
{
	
	public GameObject who; //to spawn
	public Vector3 where = Vector3.zero;
	

	// Use this for initialization
	void Start () {
	
		// Vector3.zero means "unset", so an explicit spawn at the world origin uses this transform
		// instead.
		if(where == Vector3.zero)
		{
			where = transform.position;
		}
		
		NewSpawn();
				
	}
	
	public bool makeNewCameraTarget;
	public Camera camera;
	void NewSpawn()
	{
		GameObject p = Instantiate(who, where, transform.rotation) as GameObject;
		// The spawned object is always renamed "Max".
		p.name = "Max";
		if (makeNewCameraTarget && camera != null)
		{
			// Retargets the camera only when asked and a camera is linked.
			CameraScroller c = (CameraScroller)camera.GetComponent(typeof(CameraScroller));
			c.target = p.transform;
		}
	}
	

}
