using UnityEngine;

//This class is for copying activity from one mechanism to other mechanisms.
//The inspector linked object tells this script what targets should copy this object
public class CopyActivity : MonoBehaviour {

	public GameObject gameObjectToHandle;

	/// <summary>
	/// Mirrors this object's active state onto the linked object, children included; a null link
	/// does nothing.
	/// </summary>
	private void OnEnable () {

		if (gameObjectToHandle != null) {
			gameObjectToHandle.SetActiveRecursively (true);
		}

	}

	private void OnDisable ()
	{
		if (gameObjectToHandle != null) {
			gameObjectToHandle.SetActiveRecursively (false);
		}
	}

}
