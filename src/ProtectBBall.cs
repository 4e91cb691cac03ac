/*
 * Keeps the ball inside this object's collider. Each frame that Tools.BoundsIntersect finds no
 * overlap, the ball goes back to where it started, stops, and spawnParticles appear there.
 */
using UnityEngine;

public class ProtectBBall : MonoBehaviour {
	
	public GameObject ball;
	
	public Vector3 origPos;
	
	public GameObject spawnParticles;
	
	// Use this for initialization
	void Start () {
		origPos = ball.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	

		
		// Once the ball is destroyed, this component removes itself.
		if(ball == null){
			Destroy(this);
			return;
		}
		
		if(Tools.BoundsIntersect(ball.collider.bounds,collider.bounds) == false){
			ball.transform.position = origPos;
			ball.rigidbody.velocity = Vector3.zero;
			Instantiate(spawnParticles,origPos,Quaternion.AngleAxis(180,Vector3.forward));
		}
		
	}
}
