/*
 * Calls ShowPen when the assigned target transform enters this trigger, and draws an editor icon
 * at the object's position.
 */
using UnityEngine;

public class BasicTriggerScript : MonoBehaviour 
{

    public Transform target;


    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        
    }


    void OnTriggerEnter(Collider other)
    {
        // Compares transforms, so only the target's own collider counts, not its children's.
        if(other.transform == target)
            ShowPen();
    }

    public void HidePen()
    {
        
    }

    public void ShowPen()
    {
        
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "Camera Shift.tif");
    }

}
