/*
 * A collision with Max schedules WaitAndExecute on this object through Tools.Invoke after delay.
 * That call makes the rigidbody dynamic with a random spin about z and chains Init to the
 * TurnNonKinematic on each object in informArr. With autoDestruct, it then schedules this object's
 * destruction.
 */
using UnityEngine;

public class TurnNonKinematic : MonoBehaviour {
	
    public float delay = 0.5f;
	public bool autoDestruct = true;
	public float destructDelay = 0.8f;
	public bool oneTimer = true;

	bool triggered;
	public GameObject[] informArr;
	public bool sendMessageToParent;
	
	public void OnCollisionEnter(Collision col) {
        if (col.gameObject == GameHandler.instance.max && !triggered)
        {
            Init();
        }
	}
	
	private void Init() {
		// Without oneTimer, every collision with Max schedules another run.
		if (oneTimer) 
            triggered = true;
		
		Tools.Invoke("WaitAndExecute", delay, gameObject);
		
		if (sendMessageToParent)
			transform.parent.gameObject.SendMessage("ChildTurningNonKinematic", SendMessageOptions.DontRequireReceiver);
	}
	
	private void OnDisable() {
		StopAllCoroutines();
	}
	
	public void WaitAndExecute() {
		rigidbody.isKinematic=false;
		rigidbody.angularVelocity += Vector3.forward * Random.Range(-2f, 2f);
		rigidbody.WakeUp();
		
		// Chained scripts start their own delay without needing a collision; null entries and
		// objects without the script are skipped.
		for (int i=0; i<informArr.Length; i++) {
			
			if (informArr[i]!=null) {
				
				TurnNonKinematic script = (TurnNonKinematic)informArr[i].GetComponent(typeof(TurnNonKinematic));

				if (script!=null)
					script.Init();
			}
		}
		
		if (autoDestruct)
			Tools.Invoke("WaitAndDestroy", destructDelay, gameObject);
	}
	
	public void WaitAndDestroy() {
		Destroy(gameObject);
	}
}
