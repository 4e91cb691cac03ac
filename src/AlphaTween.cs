using UnityEngine;

public class AlphaTween : MonoBehaviour {
	
	private float startTime;	
	private float curTime;	
	
	public float duration;  
	
	public float startAlpha;
	public float targetAlpha;    
	private float delta;
	public bool sendMessageOnComplete;
	public GameObject messageTarget;
	public string message;
	private bool complete = true;
	
	public bool playOnStart;
	//plying forth and back -> AlphaTween startAlpha and targetAlpha are switched when tween plays.
	//call repeteadely makes you tweening forth and back
	public bool yoyo;
	//delay the tween when play on start set to true
	public float startDelay;
	//clever destroys tween when done to avoid calls
	public bool oneShot;

	public void Start() {
		if (playOnStart) {
			if (startDelay == 0) {
				StartTween();
			} else {
				Tools.Invoke("StartTween", startDelay, gameObject);
			}
		}
	}
	
	public void StartTween() {
		complete = false;
		startTime = Time.realtimeSinceStartup;
		// delta is fixed here, so changing startAlpha or targetAlpha mid-tween only takes effect
		// on the next StartTween.
		delta = targetAlpha - startAlpha;
		curTime = 0;	
		// Snaps to startAlpha at once, so the first frame never shows the previous alpha.
		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, startAlpha);		
	}
	
	private void Update() {
		if (complete) return;
		if (curTime>duration && !complete) {
			complete = true;
			// Destroy takes effect at the end of the frame, so the yoyo swap and the completion
			// message below still run.
			if (oneShot) Destroy(this);
			// Swapping on completion makes the next StartTween play the reverse direction.
			if (yoyo) {
				float oldStartAlpha = startAlpha;
				startAlpha = targetAlpha;
				targetAlpha = oldStartAlpha;
			}
			if (messageTarget!=null && sendMessageOnComplete) messageTarget.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
			return;
		}
		
		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, Tween.easeOutRegular(curTime, startAlpha, delta, duration));

		curTime += Time.realtimeSinceStartup - startTime;
	}	
}
