/*
 * Sets isTriggered when the game's max object enters; nothing here clears it.
 */
using UnityEngine;

public class MonsterTrigger : MonoBehaviour {
	public bool isTriggered;
	void Awake()
	{
	}

	void OnTriggerEnter(Collider col)
	{
		if(GameHandler.instance != null && col.gameObject == GameHandler.instance.max)
			isTriggered = true;
	}
}
