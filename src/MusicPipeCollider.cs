using UnityEngine;

public class MusicPipeCollider : MonoBehaviour {
	
	public GameObject organ;
	public int pipeNumber;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter( Collision col ) {
		// Forwards every collision with this pipe's index, so the organ must have a PipeHit
		// handler.
		organ.SendMessage("PipeHit",pipeNumber);
	}
}
