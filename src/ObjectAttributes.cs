/*
 * Holds per-object flags and an optional walking sound in public fields; the shown code only
 * stores them.
 */
using UnityEngine;

public class ObjectAttributes : MonoBehaviour {
	public bool noClimb;
	public bool noGrab;
	public bool noHang;
	public bool maxCantMoveMe;
	public bool lockRotOnGrab;
	
	public bool explodeable;
	
	public bool noStandJoint;
	
	public AudioClip walkSound;
	
	public bool carriesHint;
	public bool diasableCrazyPhysics;
	public bool bouncyUnderground;
	
	void Start () {
	}
}
