/*
 * Keeps the collider solid only while the z rotation is within 10 degrees of 0 or 180, and a
 * pass-through trigger otherwise.
 */
using UnityEngine;

public class OnlyActiveWhenHorizontal : MonoBehaviour 
{
	private void Start ()
	{
	}
	
	private void Update ()
	{
		if ((transform.rotation.eulerAngles.z > 350 || transform.rotation.eulerAngles.z < 10) ||
			(transform.rotation.eulerAngles.z > 170 && transform.rotation.eulerAngles.z < 190))
		{
			collider.isTrigger = false;
		}
		else
		{
			collider.isTrigger = true;
		}
	}
}
