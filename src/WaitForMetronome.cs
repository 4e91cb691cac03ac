using UnityEngine;

/// <summary>
/// Holds a sound back until the metronome's next eighth-beat, then plays it at pos with Audio's
/// distance falloff over soundDist and removes itself.
/// </summary>
public class WaitForMetronome : MonoBehaviour {
	public AudioClip audioClip;
	public int soundDist;
	public Vector3 pos;

	int startBeat = -1; // the eighth-beat at the first look; the sound plays when it changes

	void Update() {
		Metronom metronom = Metronom.getInstance();
		if (metronom != null && GameHandler.instance != null) {
			if (startBeat == -1) {
				startBeat = metronom.beatSub8Counter;
			}
			if (metronom.beatSub8Counter == startBeat) {
				return;
			}
			// A sound object of its own, so the sound outlives the object that made it. It is started
			// here and not by Audio's autoPlay, which would start it again each time it ended.
			GameObject go = new GameObject("sound");
			go.transform.position = pos;
			Tools.AddSound(go, audioClip, false, false, 1, soundDist);
			go.audio.Play();
			go.AddComponent(typeof(KillAfterPlay));
		}
		else {
			// Audio plays nothing without a metronome and GameHandler, so there is no beat to
			// wait for: the clip plays at once, with the engine's own falloff.
			AudioSource.PlayClipAtPoint(audioClip, pos);
		}
		Destroy(this);
	}
}
