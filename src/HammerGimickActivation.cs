using UnityEngine;

public class HammerGimickActivation : MonoBehaviour {

    public float force;	
	/// <summary>
	/// These are inspector-set references only. This component has no behaviour of its own.
	/// </summary>
	Vector3 pushForce;
	public GameObject pushCounter;
	public GameObject particleSystem;
	GameObject particleSys;
	public GameObject dustParticleSystem;
	GameObject particleSysDust;
	
	
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	

	}

	

}
