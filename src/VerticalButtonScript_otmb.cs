/*
 * Each frame this reads targetButton's local Y against activePOS and acts only when the button
 * crosses between pressed and released. It then sends activationTarget OnBtnDown or OnBtnUp,
 * swapped by reverseOnOff. With useOnActivate it instead sends OnActivate or OnActivate2 on both
 * crossings. _active holds the last state sent, and hasPlayed limits the press sound to one play
 * per press. The OnBtn path switches an inactive target on before messaging it, while the
 * useOnActivate path skips an inactive target. Enabling or disabling the component does nothing.
 */
using UnityEngine;

public class VerticalButtonScript_otmb : MonoBehaviour {
	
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
		
		if(useOnActivate){
			
			SendOnActivate();
			
			return;
		}
		
		
		if( targetButton.localPosition.y <= activePOS ){
			
			
			if(audio != null)
			if( !audio.isPlaying && !hasPlayed ){
				audio.Play();
			}
			
			if(_active){
				return;
			}else{
				
				
				// The target is switched on here, so the message reaches it even if it was
				// inactive.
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
		
	}
	
	
	void OnEnable(){
		
	}
	
	void SendOnActivate () {
		
		
		
		if(activationTarget == null)
			return;
			
		if(!useOnActivate)
			return;			
		
		// A crossing while the target is inactive is not recorded, so it is sent once the target
		// is active and the button's state still differs from _active.
		if(!activationTarget.active)
			return;
		// With activePOS -0.5, a local Y of -0.6 counts as pressed and -0.4 counts as released.
		if( targetButton.localPosition.y <= activePOS ){
			
			
			if(!audio.isPlaying && !hasPlayed ){
				audio.Play();
			}
			
			if(_active){
				return;
			}else{
				
				Debug.Log ("Send ACTIVE");
				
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
				
				Debug.Log("Send inACTIVE");
				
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
