using UnityEngine;

/// <summary>
/// This behaviour has no effect.
/// </summary>
public class PinballGimmik : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
