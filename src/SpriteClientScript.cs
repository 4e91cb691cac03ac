using UnityEngine;

public class SpriteClientScript : MonoBehaviour
{
	public GameObject sM_go;
	public SpriteManager sM;
	
	// Use this for initialization
	void Start ()
	{
		if (sM_go != null)
		{
			// sM_go must carry a SpriteManager component, or sM is null here.
			sM = (SpriteManager)sM_go.GetComponent("SpriteManager");
			sM.AddSprite(this.gameObject, 1, 1, new Vector2(0,0), new Vector2(1,1), false);
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position,"Sprite Client Icon.tif");
	}
}
