/*
 * Draws a two-point rope from this object vertically to the wheel's height and repeats its texture
 * once per 10 units of rope, so 30 units gives scale 3. Each frame it also turns the wheel by the
 * negated Z angular velocity of the gear's rigidbody.
 */
using UnityEngine;

public class PulleyRopeAndWheel : MonoBehaviour {
	
	public LineRenderer lr;
	
	public GameObject wheel;
	public GameObject gear;
	// Use this for initialization
	void Start () {
		
		
		lr.SetVertexCount(2);
		lr.SetPosition(0, this.transform.position);
		lr.SetPosition(1, new Vector3(transform.position.x, wheel.transform.position.y));
	}
	
	// Update is called once per frame
	void Update () {
		lr.SetPosition(0, this.transform.position);
		
		Vector3 pos = new Vector3(transform.position.x,wheel.transform.position.y);
		lr.SetPosition(1,pos);
		
		float distance = Vector3.Distance(transform.position,pos);
		
		renderer.material.SetTextureScale("_MainTex", new Vector2(distance*0.1f,1f));
		
		wheel.transform.Rotate(new Vector3(0f,0f, -gear.rigidbody.angularVelocity.z));
	}
}
