using UnityEngine;

/// <summary>
/// Moves the target to this object's x and y, keeping the target's own z.
/// </summary>
public class FollowMe2D : MonoBehaviour {
	
	public Transform target;
	
	// Use this for initialization
	void Start () {
		if (target == null) {
			// Falls back to the object named "DrawingBoundary"; if none exists this throws.
			target = GameObject.Find("DrawingBoundary").transform;
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		target.position = new Vector3(transform.position.x, transform.position.y, target.position.z);
	}
}
