/*
 * Draws a beam or rain effect toward laserTarget while shoot is on. Each frame, Update linecasts
 * from a point shifted randomly within width and sets a length that grows toward the hit at
 * rainSpeed but drops at once when the hit is closer. It then stretches and scrolls the graphic,
 * places the sparks at the hit, and sends OnTakeDamage to a struck non-kinematic rigidbody.
 * OnActivate, OnBtnDown, OnBtnUp and OnDisable control shoot.
 */
using UnityEngine;

public class RainRaycast : MonoBehaviour 
{
	ParticleEmitter emitter;
	
	public Transform laserGraphic;
	public Transform laserTarget;
	public Transform laserSparks;
	public float laserRange;
	public bool shoot;
	public bool origShoot;
	
	float lastTime;
	
	RaycastHit laserHit;
	
	float laserLength;
	
	int triggerLayerId;
	int drawingsLayerId;
	
	LayerMask layerObstacles;
	
	
	public float width;
	
	float oldLength;
	
	public Vector2 rainSpeedRange;
	Vector2 rainHorizontalSpeedRange;
	
	float rainSpeed;
	float rainHorizontalSpeed;

	public void Start ()
	{
		if (laserGraphic == null)
		{
			Debug.LogError("THE LASER NEEDS A GRAPHIC TO FUNCTION");
		}
		
		if (laserTarget == null)
		{
			Debug.LogError("NO TARGET SET FOR LASER");
		}
		
		
		rainHorizontalSpeed = Random.Range(rainHorizontalSpeedRange.x, rainHorizontalSpeedRange.y);
		rainSpeed = Random.Range(rainSpeedRange.x, rainSpeedRange.y);
		
		triggerLayerId = LayerMask.NameToLayer("Triggers");
		drawingsLayerId = LayerMask.NameToLayer("Drawings");
		
		// Every layer except Triggers, so trigger volumes don't stop the beam.
		layerObstacles = ~(1 << triggerLayerId);
		
		// The linecast never reaches farther than laserRange along local x.
		laserTarget.localPosition = new Vector3(laserRange, 0, 0);
		
		origShoot = shoot;
		
	}
	
	void Update()
	{
		laserGraphic.active = shoot;
		laserSparks.active = shoot;
		
		// Freeze mode stops the beam only when a GameHandler exists.
		if (GameHandler.instance != null)
		{
			if (!shoot || GameHandler.instance.freezeMode)
				return;
		}
		
		Vector3 rndOffset = new Vector3(Random.Range(-width/2, width/2), 0, 0);
		
		// set up the ray
		
		
		
		if (Physics.Linecast(transform.position + rndOffset, laserTarget.position, out laserHit, layerObstacles))
		{
			// get the distance to the hit, and store it in a temp variable
			float thisLength = laserHit.distance;
			
			// Grows gradually: with rainSpeed 1 at 60 fps, each frame adds about 1.17 units,
			// capped at the hit distance.
			if (thisLength < oldLength)
			    laserLength = thisLength;
			else
			{
			    laserLength = oldLength + rainSpeed * Time.deltaTime * 70f;
			    if (laserLength > thisLength)
				    laserLength = thisLength;
			}
			
			oldLength = laserLength;
			
			// scale the graphic over the distance
			laserGraphic.localScale = new Vector3(laserGraphic.localScale.x, laserLength * 0.1f, laserGraphic.localScale.z);
			// The texture tiles once per 96 units of length, while the mesh scales by a tenth of
			// it.
			laserGraphic.renderer.material.SetTextureScale("_MainTex", new Vector2(laserGraphic.renderer.material.mainTextureScale.x, laserLength / 96f));
			laserGraphic.renderer.material.SetTextureOffset("_MainTex", new Vector2(laserGraphic.renderer.material.mainTextureOffset.x + rainHorizontalSpeed * Time.deltaTime, laserGraphic.renderer.material.mainTextureOffset.y + rainSpeed * Time.deltaTime));

			// move the graphic to just between the "gun" and the raycast hit
			laserGraphic.localPosition = Vector3.right * (laserLength * 0.5f);

			// move the sparks...
			laserSparks.localPosition = Vector3.right * thisLength;

			laserSparks.position += rndOffset;

			// Static and kinematic bodies take no damage.
			if (!laserHit.collider.attachedRigidbody || (laserHit.collider.attachedRigidbody && laserHit.collider.attachedRigidbody.isKinematic == true))
			    return;

			laserHit.collider.transform.SendMessage("OnTakeDamage", SendMessageOptions.DontRequireReceiver);
		}
		
			
			
	}
	
	
	public void OnActivate()
	{
		shoot = !shoot;
	}
	
	 /// <summary>
	 /// Restores the shoot state captured at Start.
	 /// </summary>
	 void OnDisable ()
    {
		shoot = origShoot;
		
	}
	
	
	public void OnBtnDown()
	{
		shoot = true;
	}
	
	public void OnBtnUp()
	{
		 shoot = false;
	}
	
	
}
