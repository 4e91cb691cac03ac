using UnityEngine;

/// <summary>
/// Holds joint and rigidbody arrays for other scripts to read.
/// </summary>
public class ActivityInfoHolder : MonoBehaviour 
{

    public Joint[] jointArr;
    public Rigidbody[] connectionArr;
    

    // Use this for initialization
    void Start()
    {
        
    }

}
