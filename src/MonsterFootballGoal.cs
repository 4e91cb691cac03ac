/*
 * Sends Goal to a collider entering this trigger when its object is the football.
 */
using UnityEngine;

public class MonsterFootballGoal : MonoBehaviour {
	
	public GameObject football;
	
	// Use this for initialization
	void Start () {
	
	}
	

	
	void OnTriggerEnter(Collider other){
		
		if(other.collider.gameObject == football)
		other.SendMessage("Goal");
		
	}
}
