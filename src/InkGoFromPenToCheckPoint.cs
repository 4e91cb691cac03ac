/*
 * Moves an ink particle object toward a fixed screen point near the top of the view, emitting
 * particles as it goes. Each frame it eases from its current position toward that point, stops
 * emitting once close, and destroys itself after a long wait. Nothing happens while the game
 * handler has no camera.
 */
using UnityEngine;

public class InkGoFromPenToCheckPoint : MonoBehaviour 
{	
	Transform penEnd;
	Vector3 startPos;
	float startTime;
	float curTime;
	Vector3 targetPos;
	Vector3 dVector;
	float circleSize;
	float rotDir;
	Vector3 checkPointPos;
	int duration = 5;
	// Use this for initialization
	void Start () 
	{	
		checkPointPos = GameHandler.instance.spawnPoint;
		startTime = Time.realtimeSinceStartup;
		dVector = targetPos - startPos;
		curTime = 0;
		
		circleSize = Random.RandomRange(10.0f, 100.0f);
		rotDir = Random.RandomRange(-1.0f, 1.0f);
	}

	// Update is called once per frame
	void Update () 
	
	{	
		
		// The target is computed from Camera.main, but this check is on the game handler's camera.
		if (GameHandler.instance.cam == null)
		{
			return;
		}
		
		Camera cam = Camera.main;

		// The target is 250 pixels left of the horizontal centre and 40 pixels below the top edge;
		// depth is minus the camera's z, so a camera behind z 0 maps the point onto that plane.
		Vector3 pos2d = new Vector3(Screen.width * 0.5f - 250f, Screen.height - 40 , -Camera.main.transform.position.z);

		Vector3 pos3d = cam.ScreenToWorldPoint( pos2d );
		
		Vector3 dist = transform.position - pos3d;
		// Start and delta are reset from the current position every frame, so each step eases from
		// wherever the object now is.
		startPos = transform.position;
		dVector = pos3d - transform.position;
		float d = dist.sqrMagnitude;
		
		if (curTime < duration)
		{
			particleEmitter.emit = true;
		transform.localPosition = new Vector3 (Tween.easeInRegular(curTime, startPos.x, dVector.x, duration), 
		                                       Tween.easeInRegular(curTime, startPos.y, dVector.y, duration), 
		                                       Tween.easeInRegular(curTime, startPos.z, dVector.z, duration)); 
		} 
		else if (curTime > duration + 250)
		{
			// Runs once curTime passes duration plus 250, that is 255.
			Destroy(gameObject);
		}

		 
		// Adds the whole time since Start rather than the frame's delta, so curTime grows by more
		// each frame.
		curTime += Time.realtimeSinceStartup - startTime;
		
		// 20 is compared with a squared distance, so emission stops within about 4.47 units of the
		// target.
		if( d < 20.0f)
		{
			particleEmitter.emit = false;
	 	}
	}
}
