/*
 * On Awake, stops physics collisions between this object's collider and each listed collider.
 */
using UnityEngine;

public class IgnoreCollisionsList : MonoBehaviour {
	
	public Collider[] ignoreList;

	// Use this for initialization
	void Awake () {
		if(ignoreList.Length > 0){
			foreach(Collider col in ignoreList){
				Physics.IgnoreCollision(collider, col);
			}
		}
	}
}
