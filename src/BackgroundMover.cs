/*
 * Turns the object about z by objectRotation degrees per second whenever it is rendered.
 */
using UnityEngine;

public class BackgroundMover : MonoBehaviour {
	
	public float objectRotation = 30.0f;
	
	public void OnWillRenderObject(){
		transform.Rotate(Vector3.forward, objectRotation*Time.deltaTime);
	}
}
