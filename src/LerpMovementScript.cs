/*
 * Moves an object back and forth along pathPositions, in world or local space, while run is set.
 * Update lerps between the current point and its neighbour in direction i, scaling elapsed time by
 * that section's velocity. At a point it may reverse at either end, start an endPause counted in
 * FixedUpdate, and send OnActivate to messageTarget. OnActivate toggles run, OnBtnDown and OnBtnUp
 * set it, and OnEnable and HandleMaxSpawn restore the starting value.
 */
using UnityEngine;

public class LerpMovementScript : MonoBehaviour 
{

	
	
	public Vector3[] pathPositions;
	public int currentPosition = 0;
	
	/// <summary>
	/// Indexed by the lower point of a section, so it needs at least pathPositions.Length - 1
	/// entries.
	/// </summary>
	public float [] sectionVelocities;
	
	
	Vector3 origPos;
	
	public float t = 0f;
	
	float lastTime;
	/// <summary>
	/// Direction along the path: 1 forward, -1 back.
	/// </summary>
	public int i = 1;
	
	public bool useLocalPOS;
	public int selPOS;

	
	Vector3 nextPos;
	
	public int endPause = 0;
	private int pausing;
	
	bool paused;
	
	public bool sendOutActivateMessageOnPathChange;
	public GameObject messageTarget;
	
	public bool resetWhenMaxDies;
	public bool run = false;
	public bool origRun = true;
	
	public bool forBoOnlyVIP = false;
	
	public bool isStarted;
	
	public Color pathTraceColour;
	
	// Use this for initialization
	void Start () 
	{
		isStarted = true;
		origRun = run;
		
		origPos = transform.position;

		if (useLocalPOS)
		    origPos = transform.localPosition;
		
		if (resetWhenMaxDies)
		    Message.Instance.Listen("maxDeath", this);
	}
	
	/// <summary>
	/// After Max's death the mover runs as at start, from the first point of its path.
	/// </summary>
	public void HandleMaxSpawn()
	{
		run = origRun;
		Reset();
		if (useLocalPOS)
			transform.localPosition = pathPositions[0];
		else
			transform.position = pathPositions[0];
	}
	
	void OnEnable()
	{
		// OnEnable fires before Start the first time. Without this guard, run would take origRun's
		// default of true before Start copied the real value.
		if (isStarted == false) return;
		
		run = origRun;
		
		if (forBoOnlyVIP)
			Reset();
		
	}
	
	void Reset()
	{
		if (isStarted == false) return;
				
		t = 0;
		i = 1;
		currentPosition = 0;
		
		if (forBoOnlyVIP && useLocalPOS)
			transform.localPosition = origPos;
		

	}
	
	void FixedUpdate()
	{
		   // pausing counts down once per physics step, so endPause is in fixed steps, not frames;
		   // paused holds until it reaches zero.
		   if (pausing > 0)
		   {
			    pausing--;
		        if (!paused)
			        paused = true;
		   }    
		   else if (paused == true)
		        paused = false;   
		
	}
	// Update is called once per frame
	void Update () 
	{

		
		if(GameHandler.instance == null)
		{	
			return;
		}
		if (run == false) return;
		
		if (paused )
			return;

		
		if (pathPositions.Length < 2)
			return ;
		
	    t += Time.deltaTime;
		
		// determine the target:
		// i will either be 1 or -1, so this basically means, if i = 1 then full go,
		// else (i=-1) then go back		
		
		if (i == 1)
			selPOS = currentPosition;
		else
			selPOS = currentPosition + i;
			
		// selPOS is the section's lower point in both directions. Moving back from currentPosition
		// 3 uses sectionVelocities[2], the same speed as moving forward from 2.
		if (useLocalPOS)
			transform.localPosition = Vector3.Lerp(pathPositions[currentPosition], pathPositions[currentPosition + i], t * sectionVelocities[selPOS]);
		else
		    transform.position = Vector3.Lerp(pathPositions[currentPosition], pathPositions[currentPosition + i], t * sectionVelocities[selPOS]);
		
		
		// The section ends at 0.99 of the lerp, not 1, and t restarts from zero. With velocity
		// 0.5, a section takes about 1.98 seconds.
		if (t * sectionVelocities[selPOS] >= 0.99f) 
		{
			
			t = 0f;
		
			currentPosition = currentPosition + i;
					
			// With 4 points, reaching index 3 or index 0 flips i and starts the end pause.
			if (currentPosition + 1 == pathPositions.Length || currentPosition == 0)
			{	
				i *= -1;
				pausing = endPause;
				
			}
			if (sendOutActivateMessageOnPathChange)
			{
				// messageTarget must be assigned whenever this flag is on.
				messageTarget.SendMessage("OnActivate");
			}
			
		}
		
		
		
		

	}

	public void OnActivate()
	{
		run = !run;
	}
	
	public void OnBtnDown()    
	{
		run = true;
	}
	
	public void OnBtnUp()    
	{
		run = false;
	}
	
	void OnDrawGizmos()
	{
		if (pathPositions.Length < 2)
			return;
		
		
		// if the puzzle piece uses the local position, then the path starts
		// from its current position
		
		
		Gizmos.color = pathTraceColour;
		
		// Mirrors x when the parent is turned past 179 degrees; this needs a parent.
		int dir = 1;
		if (transform.parent.rotation.eulerAngles.y > 179)
		    dir = -1;	
		
		
		
		
		// While playing, points are drawn as offsets from origPos stored at Start; in the editor,
		// from the current position.
		if (Application.isPlaying)
		{
			Gizmos.DrawLine(origPos + new Vector3(pathPositions[0].x * dir, pathPositions[0].y, pathPositions[0].z), origPos + new Vector3(pathPositions[1].x * dir, pathPositions[1].y, pathPositions[1].z));
		
			for (int i = 1; i <= pathPositions.Length - 1; i++)
			{
			
				Gizmos.DrawLine(origPos + new Vector3(pathPositions[i-1].x * dir, pathPositions[i-1].y, pathPositions[i-1].z), 
				                origPos + new Vector3(pathPositions[i].x * dir, pathPositions[i].y, pathPositions[i].z));
			}
			
		}
		else 
		{
			Gizmos.DrawLine(transform.position + new Vector3(pathPositions[0].x * dir, pathPositions[0].y, pathPositions[0].z), transform.position + new Vector3(pathPositions[1].x * dir, pathPositions[1].y, pathPositions[1].z));
		
			for (int i = 1; i <= pathPositions.Length - 1; i++)
			{
			
				Gizmos.DrawLine(transform.position + new Vector3(pathPositions[i-1].x * dir, pathPositions[i-1].y, pathPositions[i-1].z), 
				                transform.position + new Vector3(pathPositions[i].x * dir, pathPositions[i].y, pathPositions[i].z));
			}
		}
		
		
		
		
		
	}
	
	

}
