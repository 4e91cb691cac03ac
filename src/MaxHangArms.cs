/*
 * Counts overlapping triggers, so inCollision stays true until every entered collider has exited,
 * and keeps the last entered collider in otherCollider.
 */
using UnityEngine;

public class MaxHangArms : MonoBehaviour {
	public bool inCollision;
	public int numCols;
	public Collider otherCollider;
	
	public void OnTriggerEnter(Collider other){
		inCollision = true;
		otherCollider = other;
		numCols++;
	}
	
	
	public void OnTriggerStay(Collider other){
	}
	
	public void OnTriggerExit(Collider other){
		numCols--;
		if(numCols < 1){
			inCollision = false;
		}
	}
}
