using UnityEngine;

/// <summary>
/// The Wii's music: whole premixed loops instead of parts. tempMusicLoop and secondaryMusicLoop
/// play together; MusicTriggerWii sets them and steps tempLoopArea to ask for the change. While
/// the game is frozen the loop pauses and the pause music plays.
/// </summary>
public class MusicLooperWii : MonoBehaviour {
	public AudioClip tempMusicLoop;
	public AudioClip secondaryMusicLoop;
	public int tempLoopArea;
	public AudioClip pauseMusic;

	int loopArea = -1;
	int lastMeasure = -1;
	bool frozen;
	AudioSource mainSource, secondarySource, pauseSource;

	void Awake() {
		mainSource = MusicLooper.AddLoopSource(transform, "musicLoop");
		secondarySource = MusicLooper.AddLoopSource(transform, "secondaryLoop");
		pauseSource = MusicLooper.AddLoopSource(transform, "pauseMusic");
	}

	void Start() {
		Message.Instance.Listen("freeze", this);
	}

	void Update() {
		// A new loop starts on the metronome's next measure, or at once without a metronome.
		Metronom metronom = Metronom.getInstance();
		int curMeasure = metronom != null ? metronom.measure : -1;
		if (!frozen && tempLoopArea != loopArea && (curMeasure != lastMeasure || curMeasure == -1)) {
			loopArea = tempLoopArea;
			StartLoop(mainSource, tempMusicLoop);
			StartLoop(secondarySource, secondaryMusicLoop);
		}
		lastMeasure = curMeasure;

		float vol = AudioMixer.Instance != null ? AudioMixer.Instance.getVolume() : 1;
		mainSource.volume = vol;
		secondarySource.volume = vol;
		pauseSource.volume = vol;
	}

	void StartLoop(AudioSource source, AudioClip clip) {
		// The same clip goes on playing rather than starting over.
		if (source.clip == clip && source.isPlaying) {
			return;
		}
		source.Stop();
		source.clip = clip;
		if (clip != null) {
			source.Play();
		}
	}

	public void NewPausemusic(AudioClip clip) {
		pauseMusic = clip;
		if (frozen) {
			StartLoop(pauseSource, pauseMusic);
		}
	}

	public void OnFreeze() {
		frozen = true;
		mainSource.Pause();
		secondarySource.Pause();
		StartLoop(pauseSource, pauseMusic);
	}

	public void OnDefrost() {
		// Play restarts a loop that is playing, so only a frozen looper resumes.
		if (!frozen) {
			return;
		}
		frozen = false;
		pauseSource.Stop();
		// Play after Pause goes on from where the loop was paused.
		if (mainSource.clip != null) {
			mainSource.Play();
		}
		if (secondarySource.clip != null) {
			secondarySource.Play();
		}
	}
}
