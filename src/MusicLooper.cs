using UnityEngine;

/// <summary>
/// Plays the music loop of the current area as four parts (bass, drums, mid, melody), each a
/// looping source of its own. MusicTrigger picks the area and which parts are heard.
/// </summary>
public class MusicLooper : MonoBehaviour {
	// One clip per loop area for each part; an area without a part leaves it null.
	public AudioClip[] basLoops;
	public AudioClip[] trommeLoops;
	public AudioClip[] mid1Loops;
	public AudioClip[] melodiLoops;

	public int tempLoopArea;
	public bool basPlay = true;
	public bool trommePlay = true;
	public bool mid1Play = true;
	public bool melodiPlay = true;

	int loopArea = -1;
	int lastMeasure = -1;
	AudioSource bas, tromme, mid1, melodi;

	void Awake() {
		bas = AddPart("bas");
		tromme = AddPart("tromme");
		mid1 = AddPart("mid1");
		melodi = AddPart("melodi");
	}

	AudioSource AddPart(string partName) {
		AudioSource source = AddLoopSource(transform, partName);
		source.volume = 0;
		return source;
	}
	
	// A looping source on a child of parent, heard alike everywhere; MusicLooperWii uses it too.
	public static AudioSource AddLoopSource(Transform parent, string sourceName) {
		GameObject player = new GameObject(sourceName);
		player.transform.parent = parent;
		player.transform.localPosition = Vector3.zero;
		AudioSource source = (AudioSource)player.AddComponent(typeof(AudioSource));
		source.loop = true;
		source.rolloffFactor = 0;
		source.playOnAwake = false;
		return source;
	}

	void Update() {
		// A new area's loop starts on the metronome's next measure, all four parts together, so
		// they stay in time with the beat and with each other.
		Metronom metronom = Metronom.getInstance();
		int curMeasure = metronom != null ? metronom.measure : -1;
		if (tempLoopArea != loopArea && (curMeasure != lastMeasure || curMeasure == -1)) {
			loopArea = tempLoopArea;
			StartPart(bas, basLoops);
			StartPart(tromme, trommeLoops);
			StartPart(mid1, mid1Loops);
			StartPart(melodi, melodiLoops);
		}
		lastMeasure = curMeasure;

		// Parts switched off keep playing silently, so switching them on again stays in time.
		float vol = AudioMixer.Instance != null ? AudioMixer.Instance.getVolume() : 1;
		bas.volume = basPlay ? vol : 0;
		tromme.volume = trommePlay ? vol : 0;
		mid1.volume = mid1Play ? vol : 0;
		melodi.volume = melodiPlay ? vol : 0;
	}

	void StartPart(AudioSource source, AudioClip[] loops) {
		source.Stop();
		source.clip = null;
		if (loops != null && loopArea >= 0 && loopArea < loops.Length) {
			source.clip = loops[loopArea];
		}
		if (source.clip != null) {
			source.Play();
		}
	}
}
