using UnityEngine;

public static partial class Scenes
{
	public static void StartUp() { }
	public static void MainMenu() { }
	public static void LoadScreenScene() { }
}
