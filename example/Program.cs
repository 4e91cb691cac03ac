using UnityEngine;

/// <summary>
/// Does the host's part: registers the scenes, loads the start-up scene and steps frames.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel(0);
		Engine.Run(5, 0.02f);
	}
}
