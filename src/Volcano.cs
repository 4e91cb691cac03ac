/*
 * Runs a repeating eruption. StartEruption plays a sound, shakes the camera, and hands TheEruption
 * (1.5 s) and itself (eruptInterval) to Tools.Invoke. TheEruption starts the beams and likewise
 * queues debris (0.8 s), rocks (0.5 s) and StopEruption (2 s). FirstTimePan, called from
 * VolcanoTrigger, aims the camera at the volcano, starts the first cycle and queues PanBack to
 * return the camera to max after 3 s. All emitters start off and are stopped on disable.
 */
using UnityEngine;

public class Volcano : MonoBehaviour {

    public GameObject particleBeam;
	public GameObject particleBeamSmall;
	public GameObject particleDebris;
	public GameObject firstTimeTrigger;
	public GameObject rock;
	public GameObject camera;
	public float eruptInterval;
	public int numberOfRocks;

    public int RockLife = 3;

	public Vector3 spawnVelocity;
	public float velocityDeviation;

	private int spawnMove;
	private bool isActive = false;
	
	private CameraScroller cs;
	private Audio audioScript;
	// Use this for initialization
	void Start () {
		// Falls back to the object named CameraPlatform, whose CameraScroller does the panning and
		// shaking.
		if(camera == null)
			camera = GameObject.Find("CameraPlatform");

		cs = (CameraScroller)camera.GetComponent(typeof(CameraScroller));
		audioScript = (Audio)this.GetComponent(typeof(Audio));
		particleBeam.particleEmitter.emit = false;
		particleBeamSmall.particleEmitter.emit = false;
		particleDebris.particleEmitter.emit = false;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(gameObject.active && !isActive)
		{
			isActive = true;
		}
	}

	public void FirstTimePan() {
		cs.target = gameObject.transform;
		StartEruption();
		Tools.Invoke("PanBack", 3f, gameObject);
	}

	public void PanBack() {
		cs.target = GameHandler.instance.max.transform;
	}

	public void StartEruption() {
		audioScript.PlaySound();
		cs.ShakeCamera(2f,1f);
		Tools.Invoke("TheEruption",1.5f,gameObject,false);
		Tools.Invoke("StartEruption",eruptInterval,gameObject,false);
	}


    public void TheEruption() {

			if (particleBeam != null)
			{
				particleBeam.particleEmitter.emit = true;
			}
			if (particleBeamSmall != null)		
			{       particleBeamSmall.particleEmitter.emit = true;
            }
			
		Tools.Invoke("MakeDebris",0.8f, gameObject);
		Tools.Invoke("SpawnRocks",0.5f, gameObject);
		Tools.Invoke("StopEruption",2f, gameObject);    
	}

    public void SpawnRocks()
    {
        for (int i = 0; i < numberOfRocks; i++)
        {
            // Rocks are stacked 10 units apart above the volcano, rock i at y + 10i; spawnMove
            // returns to 0 after the loop.
            Vector3 rockPos = new Vector3(transform.position.x, transform.position.y + spawnMove, 0);
            GameObject newRock = (GameObject)Instantiate(rock, rockPos, Quaternion.identity);
            
            spawnMove = spawnMove + 10;
            VolcanoStone stone = (VolcanoStone)newRock.GetComponent(typeof(VolcanoStone));
            // Each rock gets this volcano's count of hits before it breaks.
            stone.rockLife = RockLife;
            // Each axis gets an offset uniform in plus or minus velocityDeviation/2, so a
            // deviation of 20 adds between -10 and 10 to spawnVelocity.
            float XRocks = Random.Range(0f, velocityDeviation) - (velocityDeviation / 2);
            float YRocks = Random.Range(0f, velocityDeviation) - (velocityDeviation / 2);

            // dump the vector deviation velocity into it
            Vector3 eachRockDeviance = new Vector3(XRocks, YRocks, 0f);
            newRock.rigidbody.velocity = spawnVelocity + eachRockDeviance;
        }
        spawnMove = 0;
    }

    public void StopEruption() {
		
			if (particleBeam != null)
			{
				particleBeam.particleEmitter.emit = false;
			}
			if (particleBeamSmall != null)		
			{				particleBeamSmall.particleEmitter.emit = false;
            }


        particleDebris.particleEmitter.emit=false;
   			
	}

    public void MakeDebris() {
		particleDebris.particleEmitter.emit=true;
	}
	

	void OnDisable() {
		StopEruption();
	}

	public void OnDrawGizmos () {
		Gizmos.DrawIcon (transform.position, "Plus Icon.tif");
	}
}
