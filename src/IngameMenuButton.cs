/*
 * A pause-menu button that, on hover, asks its IngameMenu to activate it. Activation enlarges the
 * button through a ScaleTween, and its text fades in frame by frame after FadeIn. Init, called
 * from IngameMenu.Start, caches the ChangeText, the ScaleTween and the resting scale, and
 * Activate, DeActivate and FadeIn depend on those.
 */
using UnityEngine;

public partial class IngameMenuButton : MonoBehaviour{
	/// <summary>
	/// Step limit handed to Tools.FadeTextIn together with count.
	/// </summary>
	private int COUNT_TO = 30;
	public Vector3 origScale;
	public string message;
	public Object messageParams = null;
	public GameObject messageTarget = null;
	
	public ChangeText changeText;
	private CopyTextFromParent[] childTextsArr;
	
	private bool fadeIn;
	private int count = 0;
	
	public bool locked = false;
	ScaleTween st;
	
	public IngameMenu menu;
	
	public AudioClip mouseOverSound;
	public AudioClip mouseClick;
	private bool mouseOver;
	
	void Update(){
		if(fadeIn){
			FadeInExec();
		}
	}
	
	void OnMouseUp(){
		if(mouseClick) audio.PlayOneShot(mouseClick);
	}
	
	void OnMouseOver(){
		// Unlike QuitMenuButton.Hide, Hide here does not clear this flag; only OnMouseExit does.
		if(mouseOver) return;
		
		menu.ActivateButton(this);
		
		if(mouseOverSound != null && !audio.isPlaying && !mouseOver){
			audio.clip = mouseOverSound;
			audio.Play();
		}
		
		mouseOver = true;
	}
	
	void OnMouseExit(){
		mouseOver = false;
	}
	
	public void Activate(){
		if(st == null) return;
		
		// The scale jumps to 1.2 times the resting scale at once: (1,1,1) becomes (1.2,1.2,1.2).
		// The tween restarts only if the previous one has finished.
		transform.localScale = origScale*1.2f;
		if(st.complete){
			st.startScale = origScale;
			st.targetScale = transform.localScale;
			st.StartTween();
		}
	}
	
	public void DeActivate(){
		if(st == null) return;
		
		st.StopTween();
		transform.localScale = origScale;
	}
	
	// IngameMenu.Start calls this.
	public void Init(){
		changeText = (ChangeText)GetComponent(typeof(ChangeText));
		st = (ScaleTween)GetComponent(typeof(ScaleTween));
		if(st != null) st.duration = 3;
		// DeActivate always returns to this value, so Init must run while the button is at its
		// resting size.
		origScale = transform.localScale;
	}
	
	public void FadeIn(){
		Tools.SetTextAlpha(changeText, 0);
		count = 0;
		fadeIn = true;
	}
	
	public void Hide(){
		fadeIn = false;
		Tools.SetTextAlpha(changeText, 0);
	}
	
	void FadeInExec(){
		// Fading continues each frame until FadeTextIn returns false.
		fadeIn = Tools.FadeTextIn(changeText, ref count, COUNT_TO);
	}
}
