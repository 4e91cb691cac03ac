using System;
using UnityEngine;

/// <summary>
/// The scenes of the build list, built in code from the game's classes with the objects and
/// references the scripts look up. Build index 0 is start-up, 1 the main menu, 2 the first level;
/// the load screen is the scene named LoadScreen.SCENE. There is no art: renderers get blank
/// materials.
/// </summary>
public static partial class Scenes
{
	public static void Register()
	{
		Engine.AddScene("StartUp", StartUp);
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("Level1", Level);
		// The outro follows the last level, as the game's build list has it; the intro is at
		// levelCount-2, where MenuContent.StartLevel plays it before the first level.
		Engine.AddScene("OutroPc_TGC", Outro);
		Engine.AddScene(LoadScreen.SCENE, LoadScreenScene);
		Engine.AddScene("Intro", Intro);
		Engine.AddScene("credits", Credits);
	}

	/// <summary>A new object with the given components, under parent when one is given.</summary>
	public static GameObject Make(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null)
			go.transform.parent = parent;
		return go;
	}
}
