using UnityEngine;

/// <summary>
/// Max must poses a special hat in order to reach the END goal.
/// </summary>
public class CheckpointTrigger : MonoBehaviour 
{
	
	private float nothing;
	
	public bool m_active;
	public Material activeMat;
	public Vector3 sp;
	public GameObject sign;
	public GameObject target;

	public GameObject particleSystem;
	public GameObject confetti;
	public GameObject splash;

	public Material passed;
	public Material passed_sketch;

	private bool notMax = true;

	// ----------------------------
	// Monster stealing ink hack
	// ----------------------------
	public bool showInkSuckingMonster = true;

	// Use this for initialization
	void Start () {

		// ----------------------------
		// Castle Checkpoint reached
		// ----------------------------
		if (!GameHandler.instance.checkPointMade)
		{
			// The flag lives on the shared GameHandler, so only the first checkpoint to start in
			// the scene plays the effects.
			GameHandler.instance.checkPointMade = true;
			// Spark effects
			if (particleSystem != null) {
				GameObject spark = Instantiate (particleSystem, transform.position, transform.rotation) as GameObject;
				// Each effect is removed 5 seconds after it was made, so it has time to play.
				Destroy (spark, 5f);
			}
			
			// Confetti effects
			if (confetti != null) {
				GameObject conf = Instantiate (confetti, transform.position, transform.rotation) as GameObject;
				Destroy (conf, 5f);
			}

			// Splash effects
			if (splash != null) {
				GameObject splashObj = Instantiate (splash, transform.position, transform.rotation) as GameObject;
				Destroy (splashObj, 5f);
			}
		}
		

		// Needs a child named "SpawnPoint"; the respawn position sits one unit below it.
		sp = transform.FindChild ("SpawnPoint").position + Vector3.down;

	}
	
	public void OnTriggerEnter (Collider luckyBastard) 
	{
		// m_active makes the checkpoint fire only once.
		if (m_active)
			return;

		if (GameHandler.instance.max == luckyBastard.gameObject) //is it max?
		{
			// ----------------------------
			// Castle Checkpoint reached
			// ----------------------------
			if(GameHandler.instance.monsterStealingInk != null)
				GameHandler.instance.monsterStealingInk.StartSequence(showInkSuckingMonster);
			else
				Debug.Log ("NO MONSTER STEALING INK");

			GameHandler.instance.score.CheckPointReached(this);

			if (audio != null)
				audio.Play();

			// Set before the spawn point changes, so further contacts are ignored.
			m_active = true;

			// Later respawns use this checkpoint's position.
			GameHandler.instance.spawnPoint = sp;
			
			RotationTween rot = (RotationTween)gameObject.AddComponent(typeof(RotationTween));
			rot.duration = 5f;
			rot.rotationAxis = Vector3.up;
			rot.startRot = 0f;
			// 3780 degrees is ten and a half turns over 5 seconds.
			rot.targetRot = 3780f;
			rot.StartTween();
			
			// nothing is a float that is never assigned, so the message carries 0.
			Message.Instance.Send ("feedback", "CheckpointFeedback", nothing);
			Message.Instance.Send ("score", "CommitPickups", this);

		}
	}

	public void MakeSplash() {
		// Offset 50 units up and 50 left of the checkpoint; AngleAxis of 0 degrees is no rotation.
		Instantiate (splash, transform.position + Vector3.up * 50f + Vector3.left * 50f, Quaternion.AngleAxis(0f, Vector3.up));
	}
	
	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "Flag Icon.tif");		
	}
	
}
