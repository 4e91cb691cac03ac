// Stand-in for the Unity engine: the host's side of it. The host (example/ and the tests) registers
// the scenes it builds, then steps frames; each step sends the scripts their messages as Unity would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Scene
		{
			public string name;
			public Action build;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Scene> scenes = new List<Scene>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static int pendingLoad = -1;
		internal static bool inFrame;
		internal static int loadedLevel = -1;

		/// <summary>Exceptions thrown by script code; like Unity, the frame goes on after logging them.</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		/// <summary>Adds a scene to the build list; its index is its position in the list.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes.Add(new Scene { name = name, build = build });
		}

		/// <summary>Empties the engine: objects, scenes, time, input, settings of the stand-in.</summary>
		public static void Reset()
		{
			objects.Clear();
			scenes.Clear();
			destroys.Clear();
			exceptions.Clear();
			pendingLoad = -1;
			loadedLevel = -1;
			inFrame = false;
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Physics.Reset();
			Debug.Reset();
			AudioSource.Reset();
			GUI.Reset();
			Gizmos.Reset();
			WWW.Reset();
			Screen.Reset();
		}

		/// <summary>Turns a built object and its children into an asset (a prefab): out of the scene, kept for Instantiate.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.isAsset = true;
			objects.Remove(go);
			foreach (Transform child in go.transform)
				MakePrefab(child.gameObject);
			return go;
		}

		/// <summary>Runs frames of the given real length for the given real time.</summary>
		public static void Run(float seconds, float step)
		{
			for (float t = 0; t < seconds - step * 0.5f; t += step)
				Step(step);
		}

		public static void Step()
		{
			Step(0.02f);
		}

		/// <summary>One frame: start-up messages, fixed steps, Update, invokes, coroutines, LateUpdate, destroys, load.</summary>
		public static void Step(float realDelta)
		{
			inFrame = true;
			try
			{
				Time.BeginFrame(realDelta);
				StartPending();
				while (Time.BeginFixedStep())
				{
					ForEachBehaviour("FixedUpdate", true);
					foreach (MonoBehaviour b in Behaviours(false))
						RunCoroutines(b, true);
					Time.EndFixedStep();
				}
				StartPending();
				ForEachBehaviour("Update", true);
				foreach (MonoBehaviour b in Behaviours(false))
				{
					b.RunDueInvokes();
					RunCoroutines(b, false);
				}
				ForEachBehaviour("LateUpdate", true);
				// Unity sends OnWillRenderObject once per camera and only while the object is
				// visible; here each started script whose renderer is enabled gets it once a
				// frame, with no camera or visibility check.
				foreach (MonoBehaviour b in Behaviours(true))
					if (b.started && b.renderer != null && b.renderer.enabled)
						Call(b, "OnWillRenderObject", null);
				GUI.calls.Clear();
				ForEachBehaviour("OnGUI", true);
				foreach (KeyValuePair<Object, float> d in destroys.ToArray())
					if (d.Value <= Time.time)
					{
						destroys.Remove(d);
						DestroyNow(d.Key);
					}
				if (pendingLoad >= 0)
				{
					int level = pendingLoad;
					pendingLoad = -1;
					inFrame = false;
					LoadNow(level);
				}
			}
			finally
			{
				Input.EndFrame();
				inFrame = false;
			}
		}

		/// <summary>The editor's part: sends OnDrawGizmos to the scripts of the active objects.</summary>
		public static void DrawGizmos()
		{
			foreach (GameObject go in SceneObjects())
				if (go.active)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour)
							Call((MonoBehaviour)c, "OnDrawGizmos", null);
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> live = new List<GameObject>();
			foreach (GameObject go in objects)
				if (!go.destroyed)
					live.Add(go);
			return live;
		}

		static List<MonoBehaviour> Behaviours(bool enabledOnly)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				if (go.active)
					foreach (Component c in go.components)
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && !b.destroyed && b.awoken && (!enabledOnly || b.enabled))
							list.Add(b);
					}
			return list;
		}

		/// <summary>In edit mode (Application.isPlaying false) the editor runs only [ExecuteInEditMode] scripts.</summary>
		static bool Runs(Component c)
		{
			return c is MonoBehaviour && (Application.isPlaying || c.GetType().IsDefined(typeof(ExecuteInEditMode), true));
		}

		static void ForEachBehaviour(string message, bool startedOnly)
		{
			foreach (MonoBehaviour b in Behaviours(true))
				if ((b.started || !startedOnly) && !b.destroyed && b.enabled && b.gameObject.active)
					Call(b, message, null);
		}

		static void StartPending()
		{
			foreach (GameObject go in SceneObjects())
				if (go.active)
					foreach (Component c in go.components.ToArray())
						if (Runs(c))
							Awaken((MonoBehaviour)c);
			foreach (MonoBehaviour b in Behaviours(true))
				if (!b.started && !b.destroyed && b.enabled && b.gameObject.active)
				{
					b.started = true;
					SendOwnMessage(b, "Start");
				}
		}

		static void Awaken(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				SendOwnMessage(b, "Awake");
			}
			if (b.enabled && !b.enableSent && !b.destroyed && b.gameObject.active)
			{
				b.enableSent = true;
				SendOwnMessage(b, "OnEnable");
			}
		}

		static void Disable(MonoBehaviour b)
		{
			if (!b.enableSent)
				return;
			b.enableSent = false;
			SendOwnMessage(b, "OnDisable");
		}

		internal static void ComponentAdded(Component c)
		{
			// Unity sends Awake and OnEnable as soon as a script is added; here a script added
			// outside a frame gets them only from the next Step's StartPending.
			if (inFrame && c is MonoBehaviour && c.gameObject.active && !c.gameObject.isAsset)
				Awaken((MonoBehaviour)c);
		}

		internal static void ActivityChanged(Object o)
		{
			GameObject go = o as GameObject;
			List<Component> list = go != null ? go.components : new List<Component> { (Component)o };
			go = ((Component)list[0]).gameObject;
			foreach (Component c in list.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || go.isAsset || go.destroyed)
					continue;
				if (go.active && b.enabled)
				{
					// Unity sends OnEnable as soon as an object is activated; here activation
					// outside a frame sends nothing, and Awake and OnEnable come at the next Step.
					if (inFrame)
						Awaken(b);
				}
				else
				{
					Disable(b);
					if (!go.active)
						b.coroutines.Clear();
				}
			}
		}

		/// <summary>Sends a message to every script on the object; true when one had the method.</summary>
		internal static bool Send(GameObject go, string methodName, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed || FindMethod(b.GetType(), methodName, value) == null)
					continue;
				received = true;
				SendOwnMessage(b, methodName, value);
			}
			return received;
		}

		static void SendOwnMessage(MonoBehaviour b, string methodName)
		{
			SendOwnMessage(b, methodName, null);
		}

		static void SendOwnMessage(MonoBehaviour b, string methodName, object value)
		{
			IEnumerator routine = Call(b, methodName, value) as IEnumerator;
			if (routine != null)
				b.StartCoroutine(routine);
		}

		/// <summary>Calls a public or private method by name with no argument or one; a missing one is skipped.</summary>
		internal static object Call(MonoBehaviour b, string methodName, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), methodName, value);
			if (m == null)
				return null;
			object[] args = new object[m.GetParameters().Length];
			if (args.Length == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				args[0] = value == null && p.IsValueType ? Activator.CreateInstance(p) : ConvertArgument(value, p);
			}
			try
			{
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Report(e);
			}
			return null;
		}

		static object ConvertArgument(object value, Type p)
		{
			if (value == null || p.IsInstanceOfType(value) || !(value is IConvertible) || !typeof(IConvertible).IsAssignableFrom(p))
				return value;
			return Convert.ChangeType(value, p);
		}

		internal static void Report(Exception e)
		{
			exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		static MethodInfo FindMethod(Type type, string name, object value)
		{
			string key = type.FullName + "." + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
							list.Add(m);
				found = list.ToArray();
				methods[key] = found;
			}
			MethodInfo best = null;
			foreach (MethodInfo m in found)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value))
					return m;
				if (best == null || (ps.Length == 0) == (value == null))
					best = m;
			}
			return best;
		}

		static void RunCoroutines(MonoBehaviour b, bool fixedStep)
		{
			foreach (Coroutine c in b.coroutines.ToArray())
			{
				if (c.done || c.waitsForFixedUpdate != fixedStep || c.waitsFor != null && !c.waitsFor.done || c.resumeAt > Time.time)
					continue;
				Advance(b, c);
			}
			b.coroutines.RemoveAll(c => c.done);
		}

		/// <summary>Runs a coroutine to its next yield and records what it waits for.</summary>
		internal static void Advance(MonoBehaviour b, Coroutine c)
		{
			c.waitsForFixedUpdate = false;
			c.waitsFor = null;
			c.resumeAt = 0;
			while (c.stack.Count > 0 && !c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					c.done = true;
					return;
				}
				if (!more)
				{
					c.stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					c.stack.Push((IEnumerator)current);
					continue;
				}
				if (current is WaitForSeconds)
					c.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
				else if (current is WaitForFixedUpdate)
					c.waitsForFixedUpdate = true;
				else if (current is Coroutine)
					c.waitsFor = (Coroutine)current;
				return;
			}
			c.done = true;
		}

		internal static void ScheduleDestroy(Object obj, float time)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, time));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			// Unity refuses to destroy a Transform and logs an error; here a Transform passed in
			// destroys its whole GameObject instead.
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform)
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
					DestroyComponent(c);
				go.transform.SetParentKeepLocal(null);
				objects.Remove(go);
			}
			else if (component is Transform)
				DestroyNow(component.gameObject);
			else if (component != null)
			{
				DestroyComponent(component);
				component.gameObject.components.Remove(component);
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				Disable(b);
				if (b.awoken)
					SendOwnMessage(b, "OnDestroy");
				b.coroutines.Clear();
				b.CancelInvoke();
			}
			c.destroyed = true;
		}

		internal static void LoadLevel(int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it is not in the build list");
				return;
			}
			if (inFrame)
				pendingLoad = index;
			else
				LoadNow(index);
		}

		internal static void LoadLevel(string name)
		{
			LoadLevel(scenes.FindIndex(s => s.name == name));
		}

		static void LoadNow(int index)
		{
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null && !go.keepOnLoad)
					DestroyNow(go);
			loadedLevel = index;
			Time.LevelLoaded();
			scenes[index].build();
			foreach (GameObject go in SceneObjects())
				if (go.keepOnLoad && go.active)
					Send(go, "OnLevelWasLoaded", index);
		}

		internal static int LevelCount { get { return scenes.Count; } }

		internal static string LevelName(int index)
		{
			return index >= 0 && index < scenes.Count ? scenes[index].name : "";
		}

		internal static Type FindType(string name)
		{
			Type found;
			if (typesByName.TryGetValue(name, out found))
				return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in SafeTypes(a))
					if (t.Name == name && typeof(Component).IsAssignableFrom(t))
						found = t;
			typesByName[name] = found;
			return found;
		}

		static Type[] SafeTypes(Assembly a)
		{
			try
			{
				return a.GetTypes();
			}
			catch (ReflectionTypeLoadException)
			{
				return new Type[0];
			}
		}

		internal static bool IsOfTypeName(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
				if (t.Name == name)
					return true;
			return false;
		}

		/// <summary>Instantiate: copies a GameObject with its children and components; references inside point at the copy.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject sourceRoot = original as GameObject;
			if (original is Component)
				sourceRoot = ((Component)original).gameObject;
			if (sourceRoot == null)
				return original.ShallowCopy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.instance);
			GameObject copy = CopyHierarchy(sourceRoot, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			foreach (Object o in map.Values)
				if (o is Component && !(o is Transform))
					((Component)o).AfterCopy();
			copy.name = sourceRoot.name + "(Clone)";
			copy.transform.SetParentKeepLocal(null);
			if (!sourceRoot.isAsset && sourceRoot.transform.parent != null)
			{
				copy.transform.localPosition = sourceRoot.transform.position;
				copy.transform.localRotation = sourceRoot.transform.rotation;
				copy.transform.localScale = sourceRoot.transform.lossyScale;
			}
			if (position.HasValue)
			{
				copy.transform.localPosition = position.Value;
				copy.transform.localRotation = rotation.Value;
			}
			// Unity's Instantiate sends Awake and OnEnable before it returns; here a copy made
			// outside a frame gets them only at the next Step.
			if (inFrame)
				foreach (Object o in map.Values)
					if (o is MonoBehaviour && ((Component)o).gameObject.active)
						Awaken((MonoBehaviour)o);
			return map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			Transform t = copy.transform;
			map[source.transform] = t;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component cc = c is MonoBehaviour && c.GetType().Assembly != typeof(Engine).Assembly
					? (Component)Activator.CreateInstance(c.GetType())
					: (Component)c.ShallowCopy();
				cc.owner = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform)
				if (!child.destroyed)
					CopyHierarchy(child.gameObject, map).transform.SetParentKeepLocal(t);
			return copy;
		}

		/// <summary>Copies what Unity serialises (public and [SerializeField] fields of scripts) or, for the
		/// stand-in's own components, every field; references to the copied objects are pointed at the copies.</summary>
		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			bool script = source is MonoBehaviour && source.GetType().Assembly != typeof(Engine).Assembly;
			for (Type t = source.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.DeclaringType.Assembly == typeof(Engine).Assembly && script)
					{
						if (f.Name == "isEnabled")
							f.SetValue(copy, f.GetValue(source));
						continue;
					}
					if (f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(MonoBehaviour))
						continue;
					if (script && (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType)))
						continue;
					f.SetValue(copy, CopyValue(f.GetValue(source), map, script));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray)
				return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t.IsValueType && (t.Namespace == "UnityEngine" || t.IsSerializable) || t.IsClass && t.IsSerializable && !typeof(IEnumerable).IsAssignableFrom(t);
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, bool deep)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (!deep || value == null || value is string || value.GetType().IsValueType)
				return value;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map, true), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map, true));
				return copy;
			}
			object clone = Activator.CreateInstance(value.GetType());
			foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				f.SetValue(clone, CopyValue(f.GetValue(value), map, true));
			return clone;
		}

		class ReferenceComparer : IEqualityComparer<Object>
		{
			public static readonly ReferenceComparer instance = new ReferenceComparer();
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}
	}
}
