// Stand-in for the Unity engine: Input, whose state the host sets before each step.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The host fills the held names and axes, and EndFrame copies the held set, so Down and Up
	/// compare this frame with the last.
	/// </summary>
	public enum KeyCode { Backspace = 8, Escape = 27, K = 107, P = 112 }

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly HashSet<string> heldBefore = new HashSet<string>();

		public static Vector3 mousePosition;

		/// <summary>Host: sets an axis ("Horizontal", "Vertical", ...) until changed.</summary>
		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}

		/// <summary>Host: holds or releases a button ("Jump", "Pause", ...) until changed.</summary>
		public static void SetButton(string name, bool down)
		{
			Set("button:" + name, down);
		}

		public static void SetKey(KeyCode key, bool down)
		{
			Set("key:" + key, down);
		}

		public static void SetMouseButton(int button, bool down)
		{
			Set("mouse:" + button, down);
		}

		static void Set(string name, bool down)
		{
			if (down)
				held.Add(name);
			else
				held.Remove(name);
		}

		/// <summary>
		/// An unset axis gives 0 here, while Unity throws for an axis not defined in its Input
		/// Manager.
		/// </summary>
		public static float GetAxis(string name)
		{
			float value;
			return axes.TryGetValue(name, out value) ? value : 0;
		}

		public static bool GetButton(string name) { return held.Contains("button:" + name); }
		public static bool GetButtonDown(string name) { return Down("button:" + name); }
		public static bool GetButtonUp(string name) { return Up("button:" + name); }
		public static bool GetKey(KeyCode key) { return held.Contains("key:" + key); }
		public static bool GetKeyUp(KeyCode key) { return Up("key:" + key); }
		public static bool GetMouseButton(int button) { return held.Contains("mouse:" + button); }
		public static bool GetMouseButtonUp(int button) { return Up("mouse:" + button); }

		static bool Down(string name)
		{
			return held.Contains(name) && !heldBefore.Contains(name);
		}

		static bool Up(string name)
		{
			return !held.Contains(name) && heldBefore.Contains(name);
		}

		internal static void EndFrame()
		{
			heldBefore.Clear();
			heldBefore.UnionWith(held);
		}

		internal static void Reset()
		{
			axes.Clear();
			held.Clear();
			heldBefore.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
