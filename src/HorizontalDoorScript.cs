/*
 * Slides the door along local X toward openPOS while activated and toward closePOS otherwise.
 * OnActivateHorizontal toggles the target and starts the door sound, which stops once the door is
 * within one unit of the target's magnitude.
 */
using UnityEngine;

public class HorizontalDoorScript: MonoBehaviour {
	public float openPOS;
    public float closePOS;
	public bool activated;
	public float openSpeed = 5f;
    public float closeSpeed = 5f;

    public AudioClip doorSound;
    bool moving;

    // Use this for initialization
    void Start()
    {
        Tools.AddSound(gameObject, doorSound, true, false, 0.6f, 200);            
	}

    void Update ()
    {
        if (activated)
        {
            if (!audio.isPlaying && moving)
                audio.Play();

            if (Mathf.Abs(transform.localPosition.x) >= Mathf.Abs(openPOS) - 1.0f)
            {
                audio.Stop();
                moving = false;
            }
			
			// Lerping by deltaTime*openSpeed closes a share of the gap each frame (about 0.08 at
			// 60 fps with speed 5), so the door eases in without landing exactly on the target;
			// the result also sets local y and z to zero.
			gameObject.transform.localPosition = 
				Vector3.right * Mathf.Lerp (gameObject.transform.localPosition.x, openPOS, 
				                     Time.deltaTime * openSpeed);
        }
        else {
            if (!audio.isPlaying && moving)
                audio.Play();
            if (Mathf.Abs(transform.localPosition.x) <= Mathf.Abs(closePOS) + 1.0f )
            {
                audio.Stop();
                moving = false;
            }
			gameObject.transform.localPosition = 
				Vector3.right * Mathf.Lerp (gameObject.transform.localPosition.x, closePOS, 
				                     Time.deltaTime * closeSpeed);
        }
	}


	void OnActivate() { }


	void OnActivateHorizontal() {
		activated = !activated;
        moving = true;
        
	}
}
