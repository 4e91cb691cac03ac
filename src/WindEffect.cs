/*
 * While max stands inside this trigger, this counts frames, and at countTo it spawns particle at
 * the centre of the activity area's bounds. It then picks a new random countTo for the next spawn.
 */
using UnityEngine;

public class WindEffect : MonoBehaviour {
	public GameObject particle;
	
	private int counter = 0;
	
	private bool insideTrigger;
	
	private ActivityArea activityArea;
	
	private int countTo = 50;
	// Use this for initialization
	void Start () {
		activityArea = GameHandler.instance.activityArea;
	}
	
	void OnTriggerEnter(Collider collider){
		if(collider.gameObject == GameHandler.instance.max){
			insideTrigger = true;
		}
		
	}
	
	void OnTriggerExit(Collider collider){
		if(collider.gameObject == GameHandler.instance.max){
			insideTrigger = false;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(insideTrigger){
			counter ++;
			
			
			if(counter >= countTo){
			
				GameObject p = (GameObject)Instantiate(particle);
				p.transform.position = activityArea.bounds.center;
			
				counter = 0;
				// The integer form of Random.Range excludes 200, so the wait is 0 to 199 frames,
				// and at 0 the very next frame spawns again.
				countTo = Random.Range(0,200);
			}
		}
	}
	
	
	
	public void OnDrawGizmos(){
		Gizmos.DrawIcon(transform.position,"WindIcon.tif");
	}
}
