/*
 * Spawns a copy of gameObj at this object's position each time GameHandler.instance.max enters it
 * as a trigger or hits it as a solid collider.
 */
using UnityEngine;

public class InstantiateOnCollision : MonoBehaviour {
	
	public GameObject gameObj;

	void OnTriggerEnter (Collider other) {
		if(other.gameObject == GameHandler.instance.max){
			GameObject go;
			go = Instantiate(gameObj) as GameObject;
			go.transform.position = transform.position;
		}
	}
	
	void OnCollisionEnter (Collision other) {
		if(other.gameObject == GameHandler.instance.max){
			GameObject go;
			go = Instantiate(gameObj) as GameObject;
			go.transform.position = transform.position;
		}
	}
}
