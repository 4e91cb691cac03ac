/*
 * Makes its own collider a trigger. When triggerObject enters it, the configured settings are
 * copied onto the PhysicsTweaker of each object in runObjects, after optionally setting their
 * kinematic state. With toggle on, a collider leaving switches those tweakers off again.
 */
using UnityEngine;

public class ChangePhysicsTweakerTrigger : MonoBehaviour {
	
	public GameObject triggerObject;
	public GameObject[] runObjects;
	
	public bool run;
	
	public float impulseAngularVelocity = 0.0f;
	public Vector2 impulseLinearVelocity = new Vector2(0.0f, 0.0f);
	
	public float constantAngularVelocity = 0.0f;
	public Vector2 constantLinearVelocity = new Vector2(0.0f, 0.0f);
	
	public float constantTorque = 0.0f;
	public Vector2 constantLinearForce = new Vector2(0.0f, 0.0f);
	
	public bool useMotionLimits = false;
	public Color limitsDisplayColor = new Color(0.0f, 1.0f, 0.0f, 0.1f);
	public Rect motionLimits = new Rect(0, 0, 10, 10);
	
	public int solverIterations = 0;
	
	public bool freezePosition = false;
	public bool freezeMotionX = false;
	public bool freezeMotionY = false;
	
	public float angularVelocityLimit = 0.0f;
	
	public bool dectectCollisions = true;
	
	public float denisty = 0;
	
	public bool changeOrigPos = false;
	
	public bool affectKinematicState = false;
	public bool makeKinematic = false;
	
	public bool toggle = false;
	
	void Start () {
		// Set at start so the enter and exit callbacks fire, overwriting whatever the scene had.
		collider.isTrigger = true;
	}
	
	public void OnTriggerEnter (Collider other) {
		// With no triggerObject assigned, entering does nothing at all.
		if(triggerObject){
			// Logs the name of each object that enters, before the match check.
			Debug.Log("GO:"+other.gameObject.name);
			if(other.gameObject == triggerObject){
				Debug.Log("OK!");
				for(int i=0; i<runObjects.Length; i++){
					if(affectKinematicState){
						// Each run object needs a rigidbody when affectKinematicState is on.
						runObjects[i].rigidbody.isKinematic = makeKinematic;
					}
					// Each run object needs a PhysicsTweaker. Otherwise the as-cast yields null
					// and the assignments below throw.
					PhysicsTweaker script = runObjects[i].GetComponent(typeof(PhysicsTweaker)) as PhysicsTweaker;
					
					script.run = run;
					
					script.constantAngularVelocity = constantAngularVelocity;
					script.constantLinearVelocity = constantLinearVelocity;
					
					script.constantTorque = constantTorque;
					script.constantLinearForce = constantLinearForce;
					
					script.useMotionLimits = useMotionLimits;
					script.limitsDisplayColor = limitsDisplayColor;
					script.motionLimits = motionLimits;
					
					script.solverIterations = solverIterations;
					
					script.freezePosition = freezePosition;
					script.freezeMotionX = freezeMotionX;
					script.freezeMotionY = freezeMotionY;
					
					script.angularVelocityLimit = angularVelocityLimit;
					
					script.dectectCollisions = dectectCollisions;
					
					script.denisty = denisty;
					
					if(changeOrigPos){
						// Takes the object's position at the moment of entry as its new origPos.
						script.origPos = runObjects[i].transform.position;
					}
				}
			}
		}
	}
	
	public void OnTriggerExit (Collider other) {
		// Without toggle, leaving the trigger changes nothing and the tweakers keep their
		// settings.
		if(toggle){
			if(triggerObject){
				if(other.gameObject == triggerObject){
					for(int i=0; i<runObjects.Length; i++){
						PhysicsTweaker script = runObjects[i].GetComponent(typeof(PhysicsTweaker)) as PhysicsTweaker;
					
						script.run = false;
					}
				}
			}
			else{
				// With no triggerObject, any collider leaving switches every run object's tweaker
				// off.
				for(int i=0; i<runObjects.Length; i++){
					PhysicsTweaker script = runObjects[i].GetComponent(typeof(PhysicsTweaker)) as PhysicsTweaker;
					
					script.run = false;
				}
			}
		}
	}
}
