/*
 * Keeps one ink pickup at this point unless SettingsHandler.fullMarker is on. Start registers for
 * maxDeath, and both Start and HandleMaxDeath call Respawn. Respawn instantiates a pickup, turned
 * 180 degrees, as a child only when none exists.
 */
using UnityEngine;

public class InkRespawnScript : MonoBehaviour {

	public GameObject inkPickupPrefab;	

	private GameObject pickup;
	
	// Use this for initialization
	void Start () 
	{
		Message.Instance.Listen("maxDeath", this);
		if (!SettingsHandler.fullMarker)
		    Respawn();
	}
	void Update() {}
  
    public void HandleMaxDeath()
    {
        if (!SettingsHandler.fullMarker)
             Respawn();
    }
    public void Respawn()
    {
		if (pickup == null)
		{
	        pickup = (GameObject)Instantiate(inkPickupPrefab, transform.position, Quaternion.AngleAxis(180, Vector3.up));
			pickup.transform.parent = transform;
		}
    }
}
