/*
 * Lights its renderer only while hovered, and on release hands its own object name to the parent's
 * LanguageSelector as the chosen language.
 */
using UnityEngine;

public class FlagGlow : MonoBehaviour {
	
	public AudioClip mouseOver;
	public AudioClip mouseClick;
	LanguageSelector ls;
	// Use this for initialization
	void Start () {
		renderer.enabled = false;
		ls = (LanguageSelector) transform.parent.GetComponent(typeof(LanguageSelector));
	}
	
	void OnMouseOver() {
		renderer.enabled = true;
	}
	
	void OnMouseExit() {
		renderer.enabled = false;
	}
	
	void OnMouseUp() {
		ls.LangChoosen(name);
	}
	
	public void Activate(bool goBack) {
	}
	
	public void DeActivate() {
	}
}
