// Stand-in for the Unity engine: pictures. Nothing is drawn; renderers, materials, cameras, the screen,
// lines, text and particles only keep the state the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public sealed class MovieTexture : Texture
	{
		readonly float duration;
		readonly AudioClip sound;
		bool playing;
		float startedAt;

		/// <summary>For the host: a movie of the given length in seconds, with its sound track or null.</summary>
		public MovieTexture(string name, float duration, AudioClip audioClip)
		{
			this.name = name;
			this.duration = duration;
			sound = audioClip;
		}

		public AudioClip audioClip { get { return sound; } }
		public bool isPlaying { get { return playing && Time.time - startedAt < duration; } }

		public void Play()
		{
			if (!isPlaying)
			{
				playing = true;
				startedAt = Time.time;
			}
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		public int renderQueue = 2000;

		/// <summary>For the host: a new material; contents (the shader source in Unity) is ignored.</summary>
		public Material(string contents) { }

		public Material(Material source)
		{
			name = source.name;
			renderQueue = source.renderQueue;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public Color color
		{
			get
			{
				Color c;
				return colors.TryGetValue("_Color", out c) ? c : Color.white;
			}
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureOffset
		{
			get
			{
				Vector2 v;
				return offsets.TryGetValue("_MainTex", out v) ? v : Vector2.zero;
			}
			set { SetTextureOffset("_MainTex", value); }
		}

		public Vector2 mainTextureScale
		{
			get
			{
				Vector2 v;
				return scales.TryGetValue("_MainTex", out v) ? v : new Vector2(1, 1);
			}
			set { SetTextureScale("_MainTex", value); }
		}

		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
		public void SetTextureOffset(string propertyName, Vector2 value) { offsets[propertyName] = value; }
		public void SetTextureScale(string propertyName, Vector2 value) { scales[propertyName] = value; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return textures.TryGetValue(propertyName, out t) ? t : null;
		}
	}

	public class Renderer : Component
	{
		// No art: a renderer starts with a blank material of its own.
		Material[] slots = new Material[] { new Material("") };
		List<Material> instances = new List<Material>();
		public bool enabled = true;

		public Material sharedMaterial
		{
			get { return slots.Length > 0 ? slots[0] : null; }
			set
			{
				if (slots.Length == 0)
					slots = new Material[1];
				slots[0] = value;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])slots.Clone(); }
			set { slots = (Material[])value.Clone(); }
		}

		/// <summary>The first material, copied for this renderer on first use as Unity does.</summary>
		public Material material
		{
			get { return slots.Length > 0 ? Instance(0) : null; }
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < slots.Length; i++)
					Instance(i);
				return (Material[])slots.Clone();
			}
			set { sharedMaterials = value; }
		}

		Material Instance(int i)
		{
			Material m = slots[i];
			if (!ReferenceEquals(m, null) && !instances.Exists(x => ReferenceEquals(x, m)))
			{
				slots[i] = new Material(m);
				slots[i].name = m.name + " (Instance)";
				instances.Add(slots[i]);
			}
			return slots[i];
		}

		internal override void AfterCopy()
		{
			slots = (Material[])slots.Clone();
			instances = new List<Material>();
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];
		public bool useWorldSpace = true;
		float startWidth = 1, endWidth = 1;

		public void SetVertexCount(int count)
		{
			Array.Resize(ref positions, count);
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= positions.Length)
				throw new ArgumentOutOfRangeException("index");
			positions[index] = position;
		}

		/// <summary>For the host: the line's vertices.</summary>
		public int positionCount { get { return positions.Length; } }

		public Vector3 GetPosition(int index)
		{
			return positions[index];
		}

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		internal override void AfterCopy()
		{
			base.AfterCopy();
			positions = (Vector3[])positions.Clone();
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Mesh : Object
	{
		public Bounds bounds;
	}

	public class MeshFilter : Component
	{
		Mesh meshValue;

		/// <summary>The mesh; an empty one is made when none is set, as Unity does.</summary>
		public Mesh mesh
		{
			get
			{
				if (meshValue == null)
					meshValue = new Mesh();
				return meshValue;
			}
			set { meshValue = value; }
		}
	}

	/// <summary>A legacy particle; the stand-in keeps none of its state.</summary>
	public struct Particle
	{
	}

	/// <summary>Legacy particles: Emit counts the particles, which stay until ClearParticles or a
	/// shorter particles array is set.</summary>
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission = 50;
		public float maxEmission = 50;
		public Vector3 localVelocity;
		public Vector3 worldVelocity;
		public int particleCount { get; private set; }

		public void Emit(int count)
		{
			if (count > 0)
				particleCount += count;
		}

		public void ClearParticles()
		{
			particleCount = 0;
		}

		public Particle[] particles
		{
			get { return new Particle[particleCount]; }
			set { particleCount = value.Length; }
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;
		public int refreshRate;
	}

	public static class Screen
	{
		static Resolution[] modes;

		/// <summary>The window size in pixels; the host may set it (default 1024x768).</summary>
		public static int width { get; set; }
		public static int height { get; set; }
		public static bool showCursor { get; set; }
		public static bool fullScreen { get; set; }

		/// <summary>The desktop's mode; the host may set it.</summary>
		public static Resolution currentResolution { get; set; }

		/// <summary>The full-screen modes the monitor offers; the host may set them.</summary>
		public static Resolution[] resolutions
		{
			get { return (Resolution[])modes.Clone(); }
			set { modes = (Resolution[])value.Clone(); }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}

		static Resolution Mode(int width, int height)
		{
			return new Resolution { width = width, height = height, refreshRate = 60 };
		}

		static Screen()
		{
			Reset();
		}

		internal static void Reset()
		{
			width = 1024;
			height = 768;
			showCursor = true;
			fullScreen = false;
			currentResolution = Mode(1024, 768);
			modes = new Resolution[] { Mode(640, 480), Mode(800, 600), Mode(1024, 768), Mode(1280, 720), Mode(1280, 1024), Mode(1920, 1080) };
		}
	}

	/// <summary>A camera projects through its transform, looking along its forward, over the whole screen.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
					if (go.active && go.tag == "MainCamera")
						foreach (Component c in go.GetComponents(typeof(Camera)))
							if (((Camera)c).enabled)
								return (Camera)c;
				return null;
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		/// <summary>Half the height of the view at the given depth in world units.</summary>
		float HalfHeight(float depth)
		{
			return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360);
		}

		float Aspect { get { return pixelHeight == 0 ? 1 : (float)pixelWidth / pixelHeight; } }

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			Vector3 local = new Vector3((position.x * 2 - 1) * h * Aspect, (position.y * 2 - 1) * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(local.z);
			if (h == 0)
				return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(local.x / (2 * h * Aspect) + 0.5f, local.y / (2 * h) + 0.5f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
		}
	}
}
