/*
 * Moves the rigidbody toward its parent's position, or toward openPos units above it while open;
 * OnActivate toggles open and restarts t. Each frame it lerps from the current position by t*0.2,
 * so the step grows with t, caps at 0.2 once t reaches 1, and the door eases in.
 */
using UnityEngine;

public class LerpDoorScript: MonoBehaviour {

	public float openPos;
	private Vector3 openPosition; 
	public float t;
	
	float lastTime;
	bool useLocalPOS;
	
	public int selPOS;
	
	private Vector3 nextPos;
	
	public int endPause = 0;
	int pausing = 0;
	
	bool paused = false;
	
	public bool open = false;
	public int i = 1;

	void OnEnable() {
		t = 0;
		openPosition = Vector3.up * openPos;
	}

	void FixedUpdate() {
		
	}

	void Update ()
	{

		if (t < 1)
		{
			t += Time.deltaTime;
		}

		if (open)
		{
			nextPos=Vector3.Lerp(transform.position,(transform.parent.position + openPosition),t*0.2f);
			
		}
		else
		{
			nextPos = Vector3.Lerp(transform.position,transform.parent.position,t*0.2f);
		}	
		
		
		Debug.Log("NEXT POS: "+transform.parent.position+openPosition);
		
		rigidbody.MovePosition(nextPos);
	}
	
	public void OnActivate() {
		open = !open;
		t = 0;
	}

}
