// Stand-in for the Unity engine: animation (pictures: nothing is drawn or moved). A state keeps its play
// time on Time.time since it was started, so time, isPlaying and the end of a Once clip come out lazily.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationClip : Object
	{
		readonly float clipLength;

		/// <summary>For the host: a clip of the given length in seconds.</summary>
		public AnimationClip(string name, float length)
		{
			this.name = name;
			clipLength = length;
		}

		public float length { get { return clipLength; } }

		/// <summary>Frames per second, which AddClip's frame numbers count in.</summary>
		public float frameRate = 30;
	}

	public sealed class AnimationState
	{
		internal Animation animation;
		internal AnimationClip clip;
		bool playing;
		float position;
		float since;
		float rate = 1;
		public WrapMode wrapMode = WrapMode.Default;
		public int layer;

		internal AnimationState(Animation animation, AnimationClip clip, string name)
		{
			this.animation = animation;
			this.clip = clip;
			this.name = name;
		}

		public string name { get; private set; }
		public float length { get { return clip.length; } }

		public float time
		{
			get
			{
				Refresh();
				return position;
			}
			set
			{
				Refresh();
				position = value;
			}
		}

		public float speed
		{
			get { return rate; }
			set
			{
				Refresh();
				rate = value;
			}
		}

		/// <summary>True while playing; turning it off pauses at the current time.</summary>
		public bool enabled
		{
			get
			{
				Refresh();
				return playing;
			}
			set
			{
				Refresh();
				if (value && !playing)
					Start(Time.time);
				playing = value;
			}
		}

		internal void Start(float at)
		{
			playing = true;
			since = at;
		}

		internal void Stop()
		{
			playing = false;
			position = 0;
		}

		/// <summary>Brings the time up to Time.time; a Once clip that has run off its end stops and rewinds.</summary>
		void Refresh()
		{
			if (!playing)
				return;
			position += Mathf.Max(0, Time.time - since) * rate;
			since = Mathf.Max(since, Time.time);
			WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : animation.wrapMode;
			if ((mode == WrapMode.Once || mode == WrapMode.Default) && (position >= length || position < 0))
				Stop();
		}

		internal AnimationState CopyFor(Animation owner)
		{
			AnimationState copy = (AnimationState)MemberwiseClone();
			copy.animation = owner;
			copy.Stop();
			return copy;
		}
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		bool autoPending = true;
		float createdAt = Time.time;
		public AnimationClip clip;
		public WrapMode wrapMode = WrapMode.Default;

		/// <summary>When set, the default clip plays from the animation's creation, as Unity plays it at start.</summary>
		public bool playAutomatically = true;

		/// <summary>The state of that name, or null when no clip was added under it.</summary>
		public AnimationState this[string name]
		{
			get
			{
				AutoPlay();
				AnimationState state;
				states.TryGetValue(name, out state);
				return state;
			}
		}

		public bool isPlaying
		{
			get
			{
				AutoPlay();
				foreach (AnimationState state in states.Values)
					if (state.enabled)
						return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AutoPlay();
			AnimationState state;
			return states.TryGetValue(name, out state) && state.enabled;
		}

		/// <summary>For the host: adds a clip under a name.</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			Add(clip, newName);
		}

		/// <summary>Adds the frames firstFrame to lastFrame of a clip as a clip of its own.</summary>
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame)
		{
			float frameRate = clip != null ? clip.frameRate : 30;
			AnimationClip part = new AnimationClip(newName, (lastFrame - firstFrame) / frameRate);
			part.frameRate = frameRate;
			Add(part, newName);
		}

		AnimationState Add(AnimationClip clip, string name)
		{
			AnimationState state = new AnimationState(this, clip, name);
			states[name] = state;
			return state;
		}

		/// <summary>Stops the other states of its layer and starts this one; one already playing goes on.</summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState other in states.Values)
				if (other != state && other.layer == state.layer)
					other.Stop();
			if (!state.enabled)
				state.Start(Time.time);
			return true;
		}

		/// <summary>As Play: nothing is drawn, so the fade is immediate.</summary>
		public void CrossFade(string animation)
		{
			Play(animation);
		}

		/// <summary>Stops the state and rewinds it.</summary>
		public void Stop(string name)
		{
			AnimationState state;
			if (states.TryGetValue(name, out state))
				state.Stop();
		}

		void AutoPlay()
		{
			if (!autoPending || clip == null)
				return;
			autoPending = false;
			if (!playAutomatically)
				return;
			AnimationState state;
			if (!states.TryGetValue(clip.name, out state))
				state = Add(clip, clip.name);
			state.Start(createdAt);
		}

		internal override void AfterCopy()
		{
			Dictionary<string, AnimationState> copies = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> pair in states)
				copies[pair.Key] = pair.Value.CopyFor(this);
			states = copies;
			autoPending = true;
			createdAt = Time.time;
		}
	}
}
