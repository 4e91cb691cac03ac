/*
 * Every frame, places this object halfway between the pen tip and the monster, aims it at the
 * monster, stretches inkGraphic to their distance and scrolls its texture by rainSpeed to animate
 * the flow. Start caches the pen and monster from GameHandler, and Update relies on the monster
 * reference.
 */
using UnityEngine;

/// <summary>
/// this script sits on an ink-drop-shaped game object
/// and draws a line between the pen and the monster
/// that steals the player's ink.
/// </summary>
public class InkToMonsterStreamScript : MonoBehaviour{
	ParticleEmitter emitter;
	public Transform inkGraphic;
	private float lastTime;
	private float streamLength;
	
	private Pen pen;
	private MonsterStealingInkScript monster;
	
	private float oldLength;
	public float rainSpeed;
	
	public void Start(){
		pen = GameHandler.instance.penScript;
		monster = GameHandler.instance.monsterStealingInk;
	}
	
	void Update(){
		Vector3 penPos = GameHandler.instance.penEnd.transform.position;
		Debug.DrawLine(monster.transform.position, penPos);
		
		Vector3 direction = monster.transform.position - penPos;
		// Dropping z measures length in the XY plane, and the midpoint keeps the pen's z.
		direction.z = 0;
		streamLength = direction.magnitude;
		// The graphic's Y scale is one tenth of the distance while the texture tiles once per
		// unit. At a distance of 20, localScale.y is 2 and the tiling x is 20.
		inkGraphic.localScale = new Vector3(transform.localScale.x, streamLength*0.1f, transform.localScale.z) ;
		inkGraphic.renderer.material.SetTextureScale("_MainTex", new Vector2(streamLength, inkGraphic.renderer.material.mainTextureScale.y));
		// The offset builds up by rainSpeed times deltaTime, so scrolling stops when timeScale is
		// 0.
		inkGraphic.renderer.material.SetTextureOffset("_MainTex", new Vector2(inkGraphic.renderer.material.mainTextureOffset.x + rainSpeed * Time.deltaTime, inkGraphic.renderer.material.mainTextureOffset.y));	
		
		transform.position = penPos + direction*0.5f;
		// Vector3.back serves as the up vector for the look rotation.
		transform.LookAt(penPos + direction, Vector3.back);
	}
}
