/*
 * Counts physics steps after a hard enough collision, fading the renderer's colour towards
 * boomColor. When timer reaches boomTime, it sends OnDeath to each collider within 200 units whose
 * ObjectAttributes is marked explodeable, then destroys the crate.
 */
using UnityEngine;

public class BoomCrateScript : MonoBehaviour {
	public float minForceForBoom;
	public float boomTime = 20;
	public float timer = 0;
	public Color boomColor;
	
	public float explosionPower;

	public new Renderer renderer;
	public bool goBoom = false;
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate(){
		if (goBoom) {
		// timer counts FixedUpdate steps, not seconds, so the default boomTime of 20 explodes on
		// the 20th step after impact.
		++timer;
		float ct = timer/boomTime;
		Debug.Log("ct: " + ct);
			// Each step moves the colour ct*0.05 of the remaining way, so the fade speeds up: at
			// timer 10, ct 0.5 gives 0.025.
			renderer.material.color = Color.Lerp(renderer.material.color, boomColor, ct * .05f);
			
			if(timer == boomTime){
					Explode ();
			}
		}
	}
	void OnCollisionEnter(Collision col){
	
		Debug.Log("impact: " + col.relativeVelocity.sqrMagnitude);
		// The threshold is in squared relative speed, not force.
		if (col.relativeVelocity.sqrMagnitude >= minForceForBoom) {
			Debug.Log("boom time");
			goBoom = true;
		}
	}
	void Explode(){
		Debug.Log("BOOM");
		float explosionRadius = 200;
      	Collider[] list;
 		// collect every collider within the explosion radius
       	list = Physics.OverlapSphere (transform.position, explosionRadius);
 
       	foreach (Collider objectToExplode in list) {
 			// attempt to get the object's attributes if there are any
           ObjectAttributes objectDestructible = (ObjectAttributes) objectToExplode.gameObject.GetComponent (typeof(ObjectAttributes));
              
				if (objectDestructible != null) {
						
							if (objectDestructible.explodeable == true) {
								objectToExplode.SendMessage("OnDeath");
								
												
							}
						}
				}
				
			Destroy(this.gameObject);
  		}
  
  }
