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
}
