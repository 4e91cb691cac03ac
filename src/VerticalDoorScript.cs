/*
 * Slides the door's local Y toward openPOS while activated and toward closePOS otherwise. Each
 * OnActivate flips activated and sets moving, so the door sound plays until the door nears its
 * target.
 */
using UnityEngine;

public class VerticalDoorScript : MonoBehaviour {

	
	public float openSpeed = 5;
	public float closeSpeed = 5;
	public float openPOS;
	public float closePOS;
	public bool activated;
	
	public AudioClip doorSound;
	
	private bool moving = false;
	
	// Use this for initialization
	void Start () {
		Tools.AddSound(gameObject,doorSound,true,false,0.6f,200);
	}
	
	// Update is called once per frame
	void Update () {
		if(activated){
			if(!audio.isPlaying && moving){
				
				audio.Play();
			}
			
			// Within one unit counts as arrived: with openPOS 10, the sound stops once the
			// absolute value of y reaches 9.
			if(Mathf.Abs(transform.localPosition.y) >= Mathf.Abs(openPOS)-1){
				audio.Stop();
				moving = false;
			}
			
			// Each frame covers the fraction deltaTime*openSpeed of the remaining gap, so the door
			// slows near the end.
			gameObject.transform.localPosition = Vector3.up*Mathf.Lerp(gameObject.transform.localPosition.y,openPOS,Time.deltaTime*openSpeed);
		}else{
			if(!audio.isPlaying && moving){
				
				audio.Play();
			}
			
			if(Mathf.Abs(transform.localPosition.y) <= Mathf.Abs(closePOS)+1){
				audio.Stop();
				moving = false;
			}
			
			gameObject.transform.localPosition = Vector3.up*Mathf.Lerp(gameObject.transform.localPosition.y,closePOS,Time.deltaTime*closeSpeed);
		}
	}
	
	void OnActivate () {
		activated = !activated;
		moving = true;
	}
	
	void OnActivateHorizontal(){
		
	}
}
