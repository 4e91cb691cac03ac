using UnityEngine;

/// <summary>
/// Scales this transform's localScale from startScale to targetScale along Tween's back-out curve;
/// the scale twin of PositionTween and RotationTween.
/// </summary>
public class ScaleTween : MonoBehaviour {
	private float startTime;
	private float curTime;
	
	public float duration; //length of tween
	
	public Vector3 startScale;//starting scale
	public Vector3 targetScale;//target scale
	Vector3 dVector;//control variable (targetScale-startScale)
	
	[HideInInspector]
	public bool complete = true;//true when no tween is running; callers start a new one only then
	
	public void StartTween() //start an animation step // can be called from eksternal sources
	{
		complete = false;
		startTime = Time.realtimeSinceStartup;
		dVector = targetScale-startScale;
		curTime = 0;
		transform.localScale = startScale;
	}
	
	public void StopTween() //stop where it is; the caller sets the scale it wants
	{
		complete = true;
	}
	
	void Update() //run tween
	{
		if(complete)//if we are complete, return from this function; we dont need to run more
		{
			return;
		}
		
		if(curTime>duration)//animation is completed!
		{
			complete = true;
			transform.localScale = targetScale;
			return;
		}
		
		transform.localScale = new Vector3(Tween.easeOutBack(curTime,startScale.x,dVector.x,duration),Tween.easeOutBack(curTime,startScale.y,dVector.y,duration),Tween.easeOutBack(curTime,startScale.z,dVector.z,duration));
		
		// As in PositionTween, adds the time since the tween started, not since the last frame, so
		// a duration of 3 (LabelButton's) is over in about a third of a second at 50 frames a second.
		curTime += Time.realtimeSinceStartup-startTime; //increase clock
	}
}
