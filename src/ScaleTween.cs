using UnityEngine;

/// <summary>
/// Scales this transform's localScale from startScale to targetScale along an easing curve; the
/// scale twin of PositionTween and RotationTween.
/// </summary>
public class ScaleTween : MonoBehaviour {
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
		STRONG_OUT,
		LINEAR
	}
	public TweenMethod tween = TweenMethod.BACK_OUT; //set the curve

	public float duration; //length of tween

	public Vector3 startScale;//starting scale
	public Vector3 targetScale;//target scale
	public Vector3 dVector;//control variable (targetScale-startScale)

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

		if(tween == TweenMethod.BOUNCE_OUT)
		{
			transform.localScale = new Vector3(Tween.easeOutBounce(curTime,startScale.x,dVector.x,duration),Tween.easeOutBounce(curTime,startScale.y,dVector.y,duration),Tween.easeOutBounce(curTime,startScale.z,dVector.z,duration));
		}
		if(tween == TweenMethod.BACK_OUT)
		{
			transform.localScale = new Vector3(Tween.easeOutBack(curTime,startScale.x,dVector.x,duration),Tween.easeOutBack(curTime,startScale.y,dVector.y,duration),Tween.easeOutBack(curTime,startScale.z,dVector.z,duration));
		}
		if(tween == TweenMethod.BACK_IN)
		{
			transform.localScale = new Vector3(Tween.easeInBack(curTime,startScale.x,dVector.x,duration),Tween.easeInBack(curTime,startScale.y,dVector.y,duration),Tween.easeInBack(curTime,startScale.z,dVector.z,duration));
		}
		if(tween == TweenMethod.NORMAL_OUT)
		{
			transform.localScale = new Vector3(Tween.easeOutRegular(curTime,startScale.x,dVector.x,duration),Tween.easeOutRegular(curTime,startScale.y,dVector.y,duration),Tween.easeOutRegular(curTime,startScale.z,dVector.z,duration));
		}
		if(tween == TweenMethod.NORMAL_IN)
		{
			transform.localScale = new Vector3(Tween.easeInRegular(curTime,startScale.x,dVector.x,duration),Tween.easeInRegular(curTime,startScale.y,dVector.y,duration),Tween.easeInRegular(curTime,startScale.z,dVector.z,duration));
		}
		if(tween == TweenMethod.NORMAL_IN_OUT)
		{
			transform.localScale = new Vector3(Tween.easeInOutRegular(curTime,startScale.x,dVector.x,duration),Tween.easeInOutRegular(curTime,startScale.y,dVector.y,duration),Tween.easeInOutRegular(curTime,startScale.z,dVector.z,duration));
		}
		if(tween == TweenMethod.STRONG_OUT)
		{
			transform.localScale = new Vector3(Tween.easeOutStrong(curTime,startScale.x,dVector.x,duration),Tween.easeOutStrong(curTime,startScale.y,dVector.y,duration),Tween.easeOutStrong(curTime,startScale.z,dVector.z,duration));
		}
		if(tween == TweenMethod.STRONG_IN)
		{
			transform.localScale = new Vector3(Tween.easeInStrong(curTime,startScale.x,dVector.x,duration),Tween.easeInStrong(curTime,startScale.y,dVector.y,duration),Tween.easeInStrong(curTime,startScale.z,dVector.z,duration));
		}
		if(tween == TweenMethod.LINEAR)
		{
			float t = curTime / duration;
			transform.localScale = new Vector3(startScale.x + (dVector.x * t),startScale.y + (dVector.y * t),startScale.z + (dVector.z * t));
		}

		// As in PositionTween, adds the time since the tween started, not since the last frame, so
		// a duration of 3 (LabelButton's) is over in about a third of a second at 50 frames a second.
		curTime += Time.realtimeSinceStartup-startTime; //increase clock
	}
}
