using UnityEngine;

public partial class Label : MonoBehaviour {
	public ChangeText changeText;
	private CopyTextFromParent[] childTextsArr;
	private bool fadeIn;
	private int count;
	private int COUNT_TO = 30;	
	// Use this for initialization
	void Start () {
		changeText = (ChangeText) GetComponent(typeof(ChangeText));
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
	
	public void FadeIn () {
		SetAlpha(0);
		count = 0;
		fadeIn = true;
	}
	
	public void Hide () {
		fadeIn = false;
		count = 0;
		SetAlpha(0);
	}
	
	void FadeInExec () {
		// Counting first makes the last step land on full alpha.
		count++;
		SetAlpha(Tween.easeInOutRegular(count, 0, 1, COUNT_TO));
		if (count >= COUNT_TO) {
			count = 0;
			fadeIn = false;
		}
	}
	
	// Nothing to fade before Start has read the texts, or in Japanese mode, where a texture
	// replaces the ChangeText.
	void SetAlpha (float alpha) {
		if (changeText == null || childTextsArr == null) return;
		changeText.color.a = alpha;
		for (int i=0; i<childTextsArr.Length; i++) {
			if (childTextsArr[i].copyAlpha) childTextsArr[i].UpdateColor();
		}
	}
}
