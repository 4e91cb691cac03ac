/*
 * Drops copies of trailNode along a path. Each frame it snaps onto target, if one is set, and
 * leaves a node whenever it has moved far enough since the last node.
 */
using UnityEngine;

public class ObjectPathTrail : MonoBehaviour 
{
	public GameObject trailNode;
	public Transform target;

	public float minDistX = 5f;
	public float minDistY = 5f;

	private Vector3 lastPos;

	// Use this for initialization
	void Start () {
		lastPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {

		if (target != null) {
			transform.position = target.position;
			transform.rotation = target.rotation;
		}

		// The axes are tested on their own, not as a distance. With the 5/5 defaults, a move from
		// x 0 to 6 drops a node, but a diagonal move of (4, 4) does not.
		if (Mathf.Abs(transform.position.x - lastPos.x) > minDistX || Mathf.Abs(transform.position.y - lastPos.y) > minDistY) {
			Instantiate(trailNode, transform.position, transform.rotation);
			lastPos = transform.position;
		}

	}
}
