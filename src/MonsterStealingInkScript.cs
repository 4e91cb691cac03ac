/*
 * Runs a real-time ink-stealing sequence. StartSequence totals the pen's remaining ink plus the
 * ink in every drawing, and if the total is above zero it schedules a laugh, particles and a
 * timeline. Update then waits out the delay, slides the monster in over popTime, calls the pen's
 * stealing handler once during stayTime, slides back over popTime and resets. The monster is
 * parented to the pen camera in Start, so positions are local to it.
 */
using UnityEngine;
using System.Collections;

public class MonsterStealingInkScript : MonoBehaviour{
	private bool sequenceRunning;
	private float sequenceStartTime;
	
	public Vector3 inPosition;
	public Vector3 outPosition;
	
	public float popTime;
	public float stayTime;
	public float delay;
	
	private bool inkSucked = false;
	
	private float inkAtCheckpoint;
	private ArrayList drawingsAtCheckpoint;
	public GameObject InkParticlePrefab;
	
	private bool showMonster;
	
	public AudioClip[] monsterLaughs;
	
	void Start () {
		transform.parent = GameHandler.instance.penCam.transform;
		transform.localPosition = outPosition;
	}
	
	void Update () {
		if(!sequenceRunning) return;
		// The timeline uses real time, so it runs even at time scale zero, and nothing happens
		// before the delay has passed.
		if(sequenceStartTime > Time.realtimeSinceStartup)return;
		
		// With delay 1, popTime 0.5 and stayTime 2 started at t=10, the monster slides in over
		// 11–11.5, stays until 13.5, slides out until 14, and resets after that.
		if(sequenceStartTime+popTime > Time.realtimeSinceStartup){
			if(!audio.isPlaying){
				audio.Play();
			}
			if(showMonster)transform.localPosition = Vector3.Slerp(outPosition, inPosition, (Time.realtimeSinceStartup-sequenceStartTime)/popTime);
		}
		else if(sequenceStartTime+stayTime+popTime > Time.realtimeSinceStartup){
			// inkSucked makes the steal happen once per sequence and is cleared in the final
			// phase.
			if(!inkSucked){
				GameHandler.instance.penScript.HandleMosterStealing();
				inkSucked = true;
			}
			if(showMonster) transform.localPosition = inPosition;
		}
		else if(sequenceStartTime+stayTime+2*popTime > Time.realtimeSinceStartup){
			if(showMonster) transform.localPosition = Vector3.Slerp(inPosition, outPosition, (Time.realtimeSinceStartup-(sequenceStartTime+popTime+stayTime))/popTime);
		}
		else{
			// The out position and reset apply whether or not the monster was shown.
			transform.localPosition = outPosition;
			sequenceRunning = false;
			inkSucked = false;
		}
	}
	
	private void SpawnParticle () {
		if(!showMonster)return;
		
		Instantiate(InkParticlePrefab, transform.position, transform.rotation);
	}
	
	public void StartSequence(bool _showMonster){
		if(GameHandler.instance == null) return;
		
		showMonster = _showMonster;
		// Holds a reference to the Drawing.drawings list, whose entries' ink is added to the pen's
		// remaining ink.
		drawingsAtCheckpoint = Drawing.drawings;
		inkAtCheckpoint = GameHandler.instance.penScript.RemainingInk;
		for (int i= 0; i < drawingsAtCheckpoint.Count; i++) {
			inkAtCheckpoint += ((Drawing)drawingsAtCheckpoint[i]).inkAmount; 
		}
		
		if(inkAtCheckpoint > 0f){

			// Calling again while a sequence runs restarts the timeline from the new time.
			sequenceStartTime = Time.realtimeSinceStartup + delay;
			sequenceRunning = true;
			
			int popCount = 4;
			AudioClip laugh = monsterLaughs[Random.Range(0, monsterLaughs.Length)];
			Tools.MakeSoundObject(GameHandler.instance.max.transform.position, laugh, 200);
			
			// Spreads four particle spawns across the stay phase. With popTime 0.5, delay 1 and
			// stayTime 2, the spacing is (2−0.8)/4 = 0.3, giving calls at 1.5, 1.8, 2.1 and 2.4 s.
			// SpawnParticle does nothing when the monster is hidden.
			for (int i = 0; i < popCount; i ++) Tools.Invoke("SpawnParticle", popTime+delay+i*((stayTime-0.8f)/popCount), gameObject);
		}
	}
}
