/*
 * DrawingPart keeps the same static registry as Drawing, holding every enabled part in
 * drawingParts and the newest one in lastDrawnPart. OnEnable, Start and OnDisable keep the list
 * and the pointer in step. Delete refunds ink to the Pen, spawns effects at the part's colliders
 * and destroys the object, and a flag makes it run only once. MakeColliderPoints and OnDrawGizmos
 * build and draw the same capsule outline as Drawing.
 */
using UnityEngine;
using System.Collections;

public class DrawingPart : MonoBehaviour {
	public static DrawingPart lastDrawnPart;
	private enum DrawingStates{Idle, Fade}
	public float inkAmount;
	
	/// <summary>
	/// Shared by every part; the Contains checks keep each instance in it at most once.
	/// </summary>
	public static ArrayList drawingParts = new ArrayList();
	
	public bool combined = false;
	
	public Vector3[] lineRenderPos;
	
	bool isDeleted = false;
	
	public bool isCombined = false;

	public GameObject deleteEffect;

	public ArrayList mousetrail;
	
	private Pen pen;
	
	public ArrayList combinedWith;
	
	/// <summary>
	/// Zero spawns one effect per collider; other values spawn that many effects at random
	/// colliders.
	/// </summary>
	public int maxOnDeleteEmitters = 2;
	
	// Use this for initialization
	void Start () {
		pen = (Pen)FindObjectOfType(typeof(Pen));	
		// OnEnable has already listed the part, so the Contains check keeps it from being listed
		// twice.
		if (!drawingParts.Contains(this))
			drawingParts.Add(this);
		// Unlike OnEnable, this sets the newest part even when the part was already listed.
		lastDrawnPart = this;
		
	}
	
	void OnDrawGizmos () {
		if(mousetrail != null){
	        Gizmos.color = Color.red;
	        // Draws consecutive point pairs as single red segments.
	        for (int i = 0; i < (mousetrail.Count)/2; i++)
	            Gizmos.DrawLine((Vector3)mousetrail[i*2], (Vector3)mousetrail[i*2+1]);
		}
		        
    }

	
	/// <summary>
	/// Each capsule contributes two long side segments, each one unit off its axis. The first
	/// capsule also adds its back edge and the last adds its front edge, so one capsule yields 8
	/// points.
	/// </summary>
	public void MakeColliderPoints()
	{
		Component[] colliders = gameObject.GetComponentsInChildren(typeof(CapsuleCollider));
		mousetrail = new ArrayList();
		for (int i=0; i < colliders.Length; i++) {
			CapsuleCollider c = (CapsuleCollider) colliders[i];
			float angle = c.transform.rotation.eulerAngles.z*Mathf.Deg2Rad; //The angle to do stuff in
			if(i == 0) //first one
			{
				mousetrail.Add(new Vector3(c.transform.position.x - c.height*0.5f * Mathf.Cos(angle) - Mathf.Cos(angle - Mathf.PI*0.5f),
											c.transform.position.y - c.height*0.5f * Mathf.Sin(angle) - Mathf.Sin(angle - Mathf.PI*0.5f),
											0));
				mousetrail.Add(new Vector3(c.transform.position.x - c.height*0.5f * Mathf.Cos(angle) + Mathf.Cos(angle - Mathf.PI*0.5f),
											c.transform.position.y - c.height*0.5f * Mathf.Sin(angle) + Mathf.Sin(angle - Mathf.PI*0.5f),
											0));
			}
			if(i == colliders.Length-1) //last one
			{		
				mousetrail.Add(new Vector3(c.transform.position.x + c.height*0.5f * Mathf.Cos(angle) - Mathf.Cos(angle - Mathf.PI*0.5f),
											c.transform.position.y + c.height*0.5f * Mathf.Sin(angle) - Mathf.Sin(angle - Mathf.PI*0.5f),
											0));
				mousetrail.Add(new Vector3(c.transform.position.x + c.height*0.5f * Mathf.Cos(angle) + Mathf.Cos(angle - Mathf.PI*0.5f),
											c.transform.position.y + c.height*0.5f * Mathf.Sin(angle) + Mathf.Sin(angle - Mathf.PI*0.5f),
											0));
			}		
			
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
	
	public void SpawnInkParticles()
	{
		Component[] colliders = gameObject.GetComponentsInChildren(typeof(Collider));
		if(maxOnDeleteEmitters == 0)
		{
			foreach (Collider c in colliders)
			{
				Object.Instantiate(deleteEffect, c.transform.position, c.transform.rotation);
			}
		}else{
			int max = colliders.Length - 1;
			// An empty collider array gives max -1, and the loop is skipped.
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
		// Repeated calls do nothing, so the ink is refunded only once.
		if (isDeleted) return; //dont delete twice
		isDeleted = true;
		
		if(replenishPen)
			pen.ReplenishInk(inkAmount, true);
		
		SpawnInkParticles();
		
		Destroy(gameObject);
		
		
	}
	
	/// <summary>
	/// Finds every active Drawing in the scene through FindObjectsOfType and deletes it; the parts
	/// list is not read.
	/// </summary>
	public static void Clean(bool replenishPen)
	{
		Object[] drawings = FindObjectsOfType(typeof(Drawing));
		foreach(Drawing drawing in drawings)
		{
			drawing.Delete(replenishPen);	
		}
	}
	
	void OnEnable()
	{
		if (!drawingParts.Contains(this))
		{
			drawingParts.Add(this);
			lastDrawnPart = this;
		}
	}
	
	void OnDisable()
	{
		drawingParts.Remove(this);
		// The newest remaining entry becomes lastDrawnPart; an empty list leaves it unchanged.
		if (lastDrawnPart == this && drawingParts.Count > 0)
		{
			lastDrawnPart = (DrawingPart)drawingParts[drawingParts.Count - 1];
		}
	}
	
}
