/*
 * Moves the object back and forth along pathPositions one section at a time, with
 * sectionVelocities giving each section's fraction covered per second.
 */
using UnityEngine;

public class TransformRotationScript : MonoBehaviour {

	
	public Vector3[]	pathPositions;
	public int			currentPosition = 0;
	public float[]		sectionVelocities;
	public float		t;
	
	private float		lastTime;

	public bool			useLocalPOS = false;
	
	public int			i = 1;
	
	public int			selPOS = 0;
	
	// Use this for initialization
	void Start () {
		
	}
	
	
	
	void FixedUpdate () {
		
		t = Time.time - lastTime;
		
		if (i == 1)
		{
			selPOS = currentPosition;
		}
		else
		{
			// Going back, currentPosition + i is the lower end, so 2 to 1 reads
			// sectionVelocities[1], the same as 1 to 2.
			selPOS = currentPosition + i;
		}
		
		if (useLocalPOS)
		{
			transform.localPosition = Vector3.Lerp(pathPositions[currentPosition], pathPositions[currentPosition + i], t * sectionVelocities[selPOS]);
		}
		else
		{
			transform.position = Vector3.Lerp(pathPositions[currentPosition], pathPositions[currentPosition + i], t * sectionVelocities[selPOS]);
		}
			
		// A speed of 0.5 ends a section after about 1.98 s, and the direction flips at either end.
		if ((t * sectionVelocities[selPOS]) >= 0.99f)
		{
			lastTime = Time.time;
			currentPosition += i;
			
			if (currentPosition + 1 == pathPositions.Length || currentPosition == 0)
			{
				i *= -1;
			}
		}
	}
		
}
