/*
 * Drawing keeps every drawn object in one static list shared by all instances and tracks the
 * newest as lastDrawn, so a delete can move back one step or clear all drawings at once. OnEnable
 * and Start register an instance and OnDisable removes it, and lastDrawn follows these changes.
 * Delete is the single path for removing a drawing: it can refund the drawing's ink to the Pen,
 * spawns effect objects at its colliders and destroys the GameObject. FixedUpdate deletes drawings
 * whose physics speed grows too large, and MakeColliderPoints builds an outline of the capsule
 * colliders for editor gizmos.
 */
using UnityEngine;
using System.Collections;

public class Drawing : MonoBehaviour {
	/// <summary>
	/// Newest registered drawing; DeleteLastDrawn steps it back one entry in drawings.
	/// </summary>
	public static Drawing lastDrawn;
	private enum DrawingStates{Idle, Fade}
	/// <summary>
	/// Ink refunded to the Pen when Delete is called with replenishPen true.
	/// </summary>
	public float inkAmount;
	
	/// <summary>
	/// Shared by every Drawing; holds each instance at most once because of the Contains checks.
	/// </summary>
	public static ArrayList drawings = new ArrayList();
	
	public bool combined = false;
	
	public Vector3[] lineRenderPos;
	
	/// <summary>
	/// Guards Delete so the ink refund and effects happen only once per drawing.
	/// </summary>
	bool isDeleted = false;
	public bool waitingForDestroy = false;
	
	public bool isCombined = false;

	public GameObject deleteEffect;

	private Pen pen;
	public ArrayList mousetrail;
	public GameObject drawingSoundGo;

	bool alternativeFix2D = false;
	
	int maxOnDeleteEmitters = 1;
	
	// Use this for initialization
	void Start () {
		// Adds ObjectAttributes at runtime and copies the pen's walk sound onto it; this needs a
		// Pen in the scene.
		pen = (Pen)FindObjectOfType(typeof(Pen));
		var attributes = (ObjectAttributes) gameObject.AddComponent(typeof(ObjectAttributes));
		attributes.walkSound = pen.walkSound;

		// OnEnable runs before Start in Unity, so this check keeps the drawing from being listed
		// twice.
		if (!drawings.Contains(this))
		{
			drawings.Add(this);
			lastDrawn = this;
		}
	}
	
	public static void DeleteLastDrawn(bool _replenishInk){
		// Unity's bool conversion makes this false for null and for destroyed objects.
		if(lastDrawn){
			lastDrawn.Delete(_replenishInk);
			Debug.Log("drawings count " + drawings.Count);
			// Destroy is deferred, so the deleted drawing is still in the list here; with 3
			// entries, index 1 becomes lastDrawn.
			if(drawings.Count > 1){
				lastDrawn = (Drawing) drawings[drawings.Count -2];
			}else{
				lastDrawn = null;
			}
		}
	}
	
	void FixedUpdate(){ 
		if(rigidbody != null && !rigidbody.isKinematic){
			// A drawing spinning or moving above these limits loses its velocity and is deleted
			// with a full ink refund.
			if (rigidbody.velocity.magnitude > 500 || rigidbody.angularVelocity.magnitude > 80)
			{
				rigidbody.velocity = Vector3.zero;
				rigidbody.angularVelocity	= Vector3.zero;
				Delete(true);
			}
		}
	}
	
	void OnDrawGizmos () {
		if(mousetrail != null){
	        Gizmos.color = Color.red;
	        // Points are drawn as pairs; 8 points give 4 red segments.
	        for (int i = 0; i < (mousetrail.Count)/2; i++)
	            Gizmos.DrawLine((Vector3)mousetrail[i*2], (Vector3)mousetrail[i*2+1]);
		}
		        
    }

	
	/// <summary>
	/// For each capsule, the end centers sit at half its height along its z rotation, and the sides
	/// lie one unit either side along the perpendicular (angle minus 90 degrees), giving a 2 unit
	/// wide strip with z set to 0.
	/// </summary>
	public void MakeColliderPoints()
	{
		Component[] colliders = gameObject.GetComponentsInChildren(typeof(CapsuleCollider));
		mousetrail = new ArrayList();
		for (int i=0; i < colliders.Length; i++) {
			CapsuleCollider c = (CapsuleCollider) colliders[i];
			float angle = c.transform.rotation.eulerAngles.z*Mathf.Deg2Rad; //The angle to do stuff in
			// Only the first capsule adds the edge across its back end.
			if(i == 0) //first one
			{
				mousetrail.Add(new Vector3(c.transform.position.x - c.height*0.5f * Mathf.Cos(angle) - Mathf.Cos(angle - Mathf.PI*0.5f),
											c.transform.position.y - c.height*0.5f * Mathf.Sin(angle) - Mathf.Sin(angle - Mathf.PI*0.5f),
											0));
				mousetrail.Add(new Vector3(c.transform.position.x - c.height*0.5f * Mathf.Cos(angle) + Mathf.Cos(angle - Mathf.PI*0.5f),
											c.transform.position.y - c.height*0.5f * Mathf.Sin(angle) + Mathf.Sin(angle - Mathf.PI*0.5f),
											0));
			}
			// Only the last capsule adds the edge across its front end.
			if(i == colliders.Length-1) //last one
			{		
				mousetrail.Add(new Vector3(c.transform.position.x + c.height*0.5f * Mathf.Cos(angle) - Mathf.Cos(angle - Mathf.PI*0.5f),
											c.transform.position.y + c.height*0.5f * Mathf.Sin(angle) - Mathf.Sin(angle - Mathf.PI*0.5f),
											0));
				mousetrail.Add(new Vector3(c.transform.position.x + c.height*0.5f * Mathf.Cos(angle) + Mathf.Cos(angle - Mathf.PI*0.5f),
											c.transform.position.y + c.height*0.5f * Mathf.Sin(angle) + Mathf.Sin(angle - Mathf.PI*0.5f),
											0));
			}		
			
			// These four corners form two pairs, one long side each: back-minus to front-minus,
			// then back-plus to front-plus.
			mousetrail.Add(new Vector3(c.transform.position.x - c.height*0.5f * Mathf.Cos(angle) - Mathf.Cos(angle - Mathf.PI*0.5f),
											c.transform.position.y - c.height*0.5f * Mathf.Sin(angle) - Mathf.Sin(angle - Mathf.PI*0.5f),
											0));
			mousetrail.Add(new Vector3(c.transform.position.x + c.height*0.5f * Mathf.Cos(angle) - Mathf.Cos(angle - Mathf.PI*0.5f),
											c.transform.position.y + c.height*0.5f * Mathf.Sin(angle) - Mathf.Sin(angle - Mathf.PI*0.5f),
											0));
			mousetrail.Add(new Vector3(c.transform.position.x - c.height*0.5f * Mathf.Cos(angle) + Mathf.Cos(angle - Mathf.PI*0.5f),
											c.transform.position.y - c.height*0.5f * Mathf.Sin(angle) + Mathf.Sin(angle - Mathf.PI*0.5f),
											0));
			mousetrail.Add(new Vector3(c.transform.position.x + c.height*0.5f * Mathf.Cos(angle) + Mathf.Cos(angle - Mathf.PI*0.5f),
											c.transform.position.y + c.height*0.5f * Mathf.Sin(angle) + Mathf.Sin(angle - Mathf.PI*0.5f),
											0));
			
		}
	}
	
