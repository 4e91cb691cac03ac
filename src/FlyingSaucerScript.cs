/*
 * Moves the object back and forth along its local X axis by lerping with a timer t that Update
 * advances each frame. When a leg nears its end, the direction flips, the object turns 180 degrees
 * about Y and t restarts. If randomMovementSpeed is set, a new speed between 0.1 and movementSpeed
 * is drawn at each turn.
 */
using UnityEngine;


public class FlyingSaucerScript : MonoBehaviour {
	
	private Vector3 startPos = Vector3.zero;
	private Vector3 endPos;
	
	public float endPositionX;
	
	public float movementSpeed;
	private float ms;
	
	public float minMoveSpeed = 0.05f;
	public bool randomMovementSpeed = false;
	
	private bool ahead = true;
	
	private float t;
	private float openMag = 0f;
	private float startMag = 0f;
		
	
	
	void Start() {
		// Legs run between the local origin and endPositionX at movementSpeed legs per second.
		endPos = new Vector3(endPositionX, 0, 0);
		ms = movementSpeed;
	}

	void OnEnable() {
		t = 0;
	}

	void Update () {	
		if(t*ms < 1f) {
			t += Time.deltaTime;
			if (ahead) {
				transform.localPosition = Vector3.Lerp(startPos, endPos, t*ms);
			}
			else {
				transform.localPosition = Vector3.Lerp(endPos, startPos, t*ms);
			}
		}
		
		if (t*ms >= 0.99f) {
			ahead = !ahead;
			if (randomMovementSpeed) {
				ms = Random.Range(0.1f, movementSpeed);
			}
			transform.rotation *= Quaternion.Euler(new Vector3(0,180,0));
			t = 0;
		}
	}
}
