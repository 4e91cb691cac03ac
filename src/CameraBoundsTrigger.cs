/*
 * Swaps the camera limits when Max enters this trigger. newCameraBounds is given relative to the
 * trigger, and UpdateBounds moves it into world space. The result goes both to the LevelAttributes
 * on levelBounds and to the scene's CameraScroller. In the editor the same rectangle is drawn as a
 * half-transparent outline.
 */
using UnityEngine;

public class CameraBoundsTrigger : MonoBehaviour {

	public GameObject levelBounds;
	public Rect newCameraBounds;
	
	private Rect internalCameraBounds;
	private LevelAttributes boundsScript;

	private CameraScroller cameraScroller;

	// Use this for initialization
	void Start () 
	{

		// The scroller is read once here, so GameHandler.instance has to exist before this Start
		// runs.
		cameraScroller = GameHandler.instance.camScroller;
		
		boundsScript = (LevelAttributes)levelBounds.GetComponent(typeof(LevelAttributes));
	
	}

	public void UpdateBounds ()
	{
		internalCameraBounds = newCameraBounds;
		// Example: x = -10 and y = 0 with the trigger at (50, 5) gives a rectangle starting at
		// (40, 5).
		internalCameraBounds.x += transform.position.x;
		internalCameraBounds.y += transform.position.y;
	}
	
	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject == GameHandler.instance.max)
		{
			UpdateBounds ();
			boundsScript.cameraBounds = internalCameraBounds;
			boundsScript.UpdateBounds(transform);
			cameraScroller.levelBounds = internalCameraBounds;
		}
	}
	
	void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "Camera Shift Icon.tif");
		// This recomputes the rectangle so the outline follows the trigger while it is moved in
		// the editor.
		UpdateBounds ();
		Color lineColor = new Color(1.0f,1.0f,1.0f, 0.5f);
		Gizmos.color = lineColor;
		
		Vector3 ul, bl, ur, br;
		
		// The corners sit at z = 0, so the outline matches the camera bounds only when the level
		// lies on that plane.
		ul = new Vector3(internalCameraBounds.xMin, internalCameraBounds.yMax, 0.0f);
		bl = new Vector3(internalCameraBounds.xMin, internalCameraBounds.yMin, 0.0f);
		ur = new Vector3(internalCameraBounds.xMax, internalCameraBounds.yMax, 0.0f);
		br = new Vector3(internalCameraBounds.xMax, internalCameraBounds.yMin, 0.0f);
		
		Gizmos.DrawLine(ul, bl);
		Gizmos.DrawLine(bl, br);
		Gizmos.DrawLine(br, ur);
		Gizmos.DrawLine(ur, ul);

	}
	
}
