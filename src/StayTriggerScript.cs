/*
 * Counts qualifying colliders inside the trigger and sets activated once the count reaches
 * triggerThreshold while something stays inside. After that, with sendMessageOnTrigger on, Update
 * sends messageString to messageReciever every frame. With useTarget on, only the target transform
 * qualifies; otherwise it is any non-kinematic rigidbody carrying a Drawing or ObjectAttributes.
 * activated is only ever set to true here.
 */
using UnityEngine;

public class StayTriggerScript : MonoBehaviour
{
	public bool activated;

    public Transform target;
	
	public bool useTarget;

    public bool sendMessageOnTrigger;
    public Component messageReciever;
    public string messageString;

	public int triggerCount;
	public int triggerThreshold = 1;


    // Use this for initialization
    void Start()
    {
        // Without a target the trigger counts loose drawings and objects instead.
		if (!target)
        {
            useTarget = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Sent on every frame, not once, for as long as activated stays set.
        if(activated && sendMessageOnTrigger)
        {
            messageReciever.SendMessage(messageString);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(useTarget)
        {
            if (other.transform == target)
            {
                triggerCount ++;
            }
        }
        else
        {
			// Kinematic bodies are ignored.
			if(other.attachedRigidbody.isKinematic)
				return;
			
			
			// Components are looked up on the rigidbody's object, so child colliders of a drawing
			// count for that body.
			Component drawing = other.attachedRigidbody.gameObject.GetComponent(typeof(Drawing));
			Component attributes = other.attachedRigidbody.gameObject.GetComponent(typeof(ObjectAttributes));
			if (drawing != null || attributes != null)
            {
                // A body with several colliders in the trigger adds one count per collider.
                triggerCount ++;
            }
        }
       
    }

    void OnTriggerStay(Collider other)
    {
        // Activation waits for a stay callback after the count is reached, not the entry itself.
        if (triggerCount >= triggerThreshold)
        {
            activated = true;
        }

    }

    void OnTriggerExit(Collider other)
    {
        // Only objects that are counted on entry are taken off the count.
        if (useTarget ? other.transform == target : !other.attachedRigidbody.isKinematic
            && (other.attachedRigidbody.GetComponent(typeof(Drawing)) != null || other.attachedRigidbody.GetComponent(typeof(ObjectAttributes)) != null))
        {
            // Exit uses the same tests as entry, so the count returns to its earlier value.
            triggerCount --;
        }
    }


    public void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "Trigger Icon.tif");
    }

}
