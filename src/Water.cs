/*
 * A water volume that splashes, slows and floats physics objects and scrolls its own surface
 * textures. Entering non-kinematic bodies are tracked, and FloatOnWater bodies get higher drag and
 * mass plus a ConstantForce. Each physics step, OnTriggerStay sets that force to a sideways
 * current and, when the body is deep enough, an upward lift. Exit, and disabling the water, put
 * the values back from the FloatOnWater originals. OnWillRenderObject scrolls three material
 * layers sideways at their own speeds.
 */
using System.Collections;
using UnityEngine;

public class Water : MonoBehaviour
{
	public GameObject particleSplash;

	public float direction;
	
	Vector3 upperLeft;

	Vector3 upperRight;
	
	public float wavespeed_front;
	public float wavespeed_back;
	public float wavespeed_third;
	
	ArrayList objsInWater = new ArrayList();
	
	float upDrift = 0.7f;
	
	public Renderer theRenderer;
	
	Vector2 offset_front;
	Vector2 offset_back;
	Vector2 offset_third;

	Vector2 offset_front_move;
	Vector2 offset_back_move;
	Vector2 offset_third_move;
	
	void Start()
	{
		// The surface is the top of the water's trigger box.
		upperLeft = new Vector3(collider.bounds.min.x, collider.bounds.max.y, 0);
		upperRight = new Vector3(collider.bounds.max.x, collider.bounds.max.y, 0);
		// The layers scroll only along x, in texture units per second.
		offset_front_move = new Vector2(wavespeed_front, 0);
		offset_back_move = new Vector2(wavespeed_back, 0);
		offset_third_move = new Vector2(wavespeed_third, 0);
	}
	
	public void OnTriggerEnter(Collider victim)
	{	
		if(victim.attachedRigidbody != null && !victim.attachedRigidbody.isKinematic)
		{
			if(particleSplash != null)
			{
				// The emitter settings are written to the splash prefab itself, so the copy made
				// below gets them and they stay on the prefab until the next splash.
				ParticleEmitter particleEmitter = (ParticleEmitter)particleSplash.GetComponent(typeof(ParticleEmitter));
				// Faster bodies splash harder: a speed of 25 gives 10 particles with an upward
				// local speed of 20, while speeds under 2.5 give none.
				int magnitude = (int)(victim.attachedRigidbody.velocity.magnitude * 0.4f);
				particleEmitter.maxEmission = magnitude;
				particleEmitter.minEmission = magnitude;
				particleEmitter.localVelocity = new Vector3(0,magnitude * 2,0);
				// The splash appears 10 units below the entering object, at z 0.
				Vector3 ppos = new Vector3(victim.gameObject.transform.position.x, victim.gameObject.transform.position.y-10, 0);
				Instantiate(particleSplash, ppos, Quaternion.identity);
				
			} 
			// A body with several colliders is added once per collider, and each exit removes only
			// one entry.
			objsInWater.Add(victim.attachedRigidbody.gameObject);
			
			FloatOnWater floater = (FloatOnWater)victim.attachedRigidbody.gameObject.GetComponent(typeof(FloatOnWater));
			
			if(floater != null)
			{
				floater.rigidbody.angularDrag = 0.5f;
				floater.rigidbody.drag = 2f;
				// Mass comes from the stored original, so repeated entries do not stack.
				floater.rigidbody.mass = floater.origMass * 4f;
				
				if(floater.rigidbody.rigidbody.constantForce == null)
				{
					// OnTriggerStay and the exit code write to constantForce, so one must exist
					// before they run.
					floater.gameObject.AddComponent(typeof(ConstantForce));
				}
				

			}
			else {
				// Bodies without FloatOnWater only get heavy drag; on exit only those with Drawing
				// have drag reset.
				victim.attachedRigidbody.rigidbody.drag = 5;
			}
			
		}
		
		
	}
	
	 public void OnTriggerExit( Collider victim)
	 {
	 	if(victim.attachedRigidbody != null && victim.attachedRigidbody.rigidbody != null && !victim.attachedRigidbody.isKinematic)
	 	{
		 	objsInWater.Remove(victim.attachedRigidbody.gameObject);
			
			FloatOnWater floater = (FloatOnWater)victim.attachedRigidbody.gameObject.GetComponent(typeof(FloatOnWater));
			
			if(floater != null)
			{
				floater.rigidbody.angularDrag = floater.origAngularDrag;
				floater.rigidbody.mass = floater.origMass;
				floater.rigidbody.drag = floater.origDrag;
				floater.rigidbody.rigidbody.constantForce.force = new Vector3(0,0,0);
				
			}
			else if(victim.attachedRigidbody.gameObject.GetComponent(typeof(Drawing)) != null)
			{
				victim.attachedRigidbody.drag = 0;
			}
		}
	 }
	 
