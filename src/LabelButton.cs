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
		if (mouseClick) audio.PlayOneShot(mouseClick);
		menuContent.SendMessage("LabelPressed", this, SendMessageOptions.DontRequireReceiver);
	}


	void OnMouseOver() {
		if (locked) return;
		menuContent.SendMessage("ActivateLabel", this, SendMessageOptions.DontRequireReceiver);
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
		SetAlpha(0);
		count = 0;
		fadeIn = true;
	}

	public void Hide() {
		fadeIn = false;
		count = 0;
		SetAlpha(0);
	}

	void FadeInExec() {
		// Counting first makes the last step land on full alpha.
		count++;
		SetAlpha(Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
		if (count >= COUNT_TO) {
			count = 0;
			fadeIn = false;
		}
	}

	// In Japanese mode MenuContent.Awake replaces the ChangeText with a texture.
	void SetAlpha(float alpha) {
		if (changeText == null) return;
		changeText.color.a = alpha;
		for (int i=0; i<childTextsArr.Length; i++) {
			if (childTextsArr[i].copyAlpha) childTextsArr[i].UpdateColor();
		}
	}
}
