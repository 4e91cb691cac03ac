/*
 * Holds the target Water's direction at zero until GameHandler.instance.max enters this trigger.
 * The stored speed is restored then, and direction is zeroed again when max leaves.
 */
using UnityEngine;

public class DynamicWater : MonoBehaviour {
	
	public GameObject targetWater;
	private Water script;
	
	private float waterSpeed;
	
	void Start () {
		if (targetWater != null) {
			script = (Water) targetWater.GetComponent(typeof(Water));
			waterSpeed = script.direction;
			script.direction = 0;
		}
	}
	
	void Update () {
	
	}
	
	public void OnTriggerEnter (Collider col) {
		if(col.gameObject == GameHandler.instance.max){
			script.direction = waterSpeed;
		}
	}
	
	public void OnTriggerExit (Collider col) {
		if(col.gameObject == GameHandler.instance.max){
			script.direction = 0;
		}
	}
}
