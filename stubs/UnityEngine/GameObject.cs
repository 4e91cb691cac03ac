// Stand-in for the Unity engine: GameObject, with its components, activity, lookups and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Each GameObject keeps its components in a list whose first entry is the Transform made by
	/// its constructor, and any RequireComponent types are added before the requested one. Engine
	/// is told of each new object, activity change and added component, and lookups, Find and
	/// SendMessage read that list, the Transform's children and Engine's scene objects.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		internal bool isAsset;
		bool isActive = true;

		/// <summary>
		/// Any string can be assigned here, while Unity throws when the tag is not defined.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any number can be assigned here, while Unity logs an error and keeps the old layer for a
		/// value outside 0 to 31.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			AddComponentInternal(typeof(Transform));
			Engine.Register(this);
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public bool active
		{
			get { return isActive; }
			set
			{
				if (isActive == value)
					return;
				isActive = value;
				Engine.ActivityChanged(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform)
				child.gameObject.SetActiveRecursively(state);
		}

		public Component AddComponent(Type type)
		{
			foreach (object attribute in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				RequireComponent required = (RequireComponent)attribute;
				foreach (Type needed in new Type[] { required.m_Type0, required.m_Type1, required.m_Type2 })
					if (needed != null && GetComponent(needed) == null)
						AddComponent(needed);
			}
			Component c = AddComponentInternal(type);
			Engine.ComponentAdded(c);
			return c;
		}

		public Component AddComponent(string className)
		{
			Type type = Engine.FindType(className);
			if (type == null)
			{
				Debug.LogError("AddComponent: no component named " + className);
				return null;
			}
			return AddComponent(type);
		}

		internal Component AddComponentInternal(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (!c.destroyed && Engine.IsOfTypeName(c.GetType(), type))
					return c;
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					found.Add(c);
			return found.ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			if (active)
			{
				Component c = GetComponent(type);
				if (c != null)
					return c;
			}
			foreach (Transform child in transform)
			{
				Component c = child.gameObject.GetComponentInChildren(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, found);
			return found.ToArray();
		}

		void CollectInChildren(Type type, List<Component> found)
		{
			if (active)
				found.AddRange(GetComponents(type));
			foreach (Transform child in transform)
				child.gameObject.CollectInChildren(type, found);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = isActive && Engine.Send(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			bool fromRoot = name.StartsWith("/");
			string first = fromRoot ? path[1] : path[0];
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.isActive || go.name != first || (fromRoot && go.transform.parent != null))
					continue;
				Transform t = go.transform;
				for (int i = fromRoot ? 2 : 1; i < path.Length && t != null; i++)
					t = t.Find(path[i]);
				if (t != null && t.gameObject.isActive)
					return t.gameObject;
			}
			return null;
		}

		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public ParticleEmitter particleEmitter { get { return (ParticleEmitter)GetComponent(typeof(ParticleEmitter)); } }
		public ConstantForce constantForce { get { return (ConstantForce)GetComponent(typeof(ConstantForce)); } }
		public HingeJoint hingeJoint { get { return (HingeJoint)GetComponent(typeof(HingeJoint)); } }
	}
}
