/*
 * Registers for the "maxDeath" message in Start; HandleMaxDeath destroys the whole GameObject.
 */
using UnityEngine;

public class DestroyWhenMaxDies : MonoBehaviour {

	void Start () {

		Message.Instance.Listen ("maxDeath", this);

	}

	public void HandleMaxDeath () {

		Destroy (gameObject);

	}

}
