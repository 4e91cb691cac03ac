// Stand-in for the Unity engine: sound. Nothing is heard; a source keeps its play state on real time (sound is not
// slowed by Time.timeScale), and every sound started is recorded in AudioSource.played for the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		readonly float clipLength;

		/// <summary>For the host: a clip of the given length in seconds.</summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			clipLength = length;
		}

		public float length { get { return clipLength; } }
		public bool isReadyToPlay { get { return true; } }
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		/// <summary>A sound started by Play, PlayOneShot or PlayClipAtPoint (source is null for the last).</summary>
		public sealed class Sound
		{
			public AudioClip clip;
			public Vector3 position;
			public float volume;
			public AudioSource source;
		}

		/// <summary>Every sound started, in order; the host may clear it.</summary>
		public static readonly List<Sound> played = new List<Sound>();

		public float volume = 1;
		public float rolloffFactor = 1;
		public bool playOnAwake = true;
		AudioClip currentClip;
		float currentPitch = 1;
		bool looping;
		bool playing;
		bool awakePending = !Engine.inFrame;
		float createdAt = Time.realtimeSinceStartup;
		float offset;
		float since;

		public AudioClip clip
		{
			get { return currentClip; }
			set
			{
				Refresh(false);
				if (value != currentClip)
					Halt();
				currentClip = value;
			}
		}

		public float pitch
		{
			get { return currentPitch; }
			set
			{
				Refresh(false);
				currentPitch = value;
			}
		}

		public bool loop
		{
			get { return looping; }
			set
			{
				Refresh(false);
				looping = value;
			}
		}

		public bool isPlaying
		{
			get
			{
				Refresh(true);
				return playing;
			}
		}

		/// <summary>The position in the clip in seconds; set while stopped, it is where Play starts.</summary>
		public float time
		{
			get
			{
				Refresh(true);
				return offset;
			}
			set
			{
				Refresh(true);
				offset = value;
			}
		}

		public void Play()
		{
			Refresh(true);
			if (currentClip == null || !enabled || !gameObject.active)
				return;
			if (playing)
				offset = 0;
			Begin(Time.realtimeSinceStartup);
		}

		public void Stop()
		{
			Refresh(true);
			Halt();
		}

		/// <summary>Stops where it is; the next Play goes on from there.</summary>
		public void Pause()
		{
			Refresh(true);
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null && enabled && gameObject.active)
				played.Add(new Sound { clip = clip, position = transform.position, volume = volume, source = this });
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			PlayClipAtPoint(clip, position, 1);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip != null)
				played.Add(new Sound { clip = clip, position = position, volume = volume });
		}

		void Begin(float startTime)
		{
			playing = true;
			since = startTime;
			played.Add(new Sound { clip = currentClip, position = transform.position, volume = volume, source = this });
		}

		void Halt()
		{
			playing = false;
			offset = 0;
		}

		/// <summary>Brings the state up to Time.realtimeSinceStartup: offset becomes the position now, and a clip that has
		/// ended or a source turned off stops. With wake, a source set to play on awake that the host built
		/// (outside a frame) starts on this first query, as from its creation, once it is enabled and active.</summary>
		void Refresh(bool wake)
		{
			if (wake && awakePending && enabled && gameObject.active)
			{
				awakePending = false;
				if (playOnAwake && currentClip != null)
					Begin(createdAt);
			}
			if (!playing)
				return;
			float position = offset + (Time.realtimeSinceStartup - since) * currentPitch;
			since = Time.realtimeSinceStartup;
			if (currentClip == null || !enabled || !gameObject.active || !looping && position >= currentClip.length)
				Halt();
			else
				offset = looping && currentClip.length > 0 ? position % currentClip.length : position;
		}

		internal override void AfterCopy()
		{
			playing = false;
			offset = 0;
			awakePending = true;
			createdAt = Time.realtimeSinceStartup;
		}

		internal static void Reset()
		{
			played.Clear();
		}
	}
}
