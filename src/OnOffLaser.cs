/*
 * Casts a line from this object to laserTarget, which sits laserRange along local X, and fits
 * laserGraphic and laserSparks to the first hit. A hit non-kinematic rigidbody gets OnDeath, and
 * if it is on the DrawingColliders layer, its Drawing is deleted. shoot gates all of this;
 * OnActivate, OnBtnDown, OnBtnUp or a cyclic onOffPattern set it, and disabling restores the value
 * seen in Start.
 */
using UnityEngine;

public class OnOffLaser : MonoBehaviour {

	public float laserRange = 100.0f;
	public bool shoot = true;
	public bool origShoot = true;
	
	private ParticleEmitter emitter;
	
	public Transform laserGraphic;
	public Transform laserTarget;
	public Transform laserSparks;

	public bool usePattern = false;
	public bool[] onOffPattern;
	public float stateDuration;
	public bool usePatternTiming = false;
	public float[] onOffTiming;
	
	private int patternPos = 0;
	private float lastTime = 0;
	
	private RaycastHit laserHit;
	private float laserLength;
	
	private int triggerLayerId;
	private int drawingsLayerId;
	private LayerMask layerObstacles;
	
	public void Start()
	{
		if(laserGraphic == null) {
			Debug.LogError("THE LASER NEEDS A GRAPHIC TO FUNCTION");
		}
		
		if(laserTarget == null) {
			Debug.LogError("NO TARGET SET FOR LASER");
		}
		
		//Setup layer mask so that the lazer can squeeze passt it's own collider 
		//without killing itself immediately, since geometry is moving around the editor
		triggerLayerId = LayerMask.NameToLayer("Triggers");
		drawingsLayerId = LayerMask.NameToLayer("Drawings");
		// With Triggers on layer 8 and Drawings on 9, the mask clears bits 8 and 9 and keeps the
		// rest. A missing layer name yields -1, and C# masks 1 << -1 to 1 << 31.
		layerObstacles = ~(( 1 << triggerLayerId) 
		                   | (1 << drawingsLayerId));
		
		laserTarget.localPosition = new Vector3(laserRange,0,0);
		
		origShoot = shoot;
	}
	
	void Update () 
	{	
		
		if(usePattern) {
			
			if(usePatternTiming) {
				// Each slot's duration comes from onOffTiming at the same index, read before
				// patternPos advances. With pattern {true,false} and timing {2,0.5}, slot 0 lasts
				// 2 s, then the laser is off for 0.5 s.
				stateDuration = onOffTiming[patternPos];
			}
			
			if(Time.fixedTime - lastTime >= stateDuration) {
				patternPos++;
				if(patternPos>=onOffPattern.Length) {
					patternPos=0;
				}
				
				lastTime = Time.fixedTime;
				
				shoot = onOffPattern[patternPos];
				laserGraphic.active = shoot;
			}
		}
		
		laserGraphic.active = shoot;
		laserSparks.active = shoot;
		
		if(!shoot)
			return;
		
		if (Physics.Linecast(transform.position, laserTarget.position, out laserHit, layerObstacles.value)) {
			
			laserLength = laserHit.distance;
			
			// A hit at 40 units gives x-scale 4 centred at 20, with sparks at 40. When the line
			// hits nothing, the graphic and sparks keep their last placement.
			laserGraphic.localScale = new Vector3(laserLength*0.1f,0.1f,1f);
			
			laserGraphic.localPosition = Vector3.right * (laserLength*0.5f);
			laserSparks.localPosition = Vector3.right * (laserLength);
			
			
			//Aparently you need an AttachedRigidbody or the get kinda weird:
			if (laserHit.collider.attachedRigidbody && !laserHit.collider.attachedRigidbody.isKinematic)
			{
				//The object was killed by laser
				(laserHit.collider.transform).SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
				if (laserHit.collider.gameObject.layer == LayerMask.NameToLayer("DrawingColliders")) {
					Drawing d = (Drawing)Tools.GetComponentInParents(laserHit.collider.gameObject.transform,"Drawing");
					d.Delete(true);
				}
			}
		}
	}
	
	public void OnActivate () {
		shoot = !shoot;
	}
	
	void OnDisable() {		
		shoot = origShoot;		
	}
	
	public void OnBtnDown() {
		shoot = true;
	}
	
	public void OnBtnUp() {
		shoot = false;
	}
}
