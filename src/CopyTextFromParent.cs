using UnityEngine;

public partial class CopyTextFromParent : MonoBehaviour {
	ChangeText sourceText;
	ChangeText targetText;
	public bool copyAlpha;
	// Use this for initialization
	void Awake () {
		// Needs a parent transform; on a root object transform.parent is null and this throws.
		sourceText = (ChangeText) transform.parent.gameObject.GetComponent(typeof(ChangeText)); 
		targetText = (ChangeText) GetComponent(typeof(ChangeText)); 
	}
	
	// Update is called once per frame
	void Update () {
		// The lookup is retried each frame until the parent has a ChangeText.
		if (sourceText == null) {
			sourceText = (ChangeText) transform.parent.gameObject.GetComponent(typeof(ChangeText));
		}
		if (sourceText == null) return;
		if (copyAlpha) UpdateColor();
		// Skips the write when the text already matches.
		if (targetText.text == sourceText.text) return;
		targetText.text = sourceText.text;
	}
	
	// Takes only the parent's alpha; the own colour keeps its rgb.
	public void UpdateColor () {
		targetText.color.a = sourceText.color.a;
	}
}
