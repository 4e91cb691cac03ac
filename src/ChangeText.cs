/*
 * Keeps the string and colour that a TextMesh on the same object shows, and writes them into it
 * every frame, so other scripts change the shown text just by assigning the text field. Awake
 * picks a localized string for the chosen hint, then takes the mesh's material to set its colour
 * and render queue. It falls back to the mesh's own text when nothing was picked, and can wrap the
 * result into lines.
 */
using UnityEngine;

public class ChangeText : MonoBehaviour {
	TextMesh tm;
	[HideInInspector]
	public Material mat;
	public string text;
	public Color color;
	public int layer;
	public bool autoMultiLine = true;
	public int charsPerLine = 21;
	public enum Hints {
		no_hint,
		hint_pickupInkToDraw,
		hint_aToDFraw,
		hint_weight,
		hint_checkPoint,
		hint_Bridge,
		hint_shake,
		hint_evilGobo,
		hint_pause,
		hint_combination,
		hint_pushAndPull,
		hint_defeatMonster,
		hint_kill,
		loading
	};
	public Hints hint;
	public bool setColorEveryFrame = true;
	
	void Awake () {
		// no_hint has no case here, so it keeps the inspector text; every other hint indexes its
		// Consts table by the current language.
		switch (hint) {
			case Hints.hint_aToDFraw:	text = Consts.hint_aToDFraw[SettingsHandler.GET_LANGUAGE()];	break;
			case Hints.hint_Bridge:		text = Consts.hint_Bridge[SettingsHandler.GET_LANGUAGE()];     break;
			case Hints.hint_checkPoint:	text = Consts.hint_checkPoint[SettingsHandler.GET_LANGUAGE()]; break;
			case Hints.hint_combination:text = Consts.hint_combination[SettingsHandler.GET_LANGUAGE()]; break;
			case Hints.hint_evilGobo:	text = Consts.hint_evilGobo[SettingsHandler.GET_LANGUAGE()];   break;
			case Hints.hint_pause:		text = Consts.hint_pause[SettingsHandler.GET_LANGUAGE()];      break;
			case Hints.hint_pickupInkToDraw:	text = Consts.hint_pickupInkToDraw[SettingsHandler.GET_LANGUAGE()];    break;
			case Hints.hint_shake:		text = Consts.hint_shake[SettingsHandler.GET_LANGUAGE()];      break;
			case Hints.hint_weight:		text = Consts.hint_weight[SettingsHandler.GET_LANGUAGE()];     break;
			case Hints.hint_defeatMonster:text = Consts.hint_defeatMonster[SettingsHandler.GET_LANGUAGE()];     break;
			case Hints.hint_pushAndPull: text = Consts.hint_pushAndPull[SettingsHandler.GET_LANGUAGE()];     break;
			case Hints.hint_kill:		text = Consts.hint_kill[SettingsHandler.GET_LANGUAGE()];      break;
			case Hints.loading:         text = Consts.loading[SettingsHandler.GET_LANGUAGE()]; 		   break;
		}
		
		tm = (TextMesh) GetComponent(typeof(TextMesh));		
		mat = tm.renderer.material;
		mat.SetColor("_Color", color);
		mat.renderQueue = layer;
		// An empty text after the switch means neither a hint nor the inspector gave one, so the
		// text already on the TextMesh is kept.
		if (text == "") text = tm.text;
		if (autoMultiLine) text = Tools.MakeMultiline(text, charsPerLine);
	}

	void Update () {
		if (tm == null) {
			tm = (TextMesh)gameObject.GetComponent(typeof(TextMesh));
		}
		if (tm == null) return;
		tm.text = text;
		// Reapplying the colour each frame makes later changes to the color field show up, such as
		// an alpha copied from a parent; turn it off when something else drives the material
		// colour.
		if (setColorEveryFrame) renderer.material.color = color;
	}
}
