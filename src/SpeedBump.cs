/*
 * Holds speed bump vector settings. With resetWhenMaxDies set it registers for maxDeath, and
 * HandleMaxSpawn clears alreadyUsed on one-time bumps so they work again.
 */
using UnityEngine;




public class SpeedBump : MonoBehaviour 
{
	
	public bool changeToNewVector;	
	public Vector3 newVector;
	public  bool modifyOriginalVector;	
	public Vector3 modVector;
	public Vector3 origVector;
	
	public bool oneTime = true;
	public bool alreadyUsed = false;
	
	public bool resetWhenMaxDies;

	void Start()
	{
		if (resetWhenMaxDies)
		    Message.Instance.Listen("maxDeath", this);
	}
	
	public void HandleMaxSpawn()
	{
		if (oneTime)
			alreadyUsed = false;
	}
	
	
		
	
}
