using UnityEngine;

/// <summary>
/// Moves a transform from its current position toward targetPos along an easing curve, then can
/// chain a tween, send a message, yoyo, loop or reset.
/// </summary>
public class PositionTween : MonoBehaviour {
	public string label;
	private float startTime;
	public Transform target;//transform to tween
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
		STRONG_OUT,	
		LINEAR			
	}
	public TweenMethod tween = TweenMethod.BACK_OUT; //set the curve
	
	public float duration; //length of tween	
	
	public Vector3 startPos;//starting position (if not set, we will use current)
	public Vector3 targetPos;//target position
	public Vector3 dVector;//control variable (targetPos-startPos)	
	public bool targetPosInRelationToStartPos = false; //use the targetPos variable in relation to the startPos to work out the actual targetPos
									
	bool complete = true;
	
	public bool sendMessageOnComplete;//if set to true, start a function in messageTarget when the tween is finished
	public GameObject messageTarget; //the object to send the message to (if sendMessageOnComplete = true)
	public string message; //the string of the message to send (if sendMessageOnComplete = true)
	Vector3 usedTargetPos; //the target position used in dVector (targetPos + startPos)
	
	public bool playOnStart = true;//set whether to start tween on object startup. otherwise use StartTween from external sources
	public bool yoyo; // reverse the tween automatically after it is completed
	public bool loop; //continously animate
	public float startPercentInAnimation; //set this to someting between 0(the start) and 1(the end), to make the animation start and some percent in
	public Vector3 randomize; //randomize targetpos
	public bool resetPosOnComplete; //reset is target (transform) to its original position when target is reached
	public bool useStartPosAsEnd; //use this and targetpos in relationship to startPos
	public bool playNow; //play from beginning	
	public PositionTween linkedTween;//a tween to start when its done
	
	[HideInInspector]
	public bool isPlaying;//a flag, set to true when this tween is animating. Use internally or externally to see if tween is done
	
	void Start () {
		if(useStartPosAsEnd)
		{
			// Swaps the ends: the object jumps to position + targetPos and later tweens back to
			// where it was placed.
			Vector3 tmpPos = transform.position;
			transform.position += targetPos;
			startPos = transform.position;
			targetPos = tmpPos;
		}
		if(playOnStart)
		{
			StartTween();	
		}
	}
	
	public void StartTween() //start an animation step // can be called from eksternal sources
	{		
		complete = false;
		isPlaying = true;
		if(target == null)
		{
			target = gameObject.transform;
		}		
		startTime = Time.realtimeSinceStartup;
		// startPos is always overwritten with the current position, so an inspector value for
		// startPos has no effect here.
		startPos = target.transform.position;
		Vector3 rndVec = new Vector3(Random.RandomRange(-0.5f*randomize.x,0.5f*randomize.x),Random.RandomRange(-0.5f*randomize.y,0.5f*randomize.y),Random.RandomRange(-0.5f*randomize.z,0.5f*randomize.z)); 
		// The random offset accumulates into targetPos, so every restart drifts further; with
		// randomize at zero nothing changes.
		targetPos += rndVec;//randomize
		if(targetPosInRelationToStartPos)
		{
			usedTargetPos = targetPos+startPos;
		}else{
			usedTargetPos = targetPos;
		}
		// Example: start (0,0,0) with relative target (10,5,0) gives dVector (10,5,0), the full
		// distance the curve spans.
		dVector = usedTargetPos-startPos;			
		
		curTime = 0;
		
		if(startPercentInAnimation>0) //the value must be between 0-1. 0 start at start position, 1 start at end position
		{
			curTime = startPercentInAnimation*duration;	
			// Cleared so only the first run begins part-way through; for instance 0.5 with
			// duration 2 starts at curTime 1.
			startPercentInAnimation = 0;
		}			
	}
 
	void Update() //run tween 
	{	
		if(playNow)
		{
			StartTween();
			playNow = false;	
		}
	
		if(complete)//if we are complete, return from this function; we dont need to run more
		{
			return;	
		}
		
		if(curTime>duration)//animation is completed!
		{			
			if(!complete)//is this the first time we pass duration?
			{
				complete = true;
				isPlaying = false;
				//check for automated stuff we need to do
				//start the next tween, if any
				if(linkedTween!=null)
				{
					linkedTween.StartTween();	
				}
				
				//send message to target, if any
				if(messageTarget!=null)
				{					
					// Sent whenever messageTarget is set, whatever sendMessageOnComplete says; a
					// missing receiver is ignored.
					messageTarget.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);	
				}
				
				//tween yoyo?
				if(yoyo)//if we want to start from the first position again, reverse the targetPos
				{	
					startPos = target.position; //moved back to start
					// Negating only makes sense when targetPos is relative to startPos; with an
					// absolute target it points at the mirrored position.
					targetPos = -targetPos;
				}
				if(loop)
				{
					if(!yoyo)
					{
						target.position = startPos;	
					}
					StartTween();	
				}
				
				if(resetPosOnComplete)
				{
					// This runs after a loop restart, so with loop and reset both on, the object
					// snaps back while the new run is starting.
					target.position = startPos;				
				}
			}
			return;
		}
		
		if(tween == TweenMethod.BOUNCE_OUT)
		{
			target.position = new Vector3(Tween.easeOutBounce(curTime,startPos.x,dVector.x,duration),Tween.easeOutBounce(curTime,startPos.y,dVector.y,duration),Tween.easeOutBounce(curTime,startPos.z,dVector.z,duration));
		}	
		if(tween == TweenMethod.BACK_OUT)
		{
			target.position = new Vector3(Tween.easeOutBack(curTime,startPos.x,dVector.x,duration),Tween.easeOutBack(curTime,startPos.y,dVector.y,duration),Tween.easeOutBack(curTime,startPos.z,dVector.z,duration));
		}
		if(tween == TweenMethod.BACK_IN)
		{
			target.position = new Vector3(Tween.easeInBack(curTime,startPos.x,dVector.x,duration),Tween.easeInBack(curTime,startPos.y,dVector.y,duration),Tween.easeInBack(curTime,startPos.z,dVector.z,duration));			
		}
		if(tween == TweenMethod.NORMAL_OUT)
		{
			target.position = new Vector3(Tween.easeOutRegular(curTime,startPos.x,dVector.x,duration),Tween.easeOutRegular(curTime,startPos.y,dVector.y,duration),Tween.easeOutRegular(curTime,startPos.z,dVector.z,duration));			
		}
		if(tween == TweenMethod.NORMAL_IN)
		{
			target.position = new Vector3(Tween.easeInRegular(curTime,startPos.x,dVector.x,duration),Tween.easeInRegular(curTime,startPos.y,dVector.y,duration),Tween.easeInRegular(curTime,startPos.z,dVector.z,duration));			
		}
		if(tween == TweenMethod.NORMAL_IN_OUT)
		{
			target.position = new Vector3(Tween.easeInOutRegular(curTime,startPos.x,dVector.x,duration),Tween.easeInOutRegular(curTime,startPos.y,dVector.y,duration),Tween.easeInOutRegular(curTime,startPos.z,dVector.z,duration));			
		}
		if(tween == TweenMethod.STRONG_OUT)
		{
			target.position = new Vector3(Tween.easeOutStrong(curTime,startPos.x,dVector.x,duration),Tween.easeOutStrong(curTime,startPos.y,dVector.y,duration),Tween.easeOutStrong(curTime,startPos.z,dVector.z,duration));			
		}
		if(tween == TweenMethod.STRONG_IN)
		{
			target.position = new Vector3(Tween.easeInStrong(curTime,startPos.x,dVector.x,duration),Tween.easeInStrong(curTime,startPos.y,dVector.y,duration),Tween.easeInStrong(curTime,startPos.z,dVector.z,duration));			
		}	
		if(tween == TweenMethod.LINEAR)
		{
			float t = curTime / duration;
			target.position = new Vector3(startPos.x + (dVector.x * t),startPos.y + (dVector.y * t),startPos.z + (dVector.z * t));			
		}	
		
		// Adds the time elapsed since the tween started, not since the last frame, so curTime
		// grows faster each frame and the real duration is much shorter than the value suggests.
		curTime += Time.realtimeSinceStartup-startTime; //increase clock	
	}
}