	/// <summary>
	/// Restores every tracked object when the water is disabled, because their exits may not be
	/// reported.
	/// </summary>
	public void OnDisable()
	{
		if(!Application.isPlaying){ return; }
		
		if(objsInWater == null) { return; } 

		for(int i = 0; i < objsInWater.Count; i++)
		{
			GameObject o = (GameObject)objsInWater[i];
			
			// Objects destroyed while in the water are skipped.
			if(o == null) { continue; }
			
			FloatOnWater floater = (FloatOnWater)o.GetComponent(typeof(FloatOnWater));
			
			if(floater != null)
			{
				floater.rigidbody.angularDrag = floater.origAngularDrag;
				floater.rigidbody.mass = floater.origMass;
				floater.rigidbody.drag = floater.origDrag;
				floater.rigidbody.rigidbody.constantForce.force = new Vector3(0,0,0);
			}
			else if(o.GetComponent(typeof(Drawing)) != null)
			{
				o.rigidbody.drag = 0;
			}
			
		}
		objsInWater.Clear( );
		
		objsInWater = new ArrayList();
		
	}
	
	public void OnTriggerStay(Collider victim)
	{
		// This uses the Rigidbody on the collider's own object, so it only acts when collider and
		// body share a GameObject.
		if(victim.rigidbody != null && !victim.rigidbody.isKinematic)
		{
			if(victim.rigidbody.gameObject.GetComponent(typeof(FloatOnWater)) != null)
			{
				// With gravity of -9.81 the limit is about 2.45, so bodies already rising faster
				// than that are left alone.
				if(victim.rigidbody.velocity.y  < -Physics.gravity.y / 4f)
				{
					float delta = upperLeft.y - victim.rigidbody.position.y;
					
					if(victim.rigidbody.drag != 2f)
					{
						victim.rigidbody.angularDrag = 0.5f;
						victim.rigidbody.drag = 2f;
					}
					
					// delta is depth below the surface; above it the force is left as it was. For
					// a body of mass 1 with direction 1, depth 1 gives (0.1, 0, 0) and depth 3
					// gives (0.1, 280, 0).
					if(delta > 0f)
					{
						if(delta < 2.5f)
						{
							victim.rigidbody.rigidbody.constantForce.force =
								new Vector3(victim.rigidbody.mass * direction * 0.1f, 0f, 0f);
						}
						else 
						{						
							victim.rigidbody.rigidbody.constantForce.force =  
								new Vector3(
								victim.rigidbody.mass * direction * 0.1f,
								victim.rigidbody.mass * 280f, 
								0f);
						}
						
					}
				}
			}
		}	
	}
	
	 public void OnDrawGizmos( ) {
        Gizmos.color = Color.blue;
        // The surface line is drawn one unit above the water top.
        Gizmos.DrawLine(upperLeft + Vector3.up, upperRight + Vector3.up);
    }
	
	public void OnWillRenderObject()
	{
		// A paused game does not scroll the waves.
		if(Time.timeScale == 0){ return; }
		
		offset_front += offset_front_move * Time.deltaTime;
		offset_back += offset_back_move * Time.deltaTime;
		offset_third += offset_third_move * Time.deltaTime;
		
		// renderer.materials would make per-renderer copies, so edit mode writes to the shared
		// assets instead; both branches need at least three materials.
		if(!Application.isPlaying)
		{
			theRenderer.sharedMaterials[0].SetTextureOffset("_MainTex",offset_front);
			theRenderer.sharedMaterials[1].SetTextureOffset("_MainTex",offset_back);
			theRenderer.sharedMaterials[2].SetTextureOffset("_MainTex",offset_third);
		} 
		else 
		{
			theRenderer.materials[0].SetTextureOffset("_MainTex",offset_front);
			theRenderer.materials[1].SetTextureOffset("_MainTex",offset_back);
			theRenderer.materials[2].SetTextureOffset("_MainTex",offset_third);
		}
	}
}
