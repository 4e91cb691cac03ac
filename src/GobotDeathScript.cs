/*
 * Records the starting local pose so that OnDeath, which OnOffLaser sends to bodies its beam hits,
 * can restore it. Once the object passes local x -560, the linked laser is switched off.
 */
using UnityEngine;

public class GobotDeathScript : MonoBehaviour {


	
	public Vector3 startPOS;
	public Quaternion startROT;
	public OnOffLaser laser;
	
	void Start () {
		
		Debug.Log("LASER: "+laser);
		
		startPOS = transform.localPosition;
		startROT = transform.localRotation;
	}
	
	public void OnDeath() {
		
		Debug.Log("OnDeath");
		
		transform.localRotation = startROT;
		transform.localPosition = startPOS;
		
	}
	
	
	
	void Update () {
		if(transform.localPosition.x<-560f) {
			if(laser==null)
				return;
			laser.shoot=false;		
		}
	}
}
