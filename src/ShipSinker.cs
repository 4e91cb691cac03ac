/*
 * Scripted ship event. When max touches the ship while it is afloat, the monster's sequence begins
 * and the camera looks at the cannonball. The cannon fires three seconds later, and the ship sinks
 * five seconds after that. SinkShip plays a sound, moves and shakes the camera, and sets
 * isSinking, after which Update tilts the ship toward sinkRotation. Then the camera follows the
 * monster while it exists. Once the monster is gone, the ship destroys itself and the camera
 * scroller is told to return to max.
 */
using UnityEngine;

public class ShipSinker : MonoBehaviour
{
	public GameObject monster;
	public GameObject sinkingShip;
	public GameObject cannonBall;
	public GameObject watchSinkingShip;
	
	public AudioClip sinkingShipSound;
	
	public float sinkRotation;
	public float rotationTime;
	
	private bool isSinking;
	private float rotatedUntilNow;
	private float rotationSpeed;
	
	public GameObject pickupHolder;
	
	private CameraScroller cs;
	private CameraTargetAttributes cta;
	
	private bool isAfloat = true;


    // Use this for initialization
    void Start()
    {
		cs = GameHandler.instance.camScroller;
		cta = (CameraTargetAttributes)GetComponent(typeof(CameraTargetAttributes));
		
		// Degrees per second, for example sinkRotation 30 over rotationTime 3 gives 10 per second.
		rotationSpeed = sinkRotation / rotationTime;
    }

    // Update is called once per frame
    void Update()
    {
		if(isSinking)
		{
			// Compares magnitudes so a negative sinkRotation tilts the other way and still ends.
			if(Mathf.Abs(rotatedUntilNow)<Mathf.Abs(sinkRotation))
			{
				// No rotation while the game is paused.
				if(Time.timeScale==0)
					return;
					
				float stamp = rotationSpeed*Time.deltaTime;
				sinkingShip.transform.Rotate(Vector3.forward * rotationSpeed * Time.deltaTime);
				// Progress is read back from the actual Z angle rather than summed, and angles
				// above 180 are mapped to negatives: 350 becomes -10, so a negative tilt measures
				// correctly.
				rotatedUntilNow = sinkingShip.transform.eulerAngles.z;
				
				if(rotatedUntilNow > 180)
					rotatedUntilNow -= 360;
			}
			else if(monster!=null)
			{
				// Runs every frame while the monster exists, re-targeting the camera and
				// activating the pickups each time.
				cs.SetTarget(monster.transform);
				cs.SetTargetAttributes(cta);
				
				pickupHolder.gameObject.SetActiveRecursively(true);
			}
			else //don't wait for max to eat it
			{
				isSinking = false;
				isAfloat = false;
				
				// Invoked on the scroller's object because this object is destroyed on the next
				// line.
				Tools.Invoke("SetMaxAsTarget", 0.8f, cs.gameObject);
				
				Destroy(gameObject);
			}
		}
    }
	
	public void LookAtCannonBall()
	{
		if(!cannonBall)
			return;

		cs.SetTarget(cannonBall.transform);
        cs.SetTargetAttributes(cta);
		
		Tools.Invoke("FireCannon", 3.0f, gameObject);
	}
	
	public void FireCannon()
	{
		cannonBall.active=true;
		
		Tools.Invoke("SinkShip", 5.0f, gameObject);
		
		pickupHolder.gameObject.SetActiveRecursively(false);
	}
	
	public void SinkShip()
	{
		GameObject ssSoundGO = new GameObject("sinkingshipSound");
		ssSoundGO.AddComponent(typeof(AudioSource));
		ssSoundGO.audio.clip = sinkingShipSound;
		ssSoundGO.audio.loop = false;
		ssSoundGO.audio.Play();

		
		cs.SetTarget(watchSinkingShip.transform);
        cs.SetTargetAttributes((CameraTargetAttributes)watchSinkingShip.GetComponent(typeof(CameraTargetAttributes)));
		
		isSinking = true;
		
		cs.ShakeCamera(2.0f, 1.0f);
	}

	public void OnTriggerEnter(Collider col) 
	{
		//if we run into max
		if (col.gameObject == GameHandler.instance.max && isAfloat == true)
		{
			((MonsterDummyScript)monster.GetComponent(typeof(MonsterDummyScript))).BeginSequence();
			LookAtCannonBall();
		}
		
    }
	
}
