// Stand-in for the Unity engine: GUI, gizmos and WWW. Nothing is drawn and no request is sent; the calls
// are recorded for the host (GUI.calls, Gizmos.lines/icons/spheres, WWW.requested).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>A recorded GUI call: the method, where, with what text or image, at what depth.</summary>
		public sealed class Call
		{
			public string method;
			public Rect position;
			public string text;
			public Texture image;
			public int depth;
		}

		/// <summary>Every GUI call, in order; the host may clear it.</summary>
		public static readonly List<Call> calls = new List<Call>();
		public static GUISkin skin = new GUISkin();
		public static int depth;

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("DrawTexture", position, null, image);
		}

		public static void Label(Rect position, Texture image)
		{
			Record("Label", position, null, image);
		}

		public static string TextField(Rect position, string text, GUIStyle style)
		{
			Record("TextField", position, text, null);
			return text;
		}

		static void Record(string method, Rect position, string text, Texture image)
		{
			calls.Add(new Call { method = method, position = position, text = text, image = image, depth = depth });
		}

		internal static void Reset()
		{
			calls.Clear();
			skin = new GUISkin();
			depth = 0;
		}
	}

	public sealed class GUISkin : Object
	{
		public readonly GUISettings settings = new GUISettings();
	}

	public sealed class GUISettings
	{
		public float cursorFlashSpeed = -1;
		public Color cursorColor = Color.white;
		public Color selectionColor;
	}

	[Serializable]
	public sealed class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	[Serializable]
	public sealed class GUIStyleState
	{
		public Color textColor;
	}

	public static class Gizmos
	{
		public sealed class Line
		{
			public Vector3 from, to;
			public Color color;
		}

		public sealed class Icon
		{
			public Vector3 center;
			public string name;
		}

		public sealed class Sphere
		{
			public Vector3 center;
			public float radius;
			public bool wire;
			public Color color;
		}

		public static Color color = Color.white;
		public static readonly List<Line> lines = new List<Line>();
		public static readonly List<Icon> icons = new List<Icon>();
		public static readonly List<Sphere> spheres = new List<Sphere>();

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			lines.Add(new Line { from = from, to = to, color = color });
		}

		public static void DrawIcon(Vector3 center, string name)
		{
			icons.Add(new Icon { center = center, name = name });
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
			spheres.Add(new Sphere { center = center, radius = radius, color = color });
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
			spheres.Add(new Sphere { center = center, radius = radius, wire = true, color = color });
		}

		internal static void Reset()
		{
			lines.Clear();
			icons.Clear();
			spheres.Clear();
			color = Color.white;
		}
	}

	public sealed class WWW
	{
		/// <summary>Every address a WWW was made for, in order; no request is made.</summary>
		public static readonly List<string> requested = new List<string>();

		public WWW(string url)
		{
			requested.Add(url);
		}

		internal static void Reset()
		{
			requested.Clear();
		}
	}
}
