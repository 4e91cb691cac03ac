/*
 * Fades the object's material alpha from 0 up to 1 and later back down to 0, each fade starting at
 * its own scheduled time. Start schedules AlphaUp and AlphaDown through Tools.Invoke, and adds
 * delay to both, which another component can set in Awake. Update then drives whichever fade is
 * flagged, using real time since startup, so the fades ignore Time.timeScale.
 */
using UnityEngine;

public class AlphaTweenOffAfterSecs : MonoBehaviour 
{
	public float AlphaUpDelay;
	private float alphaUpStartTime;
	public float AlphaUpDuration;
	private bool alphaUpStarted;
	
	public float AlphaDownDelay;
	private float alphaDownStartTime;
	public float AlphaDownDuration;
	private bool alphaDownStarted;
	
	private float alphaValue;
	
	public float delay;

	// Update is called once per frame
	void Update () 
	{
		if(alphaUpStarted == true)
		{
			// Linear ramp: with AlphaUpDuration 2, one second after AlphaUp the alpha is 0.5.
			alphaValue = (Time.realtimeSinceStartup - alphaUpStartTime) / AlphaUpDuration;
			gameObject.renderer.material.color = new Color(gameObject.renderer.material.color.r, gameObject.renderer.material.color.g, gameObject.renderer.material.color.b, alphaValue);
			
			// Stops the up fade at full opacity; the material keeps the value already written this
			// frame.
			if(alphaValue >= 1f)
			{
				alphaValue = 1f;
				alphaUpStarted = false;
			}
		}
		
		if(alphaDownStarted == true)
		{
			alphaUpStarted = false; //in case it happens at the same time
			
			// Mirror of the up fade: with AlphaDownDuration 2, one second in the alpha is 0.5, and
			// it reaches 0 at two seconds.
			alphaValue = 1f - (Time.realtimeSinceStartup - alphaDownStartTime) / AlphaDownDuration;
			gameObject.renderer.material.color = new Color(gameObject.renderer.material.color.r, gameObject.renderer.material.color.g, gameObject.renderer.material.color.b, alphaValue);
		
			if(alphaValue <= 0f)
			{
				alphaValue = 0f;
				alphaDownStarted = false;
			}
		}
		
	}
	
	void Start () 
	{
		Tools.Invoke("AlphaUp", AlphaUpDelay + delay, gameObject);
		Tools.Invoke("AlphaDown", AlphaDownDelay + delay, gameObject);
	}
	
	public void AlphaUp()
	{
		alphaUpStartTime = Time.realtimeSinceStartup;
		alphaUpStarted = true;
	}
	
	public void AlphaDown()
	{
		alphaDownStartTime = Time.realtimeSinceStartup;
		alphaDownStarted = true;
	}
}
