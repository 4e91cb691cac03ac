/*
 * The first time Max enters this trigger, it sends a web request that carries m_id, then latches
 * so it never fires again.
 */
using UnityEngine;

public class CheckpointWWWConnect : MonoBehaviour 
{

	public int m_id;

	public bool m_active;

	public void OnTriggerEnter (Collider luckyBastard) 
	{
		if (m_active)
			return;

		if (GameHandler.instance.max == luckyBastard.gameObject) //is it max?
		{
			// An id of 0 sends no request, but the trigger still latches.
			if(m_id != 0)
			{
				WWW w = new WWW("http://stats.example/stats/?id=" + m_id);
			}
			m_active = true;

		}
	}
}
