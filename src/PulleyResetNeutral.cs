/*
 * Holds the summed heights of two poles above their stops at the value measured in Start,
 * correcting only the right pole when the drift exceeds threshold.
 */
using UnityEngine;

public class PulleyResetNeutral : MonoBehaviour{
	
	public GameObject poleLeft;
	public GameObject poleRight;
	
	public GameObject stopLeft;
	public GameObject stopRight;
	
	public float threshold;
	
	private float distance;	
	private float currentDistance;
	
	// Use this for initialization
	void Start () {
		distance = (poleLeft.transform.position.y - stopLeft.transform.position.y) + (poleRight.transform.position.y - stopRight.transform.position.y);
	}
	
	// Update is called once per frame
	void Update () {
		
		currentDistance = (poleLeft.transform.position.y - stopLeft.transform.position.y) + (poleRight.transform.position.y - stopRight.transform.position.y);
		if (Mathf.Abs(distance - currentDistance) > threshold){
			// Shifting by the whole difference restores the sum: recorded 10 and current 9.5 move
			// the right pole up 0.5.
			poleRight.transform.position += new Vector3(0.0f, distance - currentDistance, 0.0f);
			Debug.Log("Fixing pulley");
		}
	}
}
