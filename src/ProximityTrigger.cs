/*
 * Every frame, finds colliders within triggerRange and sends OnProximityToMax to the rigidbody
 * object each belongs to: the collider's own object, or failing that its direct parent. Receivers
 * are optional, and an object with several colliders in range gets the message once per collider.
 */
using UnityEngine;

public class ProximityTrigger : MonoBehaviour 
{

    public float triggerRange = 500;


    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        Collider[] colsInRange;
        colsInRange = Physics.OverlapSphere(transform.position, triggerRange);
        

        foreach (Collider col in colsInRange)
        {
            // The parent is checked only when the collider's own object has no rigidbody; deeper
            // ancestors are not searched.
            if(col.gameObject.rigidbody != null)
            {
                col.gameObject.SendMessage("OnProximityToMax", SendMessageOptions.DontRequireReceiver);
            }
            else if (col.transform.parent!=null)
            {
                if(col.transform.parent.rigidbody != null)
                    col.transform.parent.gameObject.SendMessage("OnProximityToMax", SendMessageOptions.DontRequireReceiver); 
            }
        }
    }

}
