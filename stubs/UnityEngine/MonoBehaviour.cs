// Stand-in for the Unity engine: MonoBehaviour with invokes and coroutines, run by the frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal float resumeAt;
		internal bool waitsForFixedUpdate;
		internal Coroutine waitsFor;
	}

	public class MonoBehaviour : Behaviour
	{
		class PendingInvoke
		{
			public string method;
			public float time;
		}

		internal bool awoken;
		internal bool started;
		internal bool enableSent;
		List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal List<Coroutine> coroutines = new List<Coroutine>();

		internal override void AfterCopy()
		{
			awoken = started = enableSent = false;
			invokes = new List<PendingInvoke>();
			coroutines = new List<Coroutine>();
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new PendingInvoke { method = methodName, time = Time.time + time });
		}

		public void CancelInvoke()
		{
			invokes.Clear();
		}

		public void CancelInvoke(string methodName)
		{
			invokes.RemoveAll(i => i.method == methodName);
		}

		internal void RunDueInvokes()
		{
			foreach (PendingInvoke i in invokes.ToArray())
			{
				if (i.time > Time.time || !invokes.Contains(i) || destroyed)
					continue;
				invokes.Remove(i);
				Engine.Call(this, i.method, null);
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.stack.Push(routine);
			coroutines.Add(c);
			Engine.Advance(this, c);
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines)
				c.done = true;
		}
	}
}
