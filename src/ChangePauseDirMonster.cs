/*
 * Sets the main texture's horizontal scale to the parent TheMonster's dir every frame, so a
 * negative dir mirrors the sprite.
 */
using UnityEngine;

public class ChangePauseDirMonster : MonoBehaviour {
	
	TheMonster monster;

	void Start () {
		monster = (TheMonster)transform.parent.GetComponent(typeof(TheMonster));
	}
	
	// Update is called once per frame
	void Update () {
		renderer.material.SetTextureScale("_MainTex", 
				new Vector2(monster.dir,1));
	}
}
