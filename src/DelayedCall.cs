/*
 * Sends a named message with one argument to a target object once delay seconds have passed, then
 * removes itself. With runInFreezeMode the delay counts real time, so it still fires while
 * timeScale is 0.
 */
using UnityEngine;

public class DelayedCall : MonoBehaviour
{
    private float startTime;
    public float delay;
    public GameObject target;
    public string message;
    public Object param;
    public bool runInFreezeMode = true;

    void Start()
    {
        if(runInFreezeMode)
            startTime = Time.realtimeSinceStartup;
        else
            startTime = Time.time;

    }

    void Update()
    {
        float timeNow;
        if (runInFreezeMode)
            timeNow = Time.realtimeSinceStartup;
        else
            timeNow = Time.time;

        if (timeNow >= startTime + delay)
        {
            
            if (target != null && target.active)
            {
                
                target.SendMessage(message, param, SendMessageOptions.DontRequireReceiver);
               
            }
            Destroy(this);
        }
    }


}
