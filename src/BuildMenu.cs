using UnityEngine;

public class BuildMenu : MonoBehaviour {

	public GameObject fxSounds;
	// Use this for initialization
	void Start () {
		// fxSounds must carry an AudioSource, or this throws on start.
		fxSounds.audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
