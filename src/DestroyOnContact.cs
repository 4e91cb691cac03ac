using UnityEngine;

public class DestroyOnContact : MonoBehaviour {

	public GameObject target;
	public string destroySpecific;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) 
	{
		// Matches by exact object name; an empty name never matches a named object.
		if (destroySpecific == other.gameObject.name) {
			Destroy(other.gameObject);		
		}
		else if (target != null) {
			
		}
	}

}
