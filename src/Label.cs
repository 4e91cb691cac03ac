/*
 * Text label that can be blanked or faded in. FadeIn zeroes the ChangeText alpha, and Update then
 * steps Tools.FadeTextIn each frame until it returns false. Hide stops any fade and leaves the
 * text transparent.
 */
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
