/*
 * Reads targetButton's local Y against activePOS. Each time the state changes, it sends OnBtnDown
 * or OnBtnUp once to every active entry of activationTargets. active holds the last state sent,
 * and hasPlayed limits the press sound to one play per press.
 */
using UnityEngine;

public class VerticalButtonScript_Multi : MonoBehaviour {
	
	public GameObject[] activationTargets;
	public Transform targetButton;
	public AudioClip activateSound;
	public bool active;
	public bool reverseOnOff;
	
	public bool useOnActivate = false;
	
	public float activePOS;
	
	public bool useAlt = false;
	
	private bool hasPlayed = false;
	
	// Use this for initialization
	void Start () {
		
		if(gameObject.audio == null){
			Tools.AddSound(gameObject,activateSound,false,false,1,250);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// With an empty array the button does nothing, not even play the sound.
		if(activationTargets.Length < 1){
			return;
		}
		
		if( targetButton.localPosition.y <= activePOS){
			
			if(!audio.isPlaying && !hasPlayed ){
				audio.Play();
			}
			
			if(active){
				return;
			}else{
				
				for(int i = 0; i<activationTargets.Length;i++){
					
					Debug.Log("DOWN!");
					
					// An inactive target is skipped; the others still get the press, once.
					if(!activationTargets[i].active)
					continue;
					
					
					activationTargets[i].SendMessage("OnBtnDown",SendMessageOptions.DontRequireReceiver);
					
					
				}
				// active is set even if every target was skipped, so the press is not sent again
				// when a target becomes active later.
				active = true;
				
				hasPlayed = true;
			}
			
			
		}else{
			
			hasPlayed = false;
			
			if(!active) 
				return;
			else{
				
				Debug.Log("UP!");
				
				for(int i = 0 ; i < activationTargets.Length ; i++){
					
					if(!activationTargets[i].active)
					continue;
					
					activationTargets[i].SendMessage("OnBtnUp",SendMessageOptions.DontRequireReceiver);
				}
				active = false;
			}
			
		}
				
	}
	
}
