// Stand-in for the Unity engine: Debug writes logs to the console and keeps them; lines are recorded, not drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static readonly List<string> logs = new List<string>();
		public static readonly List<string> errors = new List<string>();
		public static readonly List<Vector3[]> lines = new List<Vector3[]>();
		public static bool toConsole = true;

		public static void Log(object message)
		{
			Write(logs, "" + message);
		}

		public static void Log(object message, Object context)
		{
			// Unity uses the context to pick out the object, but this stub drops it.
			Log(message);
		}

		public static void LogError(object message)
		{
			Write(errors, "" + message);
		}

		public static void LogError(object message, Object context)
		{
			LogError(message);
		}

		static void Write(List<string> list, string message)
		{
			list.Add(message);
			if (toConsole)
				Console.WriteLine(message);
		}

		public static void DrawLine(Vector3 start, Vector3 end)
		{
			lines.Add(new Vector3[] { start, end });
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
			DrawLine(start, end);
		}

		public static void DrawRay(Vector3 start, Vector3 dir)
		{
			DrawLine(start, start + dir);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
			DrawLine(start, start + dir);
		}

		public static void Break()
		{
			// Unity pauses the editor here, but this stub only logs.
			Log("Debug.Break");
		}

		internal static void Reset()
		{
			logs.Clear();
			errors.Clear();
			lines.Clear();
		}
	}
}
