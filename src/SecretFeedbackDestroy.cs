/*
 * Shows a feedback object for ScreenTime physics steps, then pops it. A red particle effect and a
 * pop sound spawn once, the scale bounces from startScale to targetScale over duration real
 * seconds, and the object then destroys itself.
 */
using UnityEngine;

public class SecretFeedbackDestroy : MonoBehaviour 
{
	public GameObject	particleSystemRed;
	public GameObject	particleSystemWhite;
	
	private bool	destroy;
	private int		counter = 0;
	public int		ScreenTime = 300;
	
	private float startTime;
	private float curTime;
	
	private float rotVal = 355.0f;
	
	public float	duration;

	public Vector3		startScale;
	public Vector3		targetScale;
	
	public Vector3		dVector;
	
	public AudioClip	popSoundSnd;
	
	private	bool		soundAdded;
	
	private	bool		particleAdded;
	private void Start ()
	{
		startTime = Time.realtimeSinceStartup;
		dVector = targetScale - startScale;
		curTime = 0;
	}

	private void FixedUpdate()
	{
		counter++;
		// After 30 steps the object tilts, starting at 355 degrees about z and adding 0.05 each
		// step.
		if (counter > 30)
		{
			transform.rotation = Quaternion.AngleAxis(rotVal, Vector3.forward);
			rotVal += 0.05f;
		}
		if (counter >= ScreenTime)
		{
			if (!particleAdded)
			{
				for (int i = 0; i < 1; i++)
				{
					Instantiate(particleSystemRed, transform.position, transform.rotation);
				}
				
				Tools.MakeSoundObject(transform.position, popSoundSnd, 200);
				
				particleAdded = true;
				// Restarts the clock so the bounce is timed from the pop.
				startTime = Time.realtimeSinceStartup;
			}	
			destroy = true;
		}

		if (destroy)
		{
			if (curTime > duration)
			{
				return;
			}
			// easeOutBounce takes elapsed time, start, change and duration. dVector is the change,
			// and it is computed once in Start.
			transform.localScale = new Vector3(
				Tween.easeOutBounce(curTime, startScale.x, dVector.x, duration),
				Tween.easeOutBounce(curTime, startScale.y, dVector.y, duration),
				Tween.easeOutBounce(curTime, startScale.z, dVector.z, duration));
			
			curTime = Time.realtimeSinceStartup - startTime;
			if (curTime >= duration)
			{
				Destroy(gameObject);
			}
		}
		
	}
}
