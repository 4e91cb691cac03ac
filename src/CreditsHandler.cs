/*
 * Scrolls this object upward by scrollSpeed on each physics step once waitTime has passed. It
 * calls Exit when it passes a height limit or, outside the outro, on a skip input. Exit runs once
 * because of doneScrolling; outside the outro it has Transition fade out and then call LoadMenu.
 */
using UnityEngine;

public class CreditsHandler : MonoBehaviour {

	public float waitTime; //initial delay
	public float scrollSpeed = 0.15f;
	
	public bool inOutro;
	
	public bool doneScrolling;
	

	// Use this for initialization
	void Awake () {
	}
	
	void Start()
	{
		if(Transition.instance != null && !inOutro)
		{
			Transition.instance.TransIn();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(inOutro)
			return;
		
		if(
			Input.GetKeyUp(KeyCode.Escape) || 
			Input.GetButtonUp("Push/Pull") || 
			Input.GetMouseButton(0)
			)
		{
			Exit();
		}

	}
	
	void FixedUpdate()
	{
		if(Time.timeSinceLevelLoad > waitTime)
			transform.position += Vector3.up * scrollSpeed;
		
		
		// End height is 918 for standalone credits and 1244 in the outro, where OutroHandler reads
		// doneScrolling.
		if(transform.localPosition.y > 918 && !inOutro)
			Exit();
		
		if(transform.localPosition.y > 1244 && inOutro)
			Exit();
	}
	
	private void Exit()
	{
		if(doneScrolling)
			return;
		doneScrolling = true;
		
		
		//load menu
		if(!inOutro)
		{
			Transition.instance.TransOut("LoadMenu", gameObject);
		}
	}
	
	public void LoadMenu()
	{
		Application.LoadLevel(1);
	}
}
