/*
 * Reacts to the target object, max by default, entering or leaving this trigger. On entry the
 * linked spawner either spawns once or, with singleSpawn off and enableAutospawn on, switches to
 * auto spawning. On exit auto spawning is switched off, and with killSpawns set KillSpawnedObjects
 * is invoked on the spawner after two seconds.
 */
using UnityEngine;

// Callable though triggers ***** ( set target in editor )

public class SpawnTrigger : MonoBehaviour
{

    public GameObject target;
    
    public ObjectSpawner linkedSpawner;
    public bool killSpawns;

    public bool enableAutospawn;

    public bool singleSpawn = true;


    // Use this for initialization
    void Start()
    {
        if(target == null)
            target = GameHandler.instance.max;
    }

    void OnTriggerEnter(Collider victim)
    {
        // Each callback falls back to max again, so a target that is still null here is replaced
        // before comparing.
        if(target == null)
            target = GameHandler.instance.max;
        if (victim.gameObject == target) //if it is the target object
        {
            if(linkedSpawner != null)
            {
                if(singleSpawn)
                    linkedSpawner.Spawn();
                else if(enableAutospawn)
                    linkedSpawner.autoSpawn = true;
            }
        }
    }

    void OnTriggerExit(Collider victim)
    {
        if(target == null)
            target = GameHandler.instance.max;
		
        if (victim.gameObject == target) //if it is the target object
        {
            if(linkedSpawner != null)
            {
                // Auto spawning is switched off on exit whenever singleSpawn is off, even if
                // enableAutospawn was never set.
                if(!singleSpawn)
                    linkedSpawner.autoSpawn = false;

                if(killSpawns)
                {
                    // The delayed call goes to the spawner's object, where KillSpawnedObjects is
                    // looked up by name.
                    Tools.Invoke("KillSpawnedObjects", 2.0f, linkedSpawner.gameObject); 
                }
            }
        }
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "Trigger Icon.tif");
    }
}
