/*
 * Drives the save system through the menu and directly through SaveHandler, checking what each
 * slot stores and shows. The first case picks a slot in the profiles screen, saves as a finished
 * level would, reloads the menu and deletes the slot through its yes/no prompt. The second builds
 * the menu scenes by hand to look at the slots title in the Japanese setting. The last two call
 * SaveHandler on a bare object and set activeSlot before each SaveGame, since saves go only to the
 * active slot.
 */
using UnityEngine;
using Xunit;

public class SaveSlotTests : Host
{
	[Fact]
	public void PickedSlotShowsItsProgressKeepsItAcrossARestartAndIsEmptiedAfterAsking()
	{
		MenuContent mc = Menu.Open("0");
		Profiles profiles = (Profiles)mc.profiles.GetComponent(typeof(Profiles));
		Menu.Click(mc.labelsBtns[2], 2); // PROFILES
		// The profiles screen's lists count from 0 while SaveHandler's slots count from 1, so
		// slotTexts[1], saveSlotIcons[1] and saveSlotDeleteBtns[1] all stand for slot 2.
		Assert.Equal(Consts.empty[0], profiles.slotTexts[1].changeText.text);
		Menu.Click(profiles.saveSlotIcons[1], 3);
		Assert.Equal(2, SaveHandler.instance.activeSlot);
		Assert.Equal(MenuContent.MenuStates.MAIN_MENU, mc.menuState); // by itself, a second later
		Assert.True(mc.guiCam.enabled);

		SaveHandler.instance.SaveGame(1, 100, 30, new int[] { 1, 2 }); // as the level's end saves
		PlayerPrefs.path = PlayerPrefs.path; // a restart reads the saved file again
		mc = Menu.Reload();
		profiles = (Profiles)mc.profiles.GetComponent(typeof(Profiles));
		Menu.Click(mc.labelsBtns[2], 3); // the active slot lights up and the slots unlock a second later
		// The slot now shows the level saved above, and its 100 seconds of best time read as
		// 0h01m.
		Assert.Equal("4% Progress - 0h01m", profiles.slotTexts[1].changeText.text);
		Assert.Equal(Consts.empty[0], profiles.slotTexts[0].changeText.text);

		Menu.Click(profiles.saveSlotDeleteBtns[1], 2.2f);
		Assert.True(profiles.isDeletePromtShowing);
		Menu.Click(mc.labelsBtns[1], 2.5f); // no: back to the slots
		Assert.False(profiles.isDeletePromtShowing);
		Assert.False(SaveHandler.instance.IsSlotEmpty(2));
		Menu.Click(profiles.saveSlotDeleteBtns[1], 2.2f);
		Assert.True(profiles.isDeletePromtShowing);
		Assert.Equal(Consts.yes[0], mc.labelsBtns[0].changeText.text);
		Menu.Click(mc.labelsBtns[0], 2.5f);
		Assert.True(SaveHandler.instance.IsSlotEmpty(2));
		Assert.Equal(Consts.empty[0], profiles.slotTexts[1].changeText.text);
		Assert.False(profiles.isDeletePromtShowing);
		NoErrors();
	}

	[Fact]
	public void WithTheJapaneseSettingTheSlotsTitleHoldsOnlyItsPictureButton()
	{
		Engine.AddScene("StartUp", Scenes.StartUp);
		Engine.AddScene("MainMenu", delegate
		{
			Scenes.MainMenu();
			// An Outline child is put under ProfilesTitle so the check below can see that, with
			// the Japanese setting, the picture button is left as the title's only child.
			Scenes.Make("Outline", GameObject.Find("ProfilesTitle").transform);
		});
		Engine.AddScene(LoadScreen.SCENE, Scenes.LoadScreenScene);
		PlayerPrefs.SetString("language", "0");
		Application.LoadLevel(0);
		Engine.Step();
		SettingsHandler.instance.isJAP = true;
		((StartDemo)Object.FindObjectOfType(typeof(StartDemo))).PlayDemoWindowed();
		Run(1.2f);
		Transform title = ((Profiles)Object.FindObjectOfType(typeof(Profiles))).title.transform;
		Assert.Equal(1, title.GetChildCount());
		Assert.Equal("JapButton(Clone)", title.GetChild(0).name);
		NoErrors();
	}

