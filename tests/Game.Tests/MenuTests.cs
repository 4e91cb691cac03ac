/*
 * Drives the main menu through clicks, hovers and direction input, and checks what it shows for
 * given save progress: menu states, button labels, lock flags, unlocks and the loaded scene. Most
 * tests open scene "0", pick slot 1 and write level results through OpenWithProgress. They then
 * act with Menu.Click, SendMessage or Enter, and advance the engine with Run or Engine.Step so
 * that transitions finish before the next assertion. Results are read back from MenuContent,
 * SettingsHandler's static flags, a fresh UnlockChecker and Application's loaded level.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Host
{
	/// <summary>
	/// Twelve directions that Enter turns into axis presses; the wrong-code test copies this array
	/// and changes only its last entry.
	/// </summary>
	static readonly string[] unlockAll = { "up", "up", "right", "up", "up", "down", "up", "up", "left", "down", "right", "up" };

	// The menu with a chosen slot in which the given levels were completed.
	static MenuContent OpenWithProgress(params int[] levels)
	{
		MenuContent mc = Menu.Open("0");
		// The slot is chosen before any SaveGame call, so the results are written for slot 1.
		SaveHandler.instance.activeSlot = 1;
		foreach (int level in levels)
			SaveHandler.instance.SaveGame(level, 70, 40, new int[] { 7 });
		return mc;
	}

	[Fact]
	public void PlayShowsTheWorldsLevelsLockedPastTheHighestHoverShowsItsDataAndPickingOneLoadsIt()
	{
		MenuContent mc = OpenWithProgress(1);
		Menu.Click(mc.labelsBtns[0], 1); // START GAME
		// With only level 1 saved, world 1 shows level 2 open and level 3 locked; the locked label
		// is the level number followed by Consts.locked[0] in place of the name.
		Assert.Equal(MenuContent.MenuStates.WORLD1, mc.menuState);
		Assert.Equal("1. " + Consts.levelNames[0, 0], mc.labelsBtns[0].changeText.text);
		Assert.False(mc.labelsBtns[1].locked);
		Assert.True(mc.labelsBtns[2].locked);
		Assert.Equal("3. " + Consts.locked[0], mc.labelsBtns[2].changeText.text);

		// Hovering fills levelInfo from that level's save; level 2 has no saved result, so its
		// time shows "-".
		mc.labelsBtns[0].SendMessage("OnMouseOver");
		Assert.Equal("40/45", mc.levelInfo.pickupText.changeText.text);
		Assert.Equal("1/4", mc.levelInfo.secretText.changeText.text);
		Assert.Equal("1:10", mc.levelInfo.timeText.changeText.text);
		Assert.True(mc.levelInfo.isSpeedRun);
		mc.labelsBtns[1].SendMessage("OnMouseOver");
		Assert.Equal("-", mc.levelInfo.timeText.changeText.text);

		((Component)Object.FindObjectOfType(typeof(BackButton))).SendMessage("OnMouseDown");
		// A second of frames lets the back transition finish before the state is read.
		Run(1);
		Assert.Equal(MenuContent.MenuStates.MAIN_MENU, mc.menuState);
		Assert.Equal(Consts.startGame[0], mc.labelsBtns[0].changeText.text);

		// The first click opens world 1 again, and the second picks level 1, which sets scene
		// index 2 to load.
		Menu.Click(mc.labelsBtns[0], 1);
		Menu.Click(mc.labelsBtns[0], 0);
		Assert.Equal(2, LoadHandler.instance.levelToLoad);
		// The loop is capped at 50 frames, so a load that never starts ends the loop instead of
		// stalling; it stops as soon as scene 1 is no longer loaded.
		for (int i = 0; i < 50 && Application.loadedLevel == 1; i++)
			Engine.Step();
		Assert.Equal(LoadScreen.SCENE, Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void TheFirstLevelOfANewSlotStartsWithTheIntro()
	{
		MenuContent mc = OpenWithProgress();
		// The flag is set and the intro still plays, so the first level of a slot with no saves
		// leads to the intro either way.
		LoadHandler.instance.introLoadedFromExtras = true; // the story was watched before
		Menu.Click(mc.labelsBtns[0], 1);
		Menu.Click(mc.labelsBtns[0], 0);
		for (int i = 0; i < 50 && Application.loadedLevel == 1; i++)
			Engine.Step();
		Assert.Equal("Intro", Application.loadedLevelName);
		Assert.False(Transition.instance.camera.enabled);
		InLevel.Press("Pause"); // skip: on to the first level
		// After the skip, 1.2 seconds are enough for the first level, scene index 2, to load.
		Run(1.2f);
		Assert.Equal(2, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void ExtrasShowTheTotalsAndTheModesOpenAtTheirThresholdsAndToggle()
	{
		MenuContent mc = Menu.Open("0");
		SaveHandler.instance.activeSlot = 1;
		// Only level 2 is saved, with time 100, 400 pickups and two secrets. The extras screen
		// shows 100 seconds as "0h01m", against totals of 765 pickups, 63 secrets and 14 speed
		// runs.
		SaveHandler.instance.SaveGame(2, 100, 400, new int[] { 1, 2 });
		Menu.Click(mc.labelsBtns[1], 1); // EXTRAS
		GameInfo info = (GameInfo)Object.FindObjectOfType(typeof(GameInfo));
		Assert.Equal("PROGRESS: 20% - Levels: 2/15", info.text.changeText.text);
		Assert.Equal("400/765", info.pickupText.changeText.text);
		Assert.Equal("2/63", info.secretText.changeText.text);
		Assert.Equal("1/14", info.speedText.changeText.text);
		Assert.Equal("0h01m", info.timeText.changeText.text);

		Assert.Equal(Consts.fullMarker[0] + " " + Consts.off[0], mc.labelsBtns[0].changeText.text);
		Assert.True(mc.labelsBtns[1].locked);
		// The second mode stays locked, since two secrets fall short of the 40 its label asks for.
		Assert.Equal("Locked: Get 40 secrets", mc.labelsBtns[1].changeText.text);
		// Each click on the first mode flips SettingsHandler.fullMarker, and its label switches
		// between Consts.on and Consts.off.
		Menu.Click(mc.labelsBtns[0], 0.1f);
		Assert.True(SettingsHandler.fullMarker);
		Assert.Equal(Consts.fullMarker[0] + " " + Consts.on[0], mc.labelsBtns[0].changeText.text);
		Menu.Click(mc.labelsBtns[0], 0.1f);
		Assert.False(SettingsHandler.fullMarker);
		Menu.Click(mc.labelsBtns[1], 0.1f);
		Assert.False(SettingsHandler.superMax);
		NoErrors();
	}

	[Fact]
	public void TheStoryInTheExtrasEndsInTheMainMenuAndTheCreditsLoad()
	{
		MenuContent mc = OpenWithProgress();
		Menu.Click(mc.labelsBtns[1], 1); // EXTRAS
		Assert.Equal(Consts.story[0], mc.labelsBtns[3].changeText.text);
		Menu.Click(mc.labelsBtns[3], 1.2f);
		Assert.Equal("Intro", Application.loadedLevelName);
		InLevel.Press("Pause"); // skip
		Run(2.5f);
		// The menu is reached again after the intro, so mc is looked up anew rather than reused.
		mc = (MenuContent)Object.FindObjectOfType(typeof(MenuContent));
		Assert.Equal(MenuContent.MenuStates.MAIN_MENU, mc.menuState);

		Menu.Click(mc.labelsBtns[1], 1);
		Menu.Click(mc.labelsBtns[4], 0.1f);
		Assert.Equal("credits", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void UnlockChecksOpenEachModeAndWorldAtItsThreshold()
	{
		// A bare SaveHandler outside any menu, so UnlockChecker is judged on save data alone.
		SaveHandler save = (SaveHandler)new GameObject("save", typeof(SaveHandler)).GetComponent(typeof(SaveHandler));
		save.activeSlot = 1;
		UnlockChecker unlocks = new UnlockChecker();
		// Levels 1 to 4 carry three secrets each, 12 in all, and level 1 has 149 pickups.
		for (int level = 1; level <= 4; level++)
			save.SaveGame(level, 1000, level == 1 ? 149 : 0, new int[] { 10 * level, 10 * level + 1, 10 * level + 2 });
		unlocks.Check(save);
		Assert.False(unlocks.playgroundUnlocked || unlocks.fullMarkerUnlocked || unlocks.supermaxUnlocked || unlocks.speedModeUnlocked || unlocks.pirateWorldUnlocked);
		// Level 1 goes from 149 to 150 pickups and level 5 is saved, which together open the
		// playground and the pirate world.
		save.SaveGame(1, 1000, 150, new int[0]);
		save.SaveGame(5, 1000, 0, new int[0]);
		unlocks.Check(save);
		Assert.True(unlocks.playgroundUnlocked && unlocks.pirateWorldUnlocked);
		Assert.False(unlocks.fullMarkerUnlocked || unlocks.robotWorldUnlocked || unlocks.musicUnlocked);

		save.SaveGame(2, 1000, 250, new int[0]);
		int[] secrets = new int[28];
		for (int i = 0; i < secrets.Length; i++)
			secrets[i] = 100 + i;
		save.SaveGame(5, 1, 0, secrets); // 12 + 28 = 40 secrets, a first speed run
		for (int level = 6; level <= 8; level++)
			save.SaveGame(level, 1, 0, new int[0]);
		unlocks.Check(save);
		Assert.True(unlocks.fullMarkerUnlocked && unlocks.supermaxUnlocked);
		Assert.False(unlocks.speedModeUnlocked || unlocks.robotWorldUnlocked);
		// Saving level 10 opens speed mode and the robot world, which the first speed run and 40
		// secrets did not do alone.
		save.SaveGame(10, 1, 0, new int[0]);
		unlocks.Check(save);
		Assert.True(unlocks.speedModeUnlocked && unlocks.robotWorldUnlocked);
		Assert.False(unlocks.musicUnlocked);
		save.SaveGame(15, 1000, 0, new int[0]);
		unlocks.Check(save);
		Assert.True(unlocks.musicUnlocked);

		UnlockChecker none = new UnlockChecker();
		// A null save handler does not throw and leaves every checked mode locked.
		none.Check(null);
		Assert.False(none.playgroundUnlocked || none.fullMarkerUnlocked || none.supermaxUnlocked || none.speedModeUnlocked);
	}

	[Fact]
	public void TheDirectionCodeInTheMainMenuUnlocksAllModesAndLevels()
	{
		MenuContent mc = OpenWithProgress();
		// Entered on the main menu, the code sets the flag and plays the menu's cheatSnd.
		Enter(unlockAll);
		Assert.True(SettingsHandler.IsCheatCodeEntered());
		Assert.Contains(AudioSource.played, s => s.clip == mc.cheatSnd);
		UnlockChecker unlocks = new UnlockChecker();
		unlocks.Check(SaveHandler.instance);
		Assert.True(unlocks.playgroundUnlocked && unlocks.fullMarkerUnlocked && unlocks.supermaxUnlocked && unlocks.speedModeUnlocked);
		Menu.Click(mc.labelsBtns[0], 1);
		// All five level buttons of world 1 are open although no level is saved.
		for (int i = 0; i < 5; i++)
			Assert.False(mc.labelsBtns[i].locked);
		((Component)Object.FindObjectOfType(typeof(ChangeWorldButton))).SendMessage("OnMouseDown");
		Run(1);
		Assert.Equal(MenuContent.MenuStates.WORLD2, mc.menuState);
		NoErrors();
	}

	[Fact]
	public void AWrongOrSlowCodeUnlocksNothingAndTheCodeIsReadOnlyOnTheMainMenu()
	{
		MenuContent mc = OpenWithProgress();
		string[] wrong = (string[])unlockAll.Clone();
		// Only the last direction differs, so a code that is right up to its end still unlocks
		// nothing.
		wrong[11] = "down";
		Enter(wrong);
		Assert.False(SettingsHandler.IsCheatCodeEntered());
		// Each 2.1-second wait lets a partly entered code lapse before the next attempt.
		Run(2.1f);
		Enter(unlockAll, 0, 6);
		Run(2.1f); // too slow: what was entered is forgotten
		Enter(unlockAll, 6, 12);
		Assert.False(SettingsHandler.IsCheatCodeEntered());

		// The full code is ignored in the world menu; back on the main menu, after the wait, it
		// works.
		Menu.Click(mc.labelsBtns[0], 1); // the worlds
		Enter(unlockAll);
		Assert.False(SettingsHandler.IsCheatCodeEntered());
		((Component)Object.FindObjectOfType(typeof(BackButton))).SendMessage("OnMouseDown");
		Run(2.1f);
		Enter(unlockAll);
		Assert.True(SettingsHandler.IsCheatCodeEntered());
		NoErrors();
	}

	[Fact]
	public void TheWorldWheelTurnsOnlyToOpenWorlds()
	{
		// Saving level 5 opens world 2 but not the robot world.
		MenuContent mc = OpenWithProgress(5);
		Menu.Click(mc.labelsBtns[0], 1);
		Object[] arrows = Object.FindObjectsOfType(typeof(ChangeWorldButton));
		// The arrows are taken in the order FindObjectsOfType returns them: the first as next, the
		// second as previous.
		ChangeWorldButton next = (ChangeWorldButton)arrows[0];
		ChangeWorldButton prev = (ChangeWorldButton)arrows[1];
		Assert.True(prev.showPrev);
		next.SendMessage("OnMouseDown");
		Run(1);
		Assert.Equal(1, mc.worldChooser.curActive);
		Assert.Equal(MenuContent.MenuStates.WORLD2, mc.menuState);
		Assert.Equal("6. " + Consts.levelNames[5, 0], mc.labelsBtns[0].changeText.text);
		next.SendMessage("OnMouseDown"); // the robot world is closed: round to the first
		Run(1);
		Assert.Equal(0, mc.worldChooser.curActive);
		Assert.Equal(MenuContent.MenuStates.WORLD1, mc.menuState);
		// From world 1, the previous arrow wraps past the closed robot world to world 2, index 1.
		prev.SendMessage("OnMouseDown");
		Run(1);
		Assert.Equal(1, mc.worldChooser.curActive);
		NoErrors();
	}

	[Fact]
	public void AHoveredButtonGrowsThroughItsScaleTween()
	{
		MenuContent mc = Menu.Open("0");
		LabelButton button = mc.labelsBtns[1];
		Vector3 size = button.transform.localScale;
		button.SendMessage("OnMouseOver");
		// Two frames into the hover, the scale has started to grow but has not reached its end;
		// after a second it settles at 1.2 times the start.
		Engine.Step();
		Engine.Step();
		float growing = button.transform.localScale.x;
		Run(1);
		Assert.InRange(growing, size.x + 0.001f, size.x * 1.3f);
		Assert.Equal(size.x * 1.2f, button.transform.localScale.x, 3);
		// Hovering another button puts the first one back to its original scale at once, without
		// any stepping.
		mc.labelsBtns[0].SendMessage("OnMouseOver");
		Assert.Equal(size, button.transform.localScale);
		NoErrors();
	}

	// Presses the directions from..to of the code on the axes, one every two frames.
	static void Enter(string[] code, int from, int to)
	{
		for (int i = from; i < to; i++)
		{
			// Up and down go on the vertical axis, left and right on the horizontal; up and right
			// give 1, down and left give -1.
			Input.SetAxis(code[i] == "up" || code[i] == "down" ? "Vertical" : "Horizontal", code[i] == "up" || code[i] == "right" ? 1 : -1);
			Engine.Step();
			// Both axes return to 0 for a frame, so each entry reads as a separate press even when
			// the same direction repeats, as "up", "up" does.
			Input.SetAxis("Vertical", 0);
			Input.SetAxis("Horizontal", 0);
			Engine.Step();
		}
	}

	static void Enter(string[] code)
	{
		// Enters the whole code, so twelve entries take 24 frames.
		Enter(code, 0, code.Length);
	}
}
