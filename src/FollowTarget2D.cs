/*
 * Places the object at a target's position plus offsets, both in play mode and, through
 * ExecuteInEditMode, in the editor. In play mode, Start can swap in GameHandler's own object or
 * max as the target, and both Update and LateUpdate then set the position. In the editor,
 * LateUpdate can also find objects named Camera or Max, while Update uses only an assigned target.
 */
using UnityEngine;

[ExecuteInEditMode]

public class FollowTarget2D : MonoBehaviour {
	
	public Transform target;
	
	public float xOffset = 0f;
	public float yOffset = 0f;
	public float zOffset = 0f;
	
	public bool followOnY = true;
	public bool followOnZ = false;
	
	/// <summary>
	/// None leaves target as assigned. Camera and Max pick a target in Start during play, or by
	/// object name in LateUpdate in the editor.
	/// </summary>
	public enum Target {None, Max, Camera};
	public Target defaultTarget = Target.None;
	
	public bool useUpdate;
	
	// Use this for initialization
	void Start () {
		if (Application.isPlaying) {
			// A defaultTarget other than None replaces any target set in the inspector.
			if(defaultTarget == Target.Camera){
				target = GameHandler.instance.gameObject.transform;
			}
			if(defaultTarget == Target.Max){
				target = GameHandler.instance.max.transform;
			}
		}
	}
	
	void LateUpdate () {
		// LateUpdate runs after every Update, so this placement also sees target moves made in
		// Update this frame.
		if (Application.isPlaying) {
			if (target == null) {
				return;
			}
			// followOnZ is checked first and follows all three axes, while followOnY alone keeps
			// the object's own z.
			if(followOnZ){
				transform.position = new Vector3(target.position.x+xOffset, target.position.y+yOffset, target.position.z+zOffset);
			}
			else if(followOnY){
				transform.position = new Vector3(target.position.x+xOffset, target.position.y+yOffset, transform.position.z);
			}
			else if(followOnY && followOnZ){
				transform.position = new Vector3(target.position.x+xOffset, target.position.y+yOffset, target.position.z+zOffset);
			}
			else{
				transform.position = new Vector3(target.position.x+xOffset, transform.position.y+yOffset, transform.position.z+zOffset);
			}
		}
		else{
			Transform t = null;
			if(defaultTarget == Target.Camera){
				t = GameObject.Find("Camera").transform;
			}
			if(defaultTarget == Target.Max){
				t = GameObject.Find("Max").transform;
			}
			// An assigned target wins over the one found by name.
			if(target != null){
				t = target;
			}
			if(t == null){
				return;
			}
			if(followOnZ){
				transform.position = new Vector3(t.position.x+xOffset, transform.position.y+yOffset, t.position.z+zOffset);
			}
			else if(followOnY){
				transform.position = new Vector3(t.position.x+xOffset, t.position.y+yOffset, transform.position.z);
			}
			else if(followOnY && followOnZ){
				transform.position = new Vector3(t.position.x+xOffset, t.position.y+yOffset, t.position.z+zOffset);
			}
			else{
				transform.position = new Vector3(t.position.x+xOffset, transform.position.y+yOffset, transform.position.z+zOffset);
			}
		}
	}
	
	void Update () {
		if (Application.isPlaying) {
			if (target == null) {
				return;
			}
			if(followOnZ){
				transform.position = new Vector3(target.position.x+xOffset, target.position.y+yOffset, target.position.z+zOffset);
			}
			else if(followOnY){
				transform.position = new Vector3(target.position.x+xOffset, target.position.y+yOffset, transform.position.z);
			}
			else if(followOnY && followOnZ){
				transform.position = new Vector3(target.position.x+xOffset, target.position.y+yOffset, target.position.z+zOffset);
			}
			else{
				transform.position = new Vector3(target.position.x+xOffset, transform.position.y+yOffset, transform.position.z+zOffset);
			}
		}
		else{
			Transform t = null;
			// In the editor, Update ignores defaultTarget and does nothing without an assigned
			// target.
			if(target != null){
				t = target;
			}
			if(t == null){
				return;
			}
			if(followOnZ){
				transform.position = new Vector3(t.position.x+xOffset, transform.position.y+yOffset, t.position.z+zOffset);
			}
			else if(followOnY){
				transform.position = new Vector3(t.position.x+xOffset, t.position.y+yOffset, transform.position.z);
			}
			else if(followOnY && followOnZ){
				transform.position = new Vector3(t.position.x+xOffset, t.position.y+yOffset, t.position.z+zOffset);
			}
			else{
				transform.position = new Vector3(t.position.x+xOffset, transform.position.y+yOffset, transform.position.z+zOffset);
			}
		}
	}
}
