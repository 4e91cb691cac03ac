using UnityEngine;

public class TennisScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		// Kinematic bodies are left alone because setting their velocity has no effect.
		if(other.rigidbody != null && !other.rigidbody.isKinematic){
			Debug.Log("SHOOT");
			other.rigidbody.velocity = Vector3.left*300;
		}
	}
}
