using UnityEngine;

/// <summary>
/// Keeps the music's beat on the "soundController" object. The beat runs on real time, like the
/// music itself, so it goes on while the game is frozen or sped up.
/// </summary>
public class Metronom : MonoBehaviour {
	static Metronom instance;

	public int tempo = 95; // beats per minute

	// beatSub8Counter counts eighth-beats 0..7 within a 4/4 measure (one lasts 30/tempo
	// seconds); measure counts measures 0..7 and then starts again at 0.
	public int beatSub8Counter;
	public int measure;

	float subTime; // real seconds into the current eighth-beat
	float lastRealTime = -1;

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// The metronome of the loaded level, or null when it has none. A destroyed instance counts as
	/// null, so after a load this finds the new level's metronome.
	/// </summary>
	public static Metronom getInstance() {
		if (instance == null) {
			instance = (Metronom)FindObjectOfType(typeof(Metronom));
		}
		return instance;
	}

	public void ChangeTempo(int newTempo) {
		tempo = newTempo;
	}

	void Update() {
		if (lastRealTime < 0) {
			lastRealTime = Time.realtimeSinceStartup;
		}
		subTime += Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;

		if (tempo <= 0) {
			return;
		}
		float eighth = 30.0f / tempo;
		while (subTime >= eighth) {
			subTime -= eighth;
			beatSub8Counter++;
			if (beatSub8Counter == 8) {
				beatSub8Counter = 0;
				measure = (measure + 1) % 8;
			}
		}
	}
}
