/*
 * Plays a movie texture with its audio, sizes the frame to the screen aspect ratio, and ends when
 * the movie stops or the player skips. As an intro it leaves through the load screen. As an outro
 * it hides its renderer, hands over to OutroHandler.StartCredits and removes this component.
 */
using UnityEngine;

public class MovieTextureHandler : MonoBehaviour {
	
	public MovieTexture mt;
	
	public bool isOutro;
	
	public OutroHandler oh;
	
	public GameObject frame;
	
	// Use this for initialization
	void Start () {
		
		//------------------MOVIE-----------------------------//
		if(mt!=null)
		{
			//start movie
			mt.Play();
			
			if(mt.audioClip)
			{
				// Plays the movie's audio as a one-shot at a fixed world point.
				AudioSource.PlayClipAtPoint(mt.audioClip, new Vector3(1485f, 352f, 0f));
			}
		}
		
		SetFrameSize();
	}
	
	
	private void SetFrameSize()
	{
		float targetAspect = (float)Screen.width / (float)Screen.height;
		
		// Y scale is width divided by height, for example 1920 by 1080 gives about 1.78.
		frame.transform.localScale = new Vector3(1, targetAspect, 1);
	}
	
	
	// Update is called once per frame
	void Update () {
		
		
		if( (Input.GetButtonUp("Pause") || Input.GetMouseButton(0)) && !isOutro)
		{
			ExitIntro();
			return;
		}
		
		
		// A stopped movie counts as finished only after the first second of the level.
		if(!mt.isPlaying && Time.timeSinceLevelLoad > 1.0f && !isOutro) //go to main menu
		{
			ExitIntro();
		}
		else if(!mt.isPlaying && Time.timeSinceLevelLoad > 1.0f && isOutro)
		{
			renderer.enabled = false;
			oh.StartCredits();
			// Removing the component stops Update, so StartCredits is reached only once.
			Destroy(this);
		}
		
		
	}
	
	private void ExitIntro()
	{
		if (LoadHandler.instance.introLoadedFromExtras)
		{
			LoadHandler.instance.levelToLoad = 1;
		}
		else
		{
			LoadHandler.instance.levelToLoad = 2;
		}
		
		LoadHandler.GotoLoadScreen();
    }
	
	
}
