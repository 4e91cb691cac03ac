/*
 * Turns the particle emitter on in OnBtnDown and off through HandleMaxSpawn; Start registers this
 * object for "maxDeath" messages.
 */
using UnityEngine;

public class ToxicWasteActivator : MonoBehaviour 
{
    public GameObject particleSystem;

    // Use this for initialization
    void Start()
    {
        Message.Instance.Listen("maxDeath", this);
    }

    public void HandleMaxSpawn()
    {
        ResetMe();
    }

    void ResetMe()
    {
        particleSystem.particleEmitter.emit = false;
    }


    public void OnBtnDown()
    {
        particleSystem.particleEmitter.emit = true;
    }
    
}
