/*
 * Runs an intro scene. Start freezes three "Take 001" animations at speed 0: this object's camera
 * fly, plus the hand and letter objects. DelayedStart releases them after startDelay seconds.
 * Awake pushes the same startDelay into every child AlphaTweenOffAfterSecs, so the fades line up
 * with the animation start. Update plays one-shot effects inside time windows of the camera
 * animation, fades this object's audio after 35 seconds, and leaves the intro on a button press or
 * once that fade reaches zero.
 */
using UnityEngine;

public class AnimationTimer : MonoBehaviour 
{
	public AudioClip flyThroughWoosh;
	public AudioClip letterDrop;
	public AudioClip maxIdea;
	public AudioClip maxSurprised;
	public AudioClip monsterAlive;
	public AudioClip maxDrawing1;
	public AudioClip maxDrawing2;
	
	
	
	public float startDelay = 5.0f;
	
	public GameObject animation01;
	public GameObject animation02;
	
	private AnimationState cameraFly;
	private AnimationState hand;
	private AnimationState letter;
	
	private Component[] alphaTweens;
	
	private AudioSource efxSound;
	
	
	// Use this for initialization
	void Awake () 
	{
		// Done in Awake so every tween has its delay before its own Start schedules the fades.
		alphaTweens = GetComponentsInChildren(typeof(AlphaTweenOffAfterSecs));
		
		for(int i=0; i<alphaTweens.Length; i++)
		{
			((AlphaTweenOffAfterSecs)alphaTweens[i]).delay = startDelay;
		}
	}
	
	
	// Use this for initialization
	void Start () 
	{			
		// A separate source for effects, so the clips don't replace the clip on this object's own
		// audio, which is faded later.
		efxSound = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		efxSound.playOnAwake = false;
		
		hand = animation01.animation["Take 001"];
		letter = animation02.animation["Take 001"];
		cameraFly = animation["Take 001"];
		
		cameraFly.speed = 0.0f;
		letter.speed = 0.0f;
		hand.speed = 0.0f;
		
		Tools.Invoke("DelayedStart", startDelay, gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetButtonUp("Push/Pull"))
		{
			ExitIntro();
		}
		
		
		
		// Each window is tested every frame; the isPlaying guard stops a clip from restarting
		// while it still sounds.
		if(cameraFly.time > 9.5f && cameraFly.time < 9.8f)
		{
			if(!efxSound.isPlaying)
			{
				efxSound.clip = letterDrop;
				efxSound.Play();
			}
		}
		
		
		
		if(cameraFly.time > 14.7f && cameraFly.time < 15.0f)
		{
			if(!efxSound.isPlaying)
			{
				efxSound.clip = maxIdea;
				efxSound.Play();
			}
		}
		
		if(cameraFly.time > 17.0f && cameraFly.time < 17.5f)
		{
			if(!efxSound.isPlaying)
			{
				efxSound.clip = maxDrawing1;
				efxSound.Play();
			}
		}
		
		if(cameraFly.time > 19.8f && cameraFly.time < 21.0f)
		{
			if(!efxSound.isPlaying)
			{
				efxSound.clip = monsterAlive;
				efxSound.Play();
			}
		}
		
		if(cameraFly.time > 27.0f && cameraFly.time < 27.5f)
		{
			if(!efxSound.isPlaying)
			{
				efxSound.clip = maxDrawing2;
				efxSound.Play();
			}
		}
		
		
		// Lowers the volume by 0.01 per frame, so a fade from 1 takes about 100 frames.
		if(Time.timeSinceLevelLoad > 35.0f && audio.volume>0f)
		{ 
			audio.volume -= 0.01f;
		}
		
		
		if(audio.volume <= 0f && LoadHandler.instance != null)
		{
			ExitIntro();
		}
		
		
	}
	
	private void ExitIntro()
	{
		// Level 1 when the intro was opened from the extras, otherwise level 2; the load screen
		// then loads that level.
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
	
	public void DelayedStart()
	{
		cameraFly.speed = 1.0f;
		letter.speed = 1.0f;
		hand.speed = 1.0f;
	}
}
