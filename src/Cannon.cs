/*
 * Holds a non-kinematic body that enters the trigger while a fuse burns for COUNT_TO physics
 * steps, then launches it at speed power along the cannon's facing. When rotateBeforeShot is set,
 * entry swings the parent pivot toward the aim angle, and ResetCannon, called on exit, swings it
 * back. Update animates both swings from currentRot using t, which RotateCannon and ResetCannon
 * set back to 0.
 */
using UnityEngine;

public class Cannon : MonoBehaviour 
{
	public int    count = 0;
	
	public int   COUNT_TO = 100;
	public int   power = 350;
	
	private Transform pivot;
	private Quaternion origRot;

	private Quaternion aimRot;
	private Quaternion currentRot;
	
	public bool rotateBeforeShot;

	public  float rotation = 0;
	public bool aiming = false;
	public  float t;
	
	public AudioClip bang;
	public AudioClip fuse;
	
	public GameObject particleSmoke;
	
	private Audio audioScript;
	private bool	shoot;
	
	/// <summary>
	/// Stays false from the shot until ResetCannon, so the fuse sound cannot restart in between.
	/// </summary>
	private bool	cannonReset = true;
	
	public GameObject fuseGo;

	void Start () 
	{
		audioScript = (Audio)GetComponent(typeof(Audio));
		
		if (rotateBeforeShot)
		{
			// rotateBeforeShot needs the cannon to have a parent, because that parent is the pivot
			// that turns.
			pivot = gameObject.transform.parent;
			origRot = pivot.rotation;
			aimRot = Quaternion.Euler(new Vector3(0, 0, rotation));
		}
	}

	void OnTriggerEnter (Collider col) 
	{
		if(col.gameObject.rigidbody != null && !col.gameObject.rigidbody.isKinematic && col.gameObject.name != "ActivityArea")
		{
			count = 0;		
			//Stop the object
			col.gameObject.rigidbody.velocity = new Vector3(0f, 0f, 0f);
			
			col.gameObject.rigidbody.WakeUp();
			if (rotateBeforeShot)
			{
				aiming = true;
				RotateCannon();	
			}
		}
	}
	
	public void RotateCannon()
	{
		// Starting from the pivot's present rotation lets a swing that was cut off midway continue
		// smoothly.
		currentRot = pivot.transform.rotation;
		t = 0;
	}
	
	void OnTriggerExit (Collider col) 
	{
		ResetCannon();
	}
	
	private void ShootCannon(GameObject shootObject)
	{
		if (particleSmoke != null)
		{
			Instantiate(particleSmoke, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 5.0f, 0), gameObject.transform.rotation);
		}
		if (bang != null)
		{
			shoot = true;
			
			audioScript.looping = false;
			audioScript.play = false;
			audioScript.StopSound();
			audio.Stop();
			
			audioScript.volume = 0;
			
			Tools.MakeSoundObject(gameObject, transform.position, bang, 200);
		}

		Tools.Invoke("ResetCannon", 1, gameObject);
	}
	
	void OnTriggerStay (Collider col) 
	{
		if(col.gameObject.rigidbody != null && !col.gameObject.rigidbody.isKinematic && col.gameObject.name != "ActivityArea")
		{
			if (fuse != null)
			{
				if (!audio.isPlaying && cannonReset)
				{
					shoot = false;
					audio.clip = fuse;
					
					audioScript.volume = 0.6f;
					
					audioScript.PlaySound();
					
					audioScript.looping = true;
				}
			}
	
			if (fuseGo != null)
			{
				// Each step moves the fuse by (4,-1,0)/COUNT_TO, so with COUNT_TO 100 it has moved
				// (-4,1,0) in all when the shot fires. ResetCannon puts it back.
				fuseGo.transform.position -= (1.0f/COUNT_TO) * new Vector3(4, -1, 0);
			}
			
			
			col.gameObject.rigidbody.WakeUp();
			count ++;
			// count starts at 0 and rises once per stay step, so the shot fires on exactly the
			// COUNT_TO-th step after entry.
			if (count == COUNT_TO)
			{
				
				cannonReset = false;
				ShootCannon(col.gameObject);
				
				count = 0;
				
				// The direction comes from the cannon's z angle. At 0 degrees r is 90 degrees and
				// dir is (0,1,0), straight up. At 90 degrees dir is (1,0,0).
				float r = ((gameObject.transform.rotation.eulerAngles.z+90) * Mathf.Deg2Rad);
				Vector3 dir = new Vector3(-Mathf.Cos(r), Mathf.Sin(r), 0.0f);
				
				col.gameObject.rigidbody.velocity = dir * power;
			}
		}	
	}
	
	public void ResetCannon()
	{
		if (fuseGo != null)
		{
			fuseGo.transform.localPosition = new Vector3(6, -4, 0);
		}
		
	
		if (audio.isPlaying)
		{
			audioScript.StopSound();
		}
	
		if (rotateBeforeShot)
		{
			aiming = false;
			currentRot = pivot.transform.rotation;
			t = 0;
		}
		cannonReset = true;
	}


	void Update () 
	{
	
		if(!rotateBeforeShot)
		{
			return;
		}
		
		t += Time.deltaTime;
		if(aiming)
		{
			pivot.rotation = Quaternion.Lerp(currentRot, aimRot, t);
		}
		else
		{
			pivot.rotation = Quaternion.Lerp(currentRot, origRot, t);
		}	
		
		if (t >= 1)
		{
			t = 1.0f;
		}
	}
}
