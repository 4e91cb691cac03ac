using UnityEngine;

public class DestroyTrigger : MonoBehaviour {
	

	public UnityEngine.Object[] destroyList;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider victim) 
	{
		// Contact by anything else also consumes the trigger without destroying the list.
		if (victim.gameObject == GameHandler.instance.max) 
		{
			for (int i = 0; i < destroyList.Length; i++)
			{
				Destroy (destroyList[i]);
			}
		}

		// Removes only this component, so the trigger works once.
		Destroy (this);
	}
}
