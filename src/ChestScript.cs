using UnityEngine;

public class ChestScript : MonoBehaviour 
{
	/// <summary>
	/// Index into PirateHeadGimick's three chest slots, so it must be 0 to 2.
	/// </summary>
	public int id;
	
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
