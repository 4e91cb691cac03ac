/*
 * Breaks this object when the GameObject in destroyTrigger touches it, by collision or by trigger.
 * Both handlers hand OnBreak and delayFromImpact to Tools.Invoke. OnBreak spawns the optional
 * explosion at this position, destroys each entry of destroyList and then this object.
 */
using UnityEngine;

public class Breakable : MonoBehaviour {
	
	public GameObject destroyTrigger;
	
	public float delayFromImpact;
	
	public GameObject explosion;
	
	public GameObject[] destroyList;
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	
	public void OnCollisionEnter(Collision col){
		
		// With no destroyTrigger set, the object never breaks.
		if(destroyTrigger == null)
		return;
		
		if(col.collider.gameObject == destroyTrigger){
			Debug.Log("killme");
			Tools.Invoke("OnBreak",delayFromImpact,gameObject);
		}
		
	}
	
	public void OnTriggerEnter(Collider other){
		if(destroyTrigger == null)
		return;
		
		if(other.gameObject == destroyTrigger){
			Debug.Log("killme");
			Tools.Invoke("OnBreak",delayFromImpact,gameObject);
		}
	}
	
	public void OnBreak(){
		
		if(explosion!=null){
			GameObject exp = (GameObject)Instantiate(explosion);
			exp.transform.position = transform.position;
		}
		
		if(destroyList.Length > 0)
		for(int i =0; i<destroyList.Length;i++){
			Destroy(destroyList[i]);
		}
	    
		Destroy(gameObject);
	}
}
