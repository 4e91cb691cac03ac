/*
 * Sets the rigidbody's velocity to 100 units straight up once, at start.
 */
using UnityEngine;

public class Shootup : MonoBehaviour {
	
	private void Start (){
		rigidbody.velocity = new Vector3(0,100,0) ;
	}
	
	
}
