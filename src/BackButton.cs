using UnityEngine;

public class BackButton : MonoBehaviour {
	
	Vector3 origScale;
	GameObject menuContent;
	
	// Use this for initialization
	void Start () {
		origScale = transform.localScale;
		// Find returns null when no object has this exact name.
		menuContent = GameObject.Find("GUI Camera");		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown() {
		// DontRequireReceiver keeps a missing GoBack handler from logging an error.
		menuContent.SendMessage("GoBack", this, SendMessageOptions.DontRequireReceiver);		
	}
}
