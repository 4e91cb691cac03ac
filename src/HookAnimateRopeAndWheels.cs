/*
 * Makes the rope and wheels follow the hook: each frame the rope texture scrolls and both wheels
 * spin in proportion to the hook's horizontal velocity.
 */
using UnityEngine;

public class HookAnimateRopeAndWheels : MonoBehaviour 
{
	
	public GameObject rope;
	
	public GameObject hook;
	
	public GameObject wheel1;
	public GameObject wheel2;
	
	public float ropeModder = 0.0f;
	
	private Vector2 curOffset = Vector2.zero;
	
	public bool invert = false;
	private int inverseDir = 1;
	
	void Start () 
	{	
		if ((int)transform.rotation.eulerAngles.y == 180 )
		{
			inverseDir = -1;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if (GameHandler.instance == null || GameHandler.instance.freezeMode || Time.timeScale == 0)
		{
			return;
		}
		
		int dir = (invert == false ? inverseDir : inverseDir*-1);
		
		// invert reverses only the rope scroll, not the wheels. Example: velocity x 10, deltaTime
		// 0.02, ropeModder 0 and dir 1 lower the offset by 0.03 and turn each wheel by -2 degrees.
		curOffset.x -= 0.15f * (1.0f + ropeModder) * Time.deltaTime * hook.rigidbody.velocity.x * dir;
		rope.renderer.material.SetTextureOffset("_MainTex", curOffset);
		
		wheel1.transform.Rotate(new Vector3(0, 0, -hook.rigidbody.velocity.x * 10 * inverseDir * Time.deltaTime));
		wheel2.transform.Rotate(new Vector3(0, 0, -hook.rigidbody.velocity.x * 10 * inverseDir * Time.deltaTime));
		
	}
}