	[Fact]
	public void SavingKeepsTheBestOfEachRunInTheActiveSlotOnly()
	{
		SaveHandler save = (SaveHandler)new GameObject("save", typeof(SaveHandler)).GetComponent(typeof(SaveHandler));
		save.SaveGame(1, 50, 10, new int[] { 1 });
		Assert.True(save.IsSlotEmpty(1)); // no slot chosen: nothing is saved

		save.activeSlot = 1;
		// These are three runs of level 1. The best time keeps the lowest (80) and pickups keep
		// the highest (20). Secrets keep the union of the runs, so {1,2} with {2,3} gives {1,2,3}.
		save.SaveGame(1, 90, 10, new int[] { 1, 2 });
		save.SaveGame(1, 120, 20, new int[] { 2, 3 });
		save.SaveGame(1, 80, 15, new int[0]);
		LevelData data = save.GetLevelData(1);
		Assert.Equal(80, data.bestTime);
		Assert.Equal(20, data.pickups);
		Assert.Equal(new int[] { 1, 2, 3 }, data.secretsArr);
		Assert.False(data.speedRun); // strictly under the target time
		// A time of 80 seconds does not earn the speed run and 79 does, so level 1's target lies
		// between them.
		save.SaveGame(1, 79, 0, new int[0]);
		Assert.True(save.GetLevelData(1).speedRun);
		save.SaveGame(1, 200, 0, new int[0]);
		Assert.True(save.GetLevelData(1).speedRun); // once won, kept

		Assert.Null(save.GetLevelData(2));
		Assert.True(save.IsSlotEmpty(2));
		// Slot 1 holds only level 1. Slot 2 is empty, so once it is active its highest level is 0
		// and its info entry, index 1, reads "0,0".
		Assert.Equal(1, save.GetHighstCompletedLevel());
		save.activeSlot = 2;
		Assert.Equal(0, save.GetHighstCompletedLevel());
		Assert.Equal("0,0", save.GetSlotInfo()[1]);
	}

	[Fact]
	public void SlotsAreReadBackFromTheFileAfterARestartAndDeletingOneLeavesTheOthers()
	{
		SaveHandler save = (SaveHandler)new GameObject("save", typeof(SaveHandler)).GetComponent(typeof(SaveHandler));
		save.activeSlot = 1;
		// Slot 1 gets level 15 only, and slot 3 gets levels 2 and 3. The totals below are read for
		// slot 3, the active one.
		save.SaveGame(15, 600, 0, new int[0]);
		save.activeSlot = 3;
		save.SaveGame(2, 100, 50, new int[] { 4, 9 });
		save.SaveGame(3, 61, 57, new int[0]);
		// As in the first case, the values below are checked after the file has been read again.
		PlayerPrefs.path = PlayerPrefs.path;

		LevelData data = save.GetLevelData(2);
		Assert.Equal(50, data.pickups);
		Assert.Equal(100, data.bestTime);
		Assert.True(data.speedRun);
		Assert.Equal(new int[] { 4, 9 }, data.secretsArr);
		Assert.Equal(3, save.GetHighstCompletedLevel());
		// The totals add up slot 3's levels: pickups 50 + 57 = 107, and the secrets 4 and 9 make
		// two. The best times 100 + 61 = 161 seconds read as 0h02m.
		Assert.Equal(107, save.GetTotalPickups());
		Assert.Equal(2, save.GetTotalSecrets());
		Assert.Equal(2, save.GetTotalSpeedRuns());
		Assert.Equal("0h02m", save.GetTotalTime());
		// There is one entry per slot. The second number follows the summed best times, 600 for
		// slot 1 and 161 for slot 3, and the empty slot 2 reads "0,0".
		Assert.Equal(new string[] { "2,600", "0,0", "10,161" }, save.GetSlotInfo());

		// Deleting slot 3 and reading the file again leaves slot 1's level 15 in place.
		save.DeleteSlot(3);
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.True(save.IsSlotEmpty(3));
		Assert.Equal(0, save.GetTotalPickups());
		save.activeSlot = 1;
		Assert.Equal(15, save.GetHighstCompletedLevel());
	}
}
