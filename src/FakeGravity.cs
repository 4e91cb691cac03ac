/*
 * Pushes the object by a speed that shrinks 5% per frame plus a constant drop, and destroys it
 * after 50 frames.
 */
using UnityEngine;

public class FakeGravity : MonoBehaviour {
	
	public float gravity;
	private int updateCounter;
	public Vector3 startSpeed;

	void Start () {
		
	}
	
	void Update () {
		startSpeed*=0.95f;
		updateCounter++;
		transform.position+= startSpeed+new Vector3(0, gravity);
		if (updateCounter>=50) Destroy(gameObject);	
	}
}
