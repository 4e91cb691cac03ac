/*
 * A quit-menu button that asks its QuitMenu to activate it on hover, enlarging through a
 * ScaleTween, and fades its text in after FadeIn. It caches its components in Awake rather than
 * waiting for an Init call. Its Hide also clears the hover flag, so the button responds again when
 * the menu reopens.
 */
using UnityEngine;

public partial class QuitMenuButton : MonoBehaviour{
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
	
	public QuitMenu menu;
	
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
		// Hover runs once per entry until OnMouseExit or Hide clears the flag.
		if(mouseOver) return;
		
		
		Debug.Log("OnMouseOver= "+name);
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
		
		// The scale jumps to 1.2 times the resting scale, and the tween restarts only if the
		// previous one has finished.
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
	
	/// <summary>
	/// Awake runs before QuitMenu.Start calls Hide, so changeText is already set by then.
	/// </summary>
	void Awake(){
		changeText = (ChangeText)GetComponent(typeof(ChangeText));
		st = (ScaleTween)GetComponent(typeof(ScaleTween));
		if(st != null) st.duration = 3;
		origScale = transform.localScale;
	}
	
	public void FadeIn(){
		Tools.SetTextAlpha(changeText, 0);
		count = 0;
		fadeIn = true;
	}
	
	public void Hide(){
		fadeIn = false;
		// Clearing the flag lets the first hover after reopening activate the button even if no
		// OnMouseExit arrived before the button was hidden.
		mouseOver = false;
		Tools.SetTextAlpha(changeText, 0);
	}
	
	void FadeInExec(){
		// Fading continues each frame until FadeTextIn returns false.
		fadeIn = Tools.FadeTextIn(changeText, ref count, COUNT_TO);
	}
}
