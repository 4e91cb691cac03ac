/*
 * Hides replacer at start. On the first frame that both TimedTriggers report hasBeenTriggered, it
 * puts replacer in target's place with target's velocity and plays particles there. It then
 * destroys target, both triggers and its own object.
 */
using UnityEngine;

public class TimedTriggerListener : MonoBehaviour {
	
	public TimedTrigger trigger1;
	public TimedTrigger trigger2;
	
	public GameObject target;
	public GameObject replacer;
	public GameObject particles;
	
	// Use this for initialization
	void Start () {
	
		Tools.DeActivateObjectAndChildren(replacer);
		
	}
	
	// Update is called once per frame
	void Update () {
		if(trigger1.hasBeenTriggered && trigger2.hasBeenTriggered){
			Debug.Log("MAKE SECRET");
			
			GameObject go = replacer;	
			
			Tools.ActivateObjectAndChildren(go);
		
			go.transform.position = target.transform.position;
			
			
			Instantiate(particles,target.transform.position,Quaternion.AngleAxis(0,Vector3.forward)	);
			
			go.rigidbody.velocity = target.rigidbody.velocity;
	
			Destroy (target);
			
			Destroy (trigger1.gameObject);
			Destroy (trigger2.gameObject);
			
			Destroy (gameObject);
			
		}
	}
}
