/*
 * Turns targetButton's local height into messages for activationTarget. BtnUpdate compares local Y
 * with activePOS and acts only when that state differs from _active. It sends OnBtnDown or
 * OnBtnUp, swapped by reverseOnOff, or with useOnActivate it sends OnActivate or OnActivate2 on
 * both edges. hasPlayed limits the press sound to one play per press, and OnEnable and OnDisable
 * clear the state and rerun the update once Start has set isStarted.
 */
using UnityEngine;

public class VerticalButtonScript : MonoBehaviour {
	
	public GameObject activationTarget;
	public Transform targetButton;
	public AudioClip activateSound;
	public bool _active;
	public bool reverseOnOff = false;
	
	public bool isStarted = false;
	
	public bool useOnActivate = false;
	
	public float activePOS;
	
	public Vector3 origPos;
	
	public bool useAlt = false;
	
	private bool hasPlayed = false;
	// Use this for initialization
	
	
	
	void Start () {
		
		// activateSound is added through Tools.AddSound only when the object has no audio yet.
		if(gameObject.audio == null){
			Tools.AddSound(gameObject,activateSound,false,false,1,250);
		}
			
		isStarted = true;
		origPos = targetButton.transform.position;
		
		ResetOnActivate resetOnActivate = (ResetOnActivate)targetButton.gameObject.AddComponent(typeof(ResetOnActivate));
		resetOnActivate.useDisable = true;
		
	}
	
	// Update is called once per frame
	
	void Update () {
		BtnUpdate();
	}
	
	
	void BtnUpdate () {
		
		if(activationTarget == null)
			return;
		
		// While the target is inactive it gets no messages, and a press in that time is not
		// recorded either.
		if(!activationTarget.active)
			return;
		
		if(useOnActivate){
			
			SendOnActivate();
			
			return;
		}
		
		
		
		// A lower local Y means pressed: with activePOS -0.5, a button at -0.6 counts as down and
		// one at -0.4 counts as up.
		if( targetButton.localPosition.y <= activePOS ){
			
			
			if(audio != null)
			if( !audio.isPlaying && !hasPlayed ){
				audio.Play();
			}
			
			if(_active){
				return;
			}else{
				
				
				activationTarget.active = true;
				
				if(!reverseOnOff){				
					activationTarget.SendMessage("OnBtnDown",SendMessageOptions.DontRequireReceiver);
				}else{
					activationTarget.SendMessage("OnBtnUp",SendMessageOptions.DontRequireReceiver);
				}
				
				_active = true;
				
				hasPlayed = true;
			}
			
			
		}else{
			
			hasPlayed = false;
			
			if(!_active) 
				return;
			else{
				
				activationTarget.active = true;
				
				if(!reverseOnOff){
					activationTarget.SendMessage("OnBtnUp",SendMessageOptions.DontRequireReceiver);
				}else{
					activationTarget.SendMessage("OnBtnDown",SendMessageOptions.DontRequireReceiver);
				}
				_active = false;
			}
			
		}
				
	}
	
	void OnDisable(){
		
		
		if(!isStarted)
			return;
		
		// With _active cleared, the update below sends the press again if the button is down, and
		// sends no release if it is up.
		hasPlayed = false;
		_active = false;
		
		
		
		BtnUpdate();
		
		if(activationTarget == null)
			return;
	}
	
	
	void OnEnable(){
		
		
		if(!isStarted)
			return;
		
		hasPlayed = false;
		_active = false;
		
		BtnUpdate();
		
	}
	
	void SendOnActivate () {
		
		if(!activationTarget.active)
			return;
			
		if(GameHandler.instance == null || activationTarget == null ||targetButton == null || audio == null)
			return;
			
		if(!useOnActivate)
			return;
			
		
		
		// The press and the release both send the same message here, so a receiver sees each one
		// as a toggle.
		if( targetButton.localPosition.y <= activePOS ){
			
			
			if(audio != null)
			if(!audio.isPlaying && !hasPlayed ){
				audio.Play();
			}
			
			if(_active){
				return;
			}else{
				
				
				if(!useAlt){
					activationTarget.SendMessage("OnActivate",SendMessageOptions.DontRequireReceiver);
				}else{
					activationTarget.SendMessage("OnActivate2",SendMessageOptions.DontRequireReceiver);
				}
				
				
					
				
				_active = true;
				
				hasPlayed = true;
			}
			
			
		}else{
			
			hasPlayed = false;
			
			if(!_active) 
				return;
			else{
				
				if(!useAlt){
					activationTarget.SendMessage("OnActivate",SendMessageOptions.DontRequireReceiver);
				}else{
					activationTarget.SendMessage("OnActivate2",SendMessageOptions.DontRequireReceiver);
				}
				
				_active = false;
				
				
			}
			
		}
	}
}
