/*
 * Makes this object's collider ignore collisions with Max, once in Start through a name lookup and
 * again each time it is enabled.
 */
using UnityEngine;

public class HideFromMax : MonoBehaviour {
	
	private int counter;
	
	void Start() {
		if (gameObject.collider) {
			GameObject max = GameObject.Find("Max");
			Physics.IgnoreCollision(gameObject.collider, max.collider);
		}

	}

	void OnEnable() {
		if (GameHandler.instance==null)
			return;
		
		if (GameHandler.instance.max && gameObject.collider)
            Physics.IgnoreCollision(gameObject.collider, GameHandler.instance.max.collider);
	}
}
