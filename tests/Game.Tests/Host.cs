using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the game: an empty stand-in engine, the game's statics as at
/// start-up, its own PlayerPrefs file and a fixed random seed.
/// </summary>
public abstract class Host : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected Host()
	{
		Engine.Reset();
		foreach (Type t in typeof(PositionTween).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters)
				continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null)
				RunTypeInitializer(t);
		}
		PlayerPrefs.path = prefs;
		UnityEngine.Random.seed = 1;
		Debug.toConsole = false;
	}

	// .NET 10 reflection does not run a type initializer a second time, so it is called from IL.
	static void RunTypeInitializer(Type t)
	{
		DynamicMethod m = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
		ILGenerator il = m.GetILGenerator();
		il.Emit(OpCodes.Call, t.TypeInitializer);
		il.Emit(OpCodes.Ret);
		m.Invoke(null, null);
	}

	public void Dispose()
	{
		File.Delete(prefs);
	}

	/// <summary>Steps frames of 20 ms for the given seconds of real time.</summary>
	protected static void Run(float seconds)
	{
		Engine.Run(seconds, 0.02f);
	}

	/// <summary>Fails on any exception a script threw, as Unity would have logged it.</summary>
	protected static void NoErrors()
	{
		Assert.Empty(Engine.exceptions);
	}

	/// <summary>Whether a sound has played the clip.</summary>
	protected static bool Played(AudioClip clip)
	{
		return AudioSource.played.Exists(s => s.clip == clip);
	}

	/// <summary>Fails unless the vectors are closer than within.</summary>
	protected static void Near(Vector3 expected, Vector3 actual, float within = 0.001f)
	{
		Assert.True((expected - actual).magnitude < within, "expected " + expected + ", was " + actual);
	}

	/// <summary>A new object with the given components and then the script T; gives the script.</summary>
	protected static T Add<T>(string name, Transform parent, params Type[] components) where T : Component
	{
		return (T)Scenes.Make(name, parent, components).AddComponent(typeof(T));
	}

	/// <summary>A physical object: a body with a box collider at the world position, and the given scripts.</summary>
	protected static GameObject Body(string name, Transform parent, Vector3 position, params Type[] scripts)
	{
		GameObject go = Scenes.Make(name, parent, typeof(Rigidbody), typeof(BoxCollider));
		go.transform.position = position;
		foreach (Type t in scripts)
			go.AddComponent(t);
		return go;
	}

	/// <summary>A box trigger of the size at the position, with the given scripts.</summary>
	protected static GameObject Zone(string name, Vector3 position, Vector3 size, params Type[] scripts)
	{
		GameObject go = Scenes.Make(name, null, typeof(BoxCollider));
		go.transform.position = position;
		((BoxCollider)go.collider).size = size;
		go.collider.isTrigger = true;
		foreach (Type t in scripts)
			go.AddComponent(t);
		return go;
	}

	/// <summary>The physics reports that the other collider hit the object at the relative velocity.</summary>
	protected static void Hit(GameObject go, Collider other, Vector3 velocity)
	{
		go.SendMessage("OnCollisionEnter", new Collision(go.collider, other, velocity));
	}

	/// <summary>A prefab made of a new object with the given components.</summary>
	protected static GameObject Prefab(string name, params Type[] components)
	{
		return Engine.MakePrefab(Scenes.Make(name, null, components));
	}
}
