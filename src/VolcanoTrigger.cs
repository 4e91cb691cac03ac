/*
 * Starts the volcano's first pan the first time max enters this trigger. While the Volcano's
 * active flag is false, it returns early and leaves firstTime set, so a later entry can try again.
 */
using UnityEngine;

public class VolcanoTrigger : MonoBehaviour {
	
	public GameObject parentGO;
	private bool firstTime = true;
	
	void OnTriggerEnter(Collider other) {

		if ( (other.gameObject == GameHandler.instance.max  ) && firstTime) {
						Volcano volcano = (Volcano)parentGO.GetComponent(typeof(Volcano));
			if (!volcano.active)
							return;
						volcano.FirstTimePan ();
						firstTime = false;
				}
	}
}
