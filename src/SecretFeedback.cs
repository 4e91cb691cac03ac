/*
 * Counts a newly found secret on Score when spawned and shows the count on its child ChangeText.
 * It first shows the old value; CountToggleDelay, whose name is handed to Tools.Invoke with
 * waitForTime, then shows the new one.
 */
using UnityEngine;

public class SecretFeedback : MonoBehaviour 
{
	private ChangeText 			text;

	private Score 				score;
	
	public AudioClip			countClip;
	
	public GameObject			prefab;
	
	public float				waitForTime = 20.0f;

	private void Start () 
	{
		score = GameHandler.instance.score;
	
		score.secrets++;
	
		text = (ChangeText)transform.GetComponentInChildren(typeof(ChangeText));
		
		// For the first of four secrets this shows 0/4, and CountToggleDelay later shows 1/4.
		text.text = ((score.secrets-1) + "/" + score.maxSecrets);
		Tools.Invoke("CountToggleDelay", waitForTime, gameObject);
		
		Message.Instance.Listen("maxDeath", this);
	}
	
	public void CountToggleDelay()
	{
			
		text.text = (score.secrets + "/" + score.maxSecrets);
	}
	
	private void OnDisable()
	{
		this.StopAllCoroutines();
	}

	public void HandleMaxDeath()
	{
		this.StopAllCoroutines();
		if (score.secretsNameArr.Count == 0)
		{
			return;
		}
	}
	
	private void MakeNewSecret(string _name)
	{
		GameObject go = (GameObject)Instantiate(prefab, transform.position, Quaternion.AngleAxis((180), Vector3.up));
		go.name = _name;
	}
}
