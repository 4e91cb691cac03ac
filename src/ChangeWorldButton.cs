/*
 * Acts as the previous or next arrow of the world chooser, and works only in the three world menu
 * states. Hovering lights the glow of the world it would bring in. Clicking asks the WorldChooser
 * to scroll, unless the game is paused or a scroll is already running.
 */
using UnityEngine;

public class ChangeWorldButton : MonoBehaviour {
	public bool showPrev;
	public WorldChooser wc;
	public MenuContent mc;
	public GameObject[] glowGoArr;	
	// Use this for initialization
	void Start () {
		for (int i=0;i<glowGoArr.Length; i++) glowGoArr[i].active = false;
	}
	
	// Update is called once per frame
	void Update () {
		// curActive changes during a scroll, so a glow left lit would mark the wrong world.
		if (wc.showNext || wc.showPrev)  {
			for (int i=0;i<glowGoArr.Length; i++) glowGoArr[i].active = false;
		}
	}
	
	void OnMouseOver() {	
		if (Time.timeScale == 0) return;	
		if (mc.menuState!=MenuContent.MenuStates.WORLD1 && mc.menuState!=MenuContent.MenuStates.WORLD2 && mc.menuState!=MenuContent.MenuStates.WORLD3) return;
		mc.DeActivateLabels();
		int idx = wc.curActive;		
		if (showPrev) {
			// Adding 2 and wrapping steps back one among three worlds: curActive 0 gives 2, 1
			// gives 0; this needs exactly three glow objects.
			idx+=2;
			if (idx>2) idx-=3;		
			glowGoArr[idx].active = true;
		} else {
			idx++;
			if (idx>2) idx-=3;
			glowGoArr[idx].active = true;
		}
	}
	
	void OnMouseExit() {
		if (Time.timeScale == 0) return;
		if (mc.menuState!=MenuContent.MenuStates.WORLD1 && mc.menuState!=MenuContent.MenuStates.WORLD2 && mc.menuState!=MenuContent.MenuStates.WORLD3) return;
		int idx = wc.curActive;		
		if (showPrev) {
			idx+=2;
			if (idx>2) idx-=3;		
			glowGoArr[idx].active = false;
		} else {
			idx++;
			if (idx>2) idx-=3;
			glowGoArr[idx].active = false;
		}
	}
	
	void OnMouseDown() {	
		Debug.Log("change world");
		// The sound plays before the pause and state checks, so even an ignored click is heard.
		audio.Play();
		if (Time.timeScale == 0) return;
		if (mc.menuState!=MenuContent.MenuStates.WORLD1 && mc.menuState!=MenuContent.MenuStates.WORLD2 && mc.menuState!=MenuContent.MenuStates.WORLD3) return;
		if (wc.showPrev || wc.showNext) return;
		if (!showPrev) {
			wc.ShowNext();			
		} else {
			wc.ShowPrev();
		}
	}
}
