// Stand-in for the Unity engine: Application (levels from the host's scene list; URLs and quit are logged and kept).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WiiPlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static bool isEditor;
		public static bool isPlaying = true;
		public static int targetFrameRate = -1;
		public static bool quitRequested;
		public static readonly List<string> openedURLs = new List<string>();
		public static readonly List<string> evaluated = new List<string>();

		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.LevelName(Engine.loadedLevel); } }
		public static int levelCount { get { return Engine.LevelCount; } }

		public static void LoadLevel(int index)
		{
			Engine.LoadLevel(index);
		}

		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			// Unity closes the player here, but this stub only logs the call and sets the flag.
			quitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
			// Unity opens the URL in a browser, but this stub only logs it and records it.
			openedURLs.Add(url);
		}

		public static void ExternalEval(string script)
		{
			Debug.Log("Application.ExternalEval " + script);
			evaluated.Add(script);
		}

		internal static void Reset()
		{
			platform = RuntimePlatform.WindowsPlayer;
			isEditor = false;
			isPlaying = true;
			targetFrameRate = -1;
			quitRequested = false;
			openedURLs.Clear();
			evaluated.Clear();
		}
	}
}