	void SpawnInkParticles()
	{
		Component[] colliders = gameObject.GetComponentsInChildren(typeof(Collider));
		// Zero means one effect per collider; any other value spawns that many effects at randomly
		// picked colliders, so a collider can be picked more than once.
		if(maxOnDeleteEmitters == 0)
		{
			foreach (Collider c in colliders)
			{
				Object.Instantiate(deleteEffect, c.transform.position, c.transform.rotation);
			}
		}else{
			// With no colliders, max is -1 and nothing is spawned.
			int max = colliders.Length - 1;
			if(max != -1){ // stops unity from crashing when the row is empty pfff
				for(int i = 0; i < maxOnDeleteEmitters; i++)
				{
					Collider col = (Collider) colliders[ Mathf.FloorToInt(Random.Range(0, max))];
					Object.Instantiate(deleteEffect, col.transform.position, col.transform.rotation);
				}
			}
		}
	
	}
	
	public void Delete(bool replenishPen)
	{
		if (isDeleted) return; //dont delete twice
		isDeleted = true;
		// The refund happens before the object is destroyed, so the pen receives inkAmount even
		// though the GameObject is going away.
		if(replenishPen)
		pen.ReplenishInk(inkAmount, true);
		SpawnInkParticles();
		Destroy(gameObject);
		
		
	}

	void OnEnable()
	{
		if (!drawings.Contains(this))
		{
			drawings.Add(this);
			lastDrawn = this;
		}
	}

	void OnDisable()
	{
		// If this leaves the list empty, lastDrawn is left unchanged.
		drawings.Remove(this);
		if (lastDrawn == this && drawings.Count > 0)
		{
			lastDrawn = (Drawing)drawings[drawings.Count - 1];
		}
	}
	public static void Clean(bool replenishPen)
	{
		Drawing drawing=null;
		// Destroy is deferred, so OnDisable does not shrink the list during this loop.
		for(int i = 0; i < drawings.Count; i++){
			drawing = (Drawing) drawings[i];
			drawing.Delete(replenishPen);
		}
	}
	/// <summary>
	/// Deletes drawings whose world center of mass lies strictly inside bounds in x and y (z is
	/// ignored), but only if that center is outside the activity area's collider bounds; drawings
	/// without a rigidbody are skipped.
	/// </summary>
	public static void CleanDrawingsInSection(bool replenishPen, Bounds bounds)
	{
		Drawing drawing = null;
		for (int i = 0; i < drawings.Count; i++)
		{
			drawing = (Drawing)drawings[i];
			if (drawing.rigidbody != null)
			{
				Vector3 center = drawing.transform.TransformPoint(drawing.rigidbody.centerOfMass);
				if(Tools.PointInsideBounds(center, GameHandler.instance.activityArea.collider.bounds))// is inside
				{
					
				}else{
					if (center.x < bounds.max.x &&
						center.y < bounds.max.y &&
						center.y > bounds.min.y &&
						center.x > bounds.min.x)
					{
						Debug.Break();
						drawing.Delete(replenishPen);
					}
				}
			}
		}
	}
}

/// <summary>
/// Serializable so Unity shows these settings as a nested group in the inspector; this code does
/// not read them.
/// </summary>
[System.Serializable]
public class DrawingAttributes	{
	public float zDepth = 0;
	public Material material;
	public Material notPhysicalYet;
	public PhysicMaterial physicsMaterial;
	public GameObject particleEffect;
	public GameObject particleOnDeleteEffect;
	public AudioClip hardHit;
	public AudioClip fallSound;
	public float deleteFadeTime = 0.2f;	
	public float densityScaleFactor = 1f;
	public int maxOnDeleteEmitters = 5;
	public int layer = 22;
}
