using UnityEngine;

/// <summary>
/// Stays set for triggerResetTime seconds after triggerObject enters, so a listener can test
/// whether two of them overlap in time.
/// </summary>
public class TimedTrigger : MonoBehaviour {
	
	public bool hasBeenTriggered;
	
	
	public GameObject triggerObject;
	
	public float triggerResetTime;
	
	private float startTime;
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	void OnTriggerEnter(Collider other){
		
		if(other.gameObject == triggerObject){
			hasBeenTriggered = true;
			startTime = Time.realtimeSinceStartup;
			Tools.Invoke("WaitAndStart",triggerResetTime,gameObject);
			
		}
		
	}
	
	public void WaitAndStart(){
		// The call of an earlier entry is dropped, so the flag stays set the full time after the last.
		if(Time.realtimeSinceStartup >= startTime + triggerResetTime)
			hasBeenTriggered = false;
	}
}
