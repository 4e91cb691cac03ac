using UnityEngine;

/// <summary>
/// Destroys the object after lifeTime physics steps, not seconds.
/// </summary>
public class TimedDestruction : MonoBehaviour 
{
    
    public float lifeTime;
    private int counter;


    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Destruction happens once counter passes lifeTime, so lifeTime = 50 survives about 51
        // steps.
        if(counter >lifeTime)
        {
            Destroy(gameObject);
        }

        counter ++;
    }
}
