using UnityEngine;

/// <summary>
/// Max's sounds. Max sets a flag when something happens; the next Update plays its clip on Max's
/// AudioSource and clears the flag.
/// </summary>
public class MaxSounds : MonoBehaviour {

	public AudioClip landSound;
	public AudioClip runSound;
	public AudioClip stopSound;
	public AudioClip slideSound;
	public AudioClip climbSound;
	public AudioClip jumpSound;
	public AudioClip grabSound;
	public AudioClip quickClimbSound;

	public bool land;
	public bool run;
	public bool stop;
	public bool slide;
	public bool climb;
	public bool jump;
	public bool grab;
	public bool quickClimb;

	AudioSource source;

	float runEnd;
	float stopEnd;
	float slideEnd;

	/// <summary>
	/// Called by GameHandler and on a new Max, so it uses the AudioSource of the Max it is on.
	/// </summary>
	public void Init() {
		source = audio;
		if (source == null) {
			source = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		}
		land = run = stop = slide = climb = jump = grab = quickClimb = false;
	}

	void Update() {
		if (land) {
			Play(landSound);
			land = false;
		}
		if (jump) {
			Play(jumpSound);
			jump = false;
		}
		if (grab) {
			Play(grabSound);
			grab = false;
		}
		if (climb) {
			Play(climbSound);
			climb = false;
		}
		if (quickClimb) {
			Play(quickClimbSound);
			quickClimb = false;
		}

		// Max sets run, stop and slide on every step they last, so their clips are not started
		// again before the last play has ended.
		if (run) {
			runEnd = PlayAfter(runSound, runEnd);
			run = false;
		}
		if (stop) {
			stopEnd = PlayAfter(stopSound, stopEnd);
			stop = false;
		}
		if (slide) {
			slideEnd = PlayAfter(slideSound, slideEnd);
			slide = false;
		}
	}

	void Play(AudioClip clip) {
		if (clip != null) {
			source.PlayOneShot(clip);
		}
	}

	float PlayAfter(AudioClip clip, float endTime) {
		if (clip == null || Time.time < endTime) {
			return endTime;
		}
		source.PlayOneShot(clip);
		return Time.time + clip.length;
	}
}
