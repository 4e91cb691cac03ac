using UnityEngine;

public class Pulsator : MonoBehaviour {
	
	Material ma;
	
	float stXscale;
	float stYscale;
	float stZscale;
	
	float stXpos;
	float stYpos;
	float stZpos;
	
	float xMod;
	float yMod;
	
	float wobbliness = 0.1f;
	float wobbleSpeed = 0.03f;
	
	float texScale = 1;
	
	// Use this for initialization
	void Start () {
		stXscale = transform.localScale.x;
		stYscale = transform.localScale.y;
		stZscale = transform.localScale.z;
		
		stXpos = transform.position.x;
		stYpos = transform.position.y;
		stZpos = transform.position.z;
		
		ma = renderer.material;
		cnt = UnityEngine.Random.Range(0,100);
	}
	
	/// <summary>
	/// A random start phase, an int from 0 to 99 drawn at Start, so instances do not wobble in step.
	/// </summary>
	float cnt;
	
	void FixedUpdate () {
		// yMod is applied before it is recomputed, so each tick uses the previous tick's value.
		transform.localScale = new Vector3(stXscale, stYscale, stZscale + yMod);
		
		// Position is rebuilt from the start values every tick, which undoes any other movement. A
		// wobbliness of 0.1 moves it up to ±1 unit in y.
		transform.position = new Vector3(stXpos,stYpos + yMod * 10,stZpos);
		
		yMod = Mathf.Sin(cnt) * wobbliness;
		
		cnt += wobbleSpeed;
		
	}
}
