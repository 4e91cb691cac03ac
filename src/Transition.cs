/*
 * Runs a transition panel, the first child, that zooms by scaling its local position each frame
 * and that survives scene loads. TransIn starts the panel at inPos and multiplies the position by
 * 0.8 until z falls below outPos.z, then hides it. TransOut starts at outPos and multiplies by 1.3
 * until z passes inPos.z, leaving the panel shown. At either end, the stored method name is sent
 * to the callback object when one is set. Every start also activates dummyLoader and enables the
 * camera on its parent.
 */
using UnityEngine;

public class Transition : MonoBehaviour {
	float duration;
	public Transform t;
	public static Transition instance;
	bool isIn;
	Vector3 inPos;
	Vector3 outPos;
	bool complete;
	float startTime;
	
	public GameObject dummyLoader;
	
	string callBackMethod;
	GameObject callBackGo;
	
	public void Awake(){
		instance = this;
		GameObject.DontDestroyOnLoad(gameObject);
		t = transform.GetChild(0);
		// The panel rests at its placed position; the out position is a tenth of the way there.
		inPos = t.localPosition;
		outPos = inPos * 0.1f;
		complete = true;
	}
	
	public void TransIn(string callMethod, GameObject target){
		dummyLoader.active = true;
		instance.dummyLoader.transform.parent.camera.enabled = true;
		t.gameObject.SetActiveRecursively(true);
		callBackMethod = callMethod;
		callBackGo = target;
		startTime = Time.realtimeSinceStartup;
		complete = false;
		isIn = true;
		t.transform.localPosition = inPos;
		t.gameObject.SetActiveRecursively(true);
	}
	
	
	public void TransIn(){
		dummyLoader.active = true;
		instance.dummyLoader.transform.parent.camera.enabled = true;
		
		t.gameObject.SetActiveRecursively(true);
		// Clears the callback so an earlier target isn't messaged when this transition ends.
		callBackGo = null;
		startTime = Time.realtimeSinceStartup;
		complete = false;
		isIn = true;
		t.transform.localPosition = inPos;
		t.gameObject.SetActiveRecursively(true);
	}
	
	public void TransOut(){
		
		
		dummyLoader.active = true;
		instance.dummyLoader.transform.parent.camera.enabled = true;
		
		t.gameObject.SetActiveRecursively(true);
		callBackGo = null;
		startTime = Time.realtimeSinceStartup;
		complete = false;
		isIn = false;
		t.gameObject.SetActiveRecursively(true);
		t.transform.localPosition = outPos;
	}
	
	
	/// <summary>
	/// The named method is sent to target once the panel has grown past inPos.z.
	/// </summary>
	public void TransOut(string callMethod, GameObject target){
		dummyLoader.active = true;
		instance.dummyLoader.transform.parent.camera.enabled = true;
		t.gameObject.SetActiveRecursively(true);
		callBackMethod = callMethod;
		callBackGo = target;
		startTime = Time.realtimeSinceStartup;
		complete = false;
		isIn = false;
		t.gameObject.SetActiveRecursively(true);
		t.transform.localPosition = outPos;
	}
	
	void Update(){
		if(complete){
			return;
		}
		
		if(isIn){
			// Motion is counted per frame, not per second: with inPos.z 10 and outPos.z 1, z drops
			// below 1 after 11 frames (10 × 0.8^11 ≈ 0.86).
			t.transform.localPosition = t.transform.localPosition * 0.8f;
			
			if(t.transform.localPosition.z < outPos.z){
				complete = true;
				if(callBackGo != null){
					callBackGo.SendMessage(callBackMethod);
				}
				t.gameObject.SetActiveRecursively(false);
			}
		}
		else{
			// Growing from z 1 by 1.3 per frame passes 10 after 9 frames (1.3^9 ≈ 10.6).
			t.transform.localPosition = t.transform.localPosition * 1.3f;
			
			if(t.transform.localPosition.z > inPos.z){
				complete = true;
				if(callBackGo != null){
					callBackGo.SendMessage(callBackMethod);
				}
			}
		}
	}
	


}
