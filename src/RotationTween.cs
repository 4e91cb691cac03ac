using UnityEngine;

/// <summary>
/// Rotates this transform about rotationAxis from startRot to targetRot, with optional yoyo, loop
/// and completion message.
/// </summary>
public class RotationTween : MonoBehaviour {
	private float startTime;
	private float curTime;

	public enum TweenMethod
	{
		BOUNCE_OUT,
		BACK_IN,
		BACK_OUT,
		NORMAL_IN,
		NORMAL_OUT,
		NORMAL_IN_OUT,
		STRONG_IN,
		STRONG_OUT		
	}
	public TweenMethod tween = TweenMethod.BACK_OUT; //set the curve
	
	public float duration; //length of tween	
	
	public float startRot;//starting rotation
	public float targetRot;//target rotation
	public Vector3 rotationAxis;//either up, right or forward	
	public float dVector;//control variable (targetRot-startRot)					
	bool complete = true;
	
	public bool sendMessageOnComplete;//if set to true, start a function in messageTarget when the tween is finished
	public GameObject messageTarget; //the object to send the message to (if sendMessageOnComplete = true)
	public string message; //the string of the message to send (if sendMessageOnComplete = true)
	
	public bool playOnStart;//set whether to start tween on object startup. otherwise use StartTween from external sources
	public bool yoyo; // reverse the tween automatically after it is completed
	public bool loop; //continously animate
	
	Vector3 origRotation;
	public void Start () 
	{
		origRotation = this.transform.localRotation.eulerAngles;
		if(playOnStart)
		{
			StartTween();	
		}
	}
	
	public void StartTween() //start an animation step // can be called from eksternal sources
	{
		complete = false;
		startTime = Time.realtimeSinceStartup;
		dVector = targetRot-startRot;			
		curTime = 0;	
		// AxisAngle takes radians about forward, but Update uses degrees about rotationAxis, so
		// the first frame jumps unless startRot is 0.
		this.transform.localRotation = Quaternion.AxisAngle(Vector3.forward, startRot);
	}
	
	void Update ()
	{
		if(complete)//if we are complete, return from this function; we dont need to run more
		{
			return;	
		}
		
		
		if(curTime>duration && !complete)//animation is completed!
		{			
			complete = true;
			
			if(yoyo)//if we want to start from the first position again, switch our targetRot with the startRot
				{
					float temp = startRot;
					startRot = targetRot;
					// Swapping the ends makes a following StartTween play in reverse; without loop
					// this only affects the next external start.
					targetRot = temp;
				}
			if(loop)
			{
				StartTween();
			}
			if(messageTarget!=null && sendMessageOnComplete)
			{
				// Unlike PositionTween, the message is sent only when sendMessageOnComplete is
				// also set.
				messageTarget.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);				
			}
			// A finished tween keeps its end; a restarted one applies the curve from its start.
			if(complete)
				return;
		}
		
		if(tween == TweenMethod.BOUNCE_OUT)
		{
			this.transform.localRotation = Quaternion.AngleAxis(Tween.easeOutBounce(curTime,startRot,dVector,duration),rotationAxis);
		}	
		if(tween == TweenMethod.BACK_OUT)
		{
			this.transform.localRotation = Quaternion.AngleAxis(Tween.easeOutBack(curTime,startRot,dVector,duration),rotationAxis);
		}
		if(tween == TweenMethod.BACK_IN)
		{
			this.transform.localRotation = Quaternion.AngleAxis(Tween.easeInBack(curTime,startRot,dVector,duration),rotationAxis);
		}
		if(tween == TweenMethod.NORMAL_OUT)
		{
			this.transform.localRotation = Quaternion.AngleAxis(Tween.easeOutRegular(curTime,startRot,dVector,duration),rotationAxis);
		}
		if(tween == TweenMethod.NORMAL_IN)
		{
			this.transform.localRotation = Quaternion.AngleAxis(Tween.easeInRegular(curTime,startRot,dVector,duration),rotationAxis);			
		}
		if(tween == TweenMethod.NORMAL_IN_OUT)
		{
			this.transform.localRotation = Quaternion.AngleAxis(Tween.easeInOutRegular(curTime,startRot,dVector,duration),rotationAxis);			
		}
		if(tween == TweenMethod.STRONG_OUT)
		{
			this.transform.localRotation = Quaternion.AngleAxis(Tween.easeOutStrong(curTime,startRot,dVector,duration),rotationAxis);			
		}
		if(tween == TweenMethod.STRONG_IN)
		{
			this.transform.localRotation = Quaternion.AngleAxis(Tween.easeInStrong(curTime,startRot,dVector,duration),rotationAxis);			
		}

		// Restores the two axes that are not animated to their Start-time values so only the
		// chosen axis changes.
		FixRotation();
		// Adds the total elapsed time every frame, so progress speeds up the same way as in
		// PositionTween.
		curTime += Time.realtimeSinceStartup-startTime; //increase clock
	}
	
	/// <summary>
	/// Matches only the exact unit axes; any other rotationAxis leaves the rotation as the curve
	/// set it.
	/// </summary>
	public void FixRotation () {//reset rotation
		if(rotationAxis == Vector3.forward)
		{			
			transform.localRotation = Quaternion.Euler(new Vector3(origRotation.x,origRotation.y,transform.localRotation.eulerAngles.z));
		}
		if(rotationAxis == Vector3.up)
		{			
			transform.localRotation = Quaternion.Euler(new Vector3(origRotation.x,transform.localRotation.eulerAngles.y,origRotation.z));
		}
		if(rotationAxis == Vector3.right)
		{			
			transform.localRotation = Quaternion.Euler(new Vector3(transform.localRotation.eulerAngles.x,origRotation.y,origRotation.z));
		}	
	}
}
