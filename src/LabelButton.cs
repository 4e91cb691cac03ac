/*
 * Clickable menu label that reports hover and release to the MenuContent on the "GUI Camera"
 * object by SendMessage, passing itself. MenuContent can then enlarge or restore it through
 * Activate and DeActivate, using a ScaleTween on the same object. Its text fade works as in Label.
 * locked blocks clicks, hover and Activate, but not DeActivate.
 */
using UnityEngine;

public partial class LabelButton : MonoBehaviour {
	public Vector3 origScale;
	private MenuContent menuContent;
	//message to send out when clicked
	public string message;
	public Object messageParams;
	public GameObject messageTarget;
	public ChangeText changeText;
	private CopyTextFromParent[] childTextsArr;
	[HideInInspector]
	private bool fadeIn;
	private int count;
	private int COUNT_TO = 30;
	public bool locked;
	ScaleTween st;

	public AudioClip mouseOverSound,
					 mouseClick;
	private bool mouseOver;

	// Use this for initialization
	void Awake () {
		changeText = (ChangeText) GetComponent(typeof(ChangeText));		
		st = (ScaleTween) GetComponent(typeof(ScaleTween));
		// With no ScaleTween present, Activate and DeActivate do nothing.
		if (st != null) st.duration = 3;
		origScale = transform.localScale;
		menuContent = (MenuContent) GameObject.Find("GUI Camera").GetComponent(typeof(MenuContent));
		Component[] childTexts = gameObject.GetComponentsInChildren(typeof(CopyTextFromParent));
		childTextsArr = new CopyTextFromParent[childTexts.Length];
		for (int i=0; i<childTexts.Length; i++) {
			childTextsArr[i] = (CopyTextFromParent) childTexts[i];			
		}
	}
	
	void Update () {
		if (fadeIn) {
			FadeInExec();
		}
	}

	void OnMouseUp() {		
		if (locked || Time.timeScale==0) return;
		// Unity objects convert to false when missing, so a label with no click clip stays silent.
		if (mouseClick) audio.PlayOneShot(mouseClick);
		menuContent.SendMessage("LabelPressed", this, SendMessageOptions.DontRequireReceiver);
	}


	void OnMouseOver() {
		if (locked) return;
		menuContent.SendMessage("ActivateLabel", this, SendMessageOptions.DontRequireReceiver);
		// OnMouseOver fires every frame, so ActivateLabel is resent each frame, but mouseOver lets
		// the hover sound start only once per entry.
		if (mouseOverSound!=null && !audio.isPlaying && !mouseOver) {
			audio.clip = mouseOverSound;
			audio.Play();
		}
		mouseOver = true;
	}

	void OnMouseExit() {
		mouseOver = false;
	}

	public void Activate() {
		if (locked) return;
		if (st == null) return;
		// The scale jumps to 1.2 times origScale at once; a tween from origScale to that size
		// starts only after the previous one completed, so repeated hover calls don't restart it.
		transform.localScale = origScale*1.2f;
		if (st.complete) {
		st.startScale = origScale;		
		st.targetScale = transform.localScale;
		st.StartTween();
		}

	}
	
	public void DeActivate() {
		if (st == null) return;
		st.StopTween();
		transform.localScale = origScale;

	}
	
	public void FadeIn() {
		Tools.SetTextAlpha(changeText, 0);
		count = 0;
		fadeIn = true;
	}
	
	public void Hide() {
		fadeIn = false;
		Tools.SetTextAlpha(changeText, 0);
	}
	
	void FadeInExec() {
		fadeIn = Tools.FadeTextIn(changeText, ref count, COUNT_TO);
	}
}
