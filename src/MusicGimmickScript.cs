/*
 * Runs an organ puzzle from the Metronom singleton's measure and sub-beat counts. From measure 2
 * or 6 until measure 0 or 4, it launches one key upward per half cycle of beatSub8Counter. PipeHit
 * stops a key, reads its height as a tone and compares that tone with keyNotes. TheEnd runs when
 * the whistle starts or the keys run out; it grants the reward if every hit since the last round
 * matched, then drops all keys back.
 */
using UnityEngine;


public class MusicGimmickScript : MonoBehaviour {

	
	
	public float tuneTime; // the current time.
	public float tuneLength; // how long the intended melody should be.
	
	// the array of gameobjects that should be activated if a certain melody is being played.
	public GameObject[] keys;
	
	// the notes, i.e., heights of which the keys should be popping out.
	public int[] keyNotes; 
	
	public float keyHeights = 10;
	float tuneTimePart;
	float timer = 0;
	int nextKey = 0;
	
	float upSpeed = 200;

	
	float tuneSpeed;		
	bool onTune;
	
	public GameObject reward;

	public GameObject sounds;
	public AudioClip[] soundFiles;
	
	public GameObject goboWhistle;
	
	bool completed = false;


	bool subBeatZero = true;

	bool firstCheck = true;

	bool organPlaying = false;

	int latestHit = -1;
	// Use this for initialization
	void Start () {				
		reward.active = false;
		
	}
	
	// Update is called once per frame
	void Update () {		
		if(completed)
			return;

		int measure = Metronom.getInstance().measure;
		int beat = Metronom.getInstance().beatSub8Counter;

		if (measure == 2) {
						organPlaying = true;
				} else if (measure == 6) {
		
						organPlaying = true;
				}

		// TheEnd runs only when the whistle starts, not on every frame of the measure.
		if (measure == 0) {
						if (!goboWhistle.audio.isPlaying) {
								goboWhistle.audio.Play ();
								TheEnd();
						}
						organPlaying = false;
				} else if (measure == 4) {
						if (!goboWhistle.audio.isPlaying) {
								goboWhistle.audio.Play ();
								TheEnd();
						}
		organPlaying = false;
				}



		// subBeatZero alternates so each half fires once per cycle: one key launches on beats 0-2
		// and the next on beats 4-6.
		if (beat >=0 && beat <3 && subBeatZero && organPlaying) {
			subBeatZero = false;
			// Running out of keys ends the round without launching anything.
			if(nextKey == keys.Length) {
				TheEnd();
				return;
			}
			ActivateKey(nextKey);
			nextKey++;
				} 

		if (beat >=4 && beat <7&& !subBeatZero && organPlaying) {
			subBeatZero = true;
			if(nextKey == keys.Length) {
				TheEnd();
				return;
			}
			ActivateKey(nextKey);
			nextKey++;
		}
	}
	
	void TheEnd() {
		nextKey = 0;
		if(onTune){
			reward.active = true;
			reward.transform.localPosition = new Vector3(-5f, 15f ,0f);
			if(reward.rigidbody != null)
			reward.rigidbody.velocity = new Vector3(-50f, 200f ,0f);
			
			completed = true;
			Debug.Log("You Win!");
		}
		
		foreach(GameObject key in keys) {
			key.transform.localPosition
			= new Vector3(key.transform.localPosition.x, 0f, 0f);
			
			key.rigidbody.velocity = Vector3.zero;
		}

		firstCheck = true;
	}


	
	void ActivateKey(int keyNumber) {
		keys[keyNumber].rigidbody.velocity = new Vector3(0f, upSpeed ,0f);		
	}

	public void PipeHit( int keyNumber) {


		// onTune is set true only on the first hit after TheEnd; later hits can only clear it.
		if (firstCheck) {
						firstCheck = false;
						onTune = true;
				}

		// Repeated hits on the same pipe are ignored until another pipe is hit, and latestHit
		// survives TheEnd.
		if (keyNumber == latestHit) {
						return;
				} else {
						latestHit = keyNumber;
				}


		keys[keyNumber].rigidbody.velocity = new Vector3(0f, 0f ,0f);
		int notesPlayed = 0;

		// Tone i matches a height within 3 of i*keyHeights. With keyHeights 10, y 21 gives tone 2
		// and plays soundFiles[1]. A height near 0 counts as wrong, and y 25 matches no band, so
		// it falls through and clears onTune.
		for (int i = 0; i < 6; i++) {
			if(keys[keyNumber].transform.localPosition.y > (i*keyHeights)-3 &&
			   keys[keyNumber].transform.localPosition.y < (i*keyHeights)+3 ) {
				if(i==0) {
					Debug.Log("wrong tune" + keys[keyNumber].transform.localPosition.y);
					onTune = false;
					return;
				}

				sounds.audio.clip = soundFiles[i-1];
				sounds.audio.Play();

				Debug.Log("Pipe "+keyNumber+" playing tone nr "+i);

				if(i!=keyNotes[keyNumber]) {
					Debug.Log("wrong tune" + keys[keyNumber].transform.localPosition.y);
					onTune = false;
				} else {
						Debug.Log("Correct hit"+ keys[keyNumber].transform.localPosition.y);
				}
				return;				
			}
		}


		onTune = false;
	}
}
