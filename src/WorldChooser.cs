using UnityEngine;

/// <summary>
/// The wheel of the three worlds in the main menu. curActive is the world in front (0, 1 or 2);
/// ShowNext and ShowPrev turn the wheel to the next or previous open world, and showNext or
/// showPrev is true while it turns.
/// </summary>
public class WorldChooser : MonoBehaviour {
	public int curActive;
	public bool showNext;
	public bool showPrev;

	public float turnTime = 0.5f; //real seconds a turn takes
	public float degreesPerWorld = 120; //the wheel turns this far about its z axis per world

	bool[] worldOpen = new bool[] { true, false, false }; //filled by Init
	float turnStart;
	float fromAngle;
	float toAngle;
	MenuContent menuContent;

	void Awake() {
		menuContent = (MenuContent)GameObject.Find("GUI Camera").GetComponent(typeof(MenuContent));
	}

	/// <summary>
	/// Reads which worlds are open and puts the wheel at curActive, or at the first world when
	/// curActive is not open.
	/// </summary>
	public void Init() {
		// The first world is always open. The others open as UnlockChecker says (pirate world
		// after level 5, robot world after level 10), or all of them with the unlock code or
		// without a save system, as MenuContent counts all levels completed then.
		UnlockChecker unlocks = new UnlockChecker();
		unlocks.Check(SaveHandler.instance);
		bool all = SaveHandler.instance == null || SettingsHandler.IsCheatCodeEntered();
		worldOpen[0] = true;
		worldOpen[1] = all || unlocks.pirateWorldUnlocked;
		worldOpen[2] = all || unlocks.robotWorldUnlocked;

		if (curActive < 0 || curActive > 2 || !worldOpen[curActive]) {
			curActive = 0;
		}
		showNext = false;
		showPrev = false;
		toAngle = curActive * degreesPerWorld;
		transform.localRotation = Quaternion.AngleAxis(toAngle, Vector3.forward);
	}

	public void ShowNext() {
		Turn(1);
	}

	public void ShowPrev() {
		Turn(-1);
	}

	/// <summary>
	/// Steps past closed worlds, wrapping round the three; with no other world open it stays.
	/// </summary>
	void Turn(int dir) {
		if (showNext || showPrev) {
			return;
		}
		int idx = curActive;
		int steps = 0;
		do {
			idx = (idx + dir + 3) % 3;
			steps++;
		} while (!worldOpen[idx]);
		if (idx == curActive) {
			return;
		}
		curActive = idx;
		showNext = dir > 0;
		showPrev = dir < 0;
		fromAngle = toAngle;
		toAngle = fromAngle + dir * steps * degreesPerWorld;
		turnStart = Time.realtimeSinceStartup;
	}

	void Update() {
		if (!showNext && !showPrev) {
			return;
		}
		float t = Time.realtimeSinceStartup - turnStart;
		if (t < turnTime) {
			transform.localRotation = Quaternion.AngleAxis(Tween.easeInOutRegular(t, fromAngle, toAngle - fromAngle, turnTime), Vector3.forward);
			return;
		}
		// Turned: the menu shows the levels of the world now in front.
		transform.localRotation = Quaternion.AngleAxis(toAngle, Vector3.forward);
		showNext = false;
		showPrev = false;
		menuContent.ShowWorldChooser();
	}
}
