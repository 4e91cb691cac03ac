/*
 * Each physics step puts the object back on its starting z and keeps only its z rotation.
 */
using UnityEngine;

public class Fix2D : MonoBehaviour {
	
	private float origZ;
	
	void Start () {
		origZ = transform.position.z;
	}
	
	void FixedUpdate () {
		transform.position = new Vector3(transform.position.x, transform.position.y, origZ);
		transform.eulerAngles = new Vector3(0, 0, transform.rotation.eulerAngles.z);
	}
}
