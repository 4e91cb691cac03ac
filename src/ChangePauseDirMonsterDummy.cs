/*
 * Does the same mirroring, but reads dir from the parent MonsterDummyScript every frame.
 */
using UnityEngine;

public class ChangePauseDirMonsterDummy : MonoBehaviour {
	
	MonsterDummyScript monster;

	void Start () {
		monster = (MonsterDummyScript)transform.parent.GetComponent(typeof(MonsterDummyScript));
	}
	
	// Update is called once per frame
	void Update () {
		renderer.material.SetTextureScale("_MainTex", 
				new Vector2(monster.dir,1));
	}
}
