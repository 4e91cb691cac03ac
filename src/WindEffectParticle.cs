using UnityEngine;

public class WindEffectParticle : MonoBehaviour {
	
	private float xpos;
	private float ypos;
	private float counter = 1;
	
	public float lifetime = 2;
	// Use this for initialization
	void Start () {
		xpos = transform.position.x;
		ypos = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Moves by fixed amounts each frame, drifting left while bobbing on a cosine and sinking;
		// Z is forced to 0.
		transform.position = new Vector3(xpos,ypos,0);
		
		xpos -= 2;
		
		ypos += Mathf.Cos(counter*0.5f);
		ypos -= 0.5f;
		
		counter += 0.2f;
		
		// counter starts at 1 and rises 0.2 per frame, so the default lifetime of 2 lasts about 6
		// frames.
		if(counter > lifetime){
			Destroy(gameObject);
		}
	}
}
