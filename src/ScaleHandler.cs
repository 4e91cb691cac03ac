/*
 * Moves two pans, LS and RS, in opposite vertical directions while one WeightHandler outweighs the
 * other by more than threshold. speed ramps by 0.01 per physics step, up to MAX_SPEED either way.
 * When the weights are even, the pans can ease back toward equal height.
 */
using UnityEngine;

public class ScaleHandler : MonoBehaviour {

    public WeightHandler leftScale;
    public WeightHandler rightScale;

    public Transform LS;
    public Transform RS;

    private float speed;
    public float MAX_SPEED = 0.2f;
    public bool returnToCenter;
    public float threshold = 0.25f;
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () 
    {
        // Example: left 3, right 2, threshold 0.25 gives a difference of 1, so speed rises by 0.01
        // a step to 0.2, lowering LS. A speed left negative from before keeps the pans moving the
        // old way until it crosses zero.
        if (leftScale.weight - rightScale.weight > threshold)
        {
            speed+= 0.01f;
            if (speed>= MAX_SPEED)
                speed=MAX_SPEED;
            LS.transform.position -= Vector3.up * speed;
            RS.transform.position += Vector3.up * speed;
        }
        else if (rightScale.weight - leftScale.weight > threshold)
        {
            speed-=0.01f;
            if (speed<=  -MAX_SPEED)
                speed=-MAX_SPEED;
            LS.transform.position -= Vector3.up * speed;
            RS.transform.position += Vector3.up * speed;
        }
        else
        {
            if (returnToCenter)
            {
                // The stop test uses the WeightHandlers' own transforms, while the direction below
                // uses LS and RS.
                if (Mathf.Abs(leftScale.transform.position.y - rightScale.transform.position.y)<1)
                {
                    speed = 0;
                    return;
                }

                if (LS.transform.position.y < RS.transform.position.y)
                {
                    speed+=0.01f;
                    if (speed>= MAX_SPEED)
                        speed=MAX_SPEED;
                    LS.transform.position += Vector3.up * speed;
                    RS.transform.position -= Vector3.up * speed;
                }
                else if (LS.transform.position.y > RS.transform.position.y)
                {
                    speed-=0.01f;
                    if (speed<= -MAX_SPEED)
                        speed=-MAX_SPEED;
                    LS.transform.position += Vector3.up * speed;
                    RS.transform.position -= Vector3.up * speed;
                }
                else
                {
                    // Equal heights move nothing; they only bring speed back toward zero by 0.01.
                    if (speed<0)
                    {
                        speed+=0.01f;
                    }
                    else if (speed>0)
                    {
                        speed-=0.01f;
                    }
                }
                    
            }
            else
            {
                // Without returnToCenter, the pans stay where they are.
                speed = 0;
            }
        }
	}



}
