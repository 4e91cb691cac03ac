/*
 * Each frame this measures the distance to GameHandler's max object. Beyond startDistance it sets
 * the spin about Z to distance times divider, capped at maxPushForce. Closer in, it raises angular
 * drag by how far inside the object is, capped at maxAngularDrag.
 */
using UnityEngine;

public class RollingWheelElastic : MonoBehaviour {
	
	public bool debug;
	public float maxPushForce;
	float distanceToMax;
	public float maxAngularDrag = 5;
	public float startDistance = 100;
	public float divider = 0.05f;
	
	void Start () {
	
	}
	
	void Update () {
		
		distanceToMax = Vector3.Distance(GameHandler.instance.max.transform.position,transform.position);
		
		if(distanceToMax < startDistance){
			// With startDistance 100 and divider 0.05, a distance of 40 gives drag 60 * 0.05 = 3,
			// which is under the cap of 5.
			rigidbody.angularDrag = Mathf.Clamp(Mathf.Abs(distanceToMax-startDistance)*divider,0,maxAngularDrag);
		}else{
			rigidbody.angularVelocity = new Vector3(0,0,Mathf.Clamp(distanceToMax*divider,0,maxPushForce));
		}
		
		if(debug)
		Debug.Log("distance to Max: "+distanceToMax+" angular drag: "+Mathf.Clamp(Mathf.Abs(distanceToMax-startDistance)*divider,0,maxAngularDrag));
	}
}
