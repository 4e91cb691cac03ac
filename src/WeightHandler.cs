/*
 * Each physics step, records in weight how far the object has sunk below its starting local
 * height.
 */
using UnityEngine;

public class WeightHandler : MonoBehaviour { 
	
	public float weight;
	private float origPos;
	
	public GameObject platform;
	
	// Use this for initialization
	void Start () {
		origPos = transform.localPosition.y;
		
	}
	
	void FixedUpdate () {
		weight = origPos - transform.localPosition.y ;
	}
}
