using UnityEngine;

public class DrainPenTrigger : MonoBehaviour {
	public string[] excludeObjectsWithComponent;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnTriggerEnter (Collider victim) 
	{	
		// check if fullmarker OFF
		if (victim.attachedRigidbody.gameObject.GetComponent(typeof(Max)) && !SettingsHandler.fullMarker )
		{
			GameHandler.instance.penScript.RemoveAllInk ();
		}
	}

}
