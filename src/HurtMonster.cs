/*
 * Looks up a TheMonster component on each object that collides with this one.
 */
using UnityEngine;
public class HurtMonster : MonoBehaviour
{
	private void Start()
	{
	}
	private void OnCollisionEnter(Collision col)
	{
		TheMonster theMonster = (TheMonster)col.gameObject.GetComponent(typeof(TheMonster));
		if (theMonster)
		{
		}
	}
}
