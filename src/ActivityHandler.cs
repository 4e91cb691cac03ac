/*
 * Switches a group of scene objects on and off depending on whether a stored box overlaps the
 * GameHandler's activity area. Start walks the hierarchy under the parent and gathers objects and
 * their PauseMaterialSwap, ReSpawnWhenMaxDies, Pickup, Audio and Joint components into arrays. It
 * then fixes the box size from its own BoxCollider, optionally resized from a reference collider
 * or fitted around the parent's colliders, and destroys its rigidbody and collider. UpdateNow,
 * UpdateForced and HandleBlackout build Bounds from the position and the stored size and call
 * TurnOn or TurnOff.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActivityHandler : MonoBehaviour {
	/// <summary>
	/// Optional reference box whose size, scaled by its object's localScale, replaces this object's
	/// BoxCollider size in Start; x and y are also multiplied by colliderScale, z is not.
	/// </summary>
	public BoxCollider useThisColliderSize;
	private Rect rectangle;
	public Vector2 colliderScale;
	public bool dontForceMovementOfHandler = false;
	/// <summary>
	/// When set, Start moves this object and sizes its collider around the non-trigger BoxColliders
	/// under the parent before the size is stored.
	/// </summary>
	public bool setSizeFromContainingColliders;
	
	private Vector3 origPos;
	/// <summary>
	/// Filled by Start with the parent (unless it has a PickupSecret) followed by the collected
	/// descendants; TurnOn and TurnOff switch these.
	/// </summary>
	public GameObject[] gos;
	public PauseMaterialSwap[] pauseMaterials;
	public ReSpawnWhenMaxDies[] respawn;
	/// <summary>
	/// joints and connectedBodies are filled in pairs, so index i of both refers to one joint and
	/// its original body; TurnOff clears the link and TurnOn restores it from here.
	/// </summary>
	public Joint[] joints;
	public Pickup[] pickups;
	public Rigidbody[] connectedBodies;
	public Audio[] audios;
	/// <summary>
	/// Gives the fitted collider a height of 1000 instead of 1.3 times the measured height.
	/// </summary>
	public bool makeHeightHuge = false;
	public float sectionXScale = 1.0f;
	
	private bool isOn;
	private int skipFrames;
	/// <summary>
	/// With a value of 1, UpdateNow's skip counter reaches the limit on every call, so no call is
	/// actually skipped.
	/// </summary>
	private int SKIP_COUNT_TO = 1;
	/// <summary>
	/// Batch size for partial activation: TurnOn(false) handles at most this many indices from
	/// cur_activation onward.
	/// </summary>
	private int max_activationsOnFrame = 8;
	private int cur_activation = 0;
	/// <summary>
	/// Read from the collider in Start before it is destroyed; every overlap test reuses it around
	/// the current position.
	/// </summary>
	private Vector3 size;

	public void Start () {
		ArrayList agos = new ArrayList();
		ArrayList apauseMaterials = new ArrayList();
		ArrayList arespawn = new ArrayList();
		ArrayList ajoints = new ArrayList();
		ArrayList aconnectedBodies = new ArrayList();
		ArrayList apickups = new ArrayList();
		ArrayList aaudios = new ArrayList();
		// The parent is collected first unless it carries a PickupSecret, and its Pickup, if any,
		// is recorded.
		if (transform.parent && transform.parent.gameObject.GetComponent(typeof(PickupSecret)) == null)
		{
			Pickup p = (Pickup)transform.parent.gameObject.GetComponent(typeof(Pickup));
			if (p != null) { apickups.Add(p); }
			agos.Add(transform.parent.gameObject);		
		}

		if (!transform.parent) {
			return;
		}
		// Starts the walk at the parent, passing this handler's own object so it is never
		// collected.
		GetGameObjectsRecursively(gameObject, transform.parent, agos);		
		for (int i = 0; i < agos.Count; i++) {
			GameObject go = (GameObject)agos[i];
			PauseMaterialSwap p = (PauseMaterialSwap)go.GetComponent(typeof(PauseMaterialSwap));
			if (p != null) { apauseMaterials.Add(p); }
			ReSpawnWhenMaxDies r = (ReSpawnWhenMaxDies)go.GetComponent(typeof(ReSpawnWhenMaxDies));
			if (r != null) { arespawn.Add(r); }
			Pickup pickup = (Pickup)go.GetComponent(typeof(Pickup));
			if (pickup != null) { apickups.Add(pickup); }
			Audio a = (Audio)go.GetComponent(typeof(Audio));
			if (a != null) { aaudios.Add(a); }
			// Only joints that have a connectedBody are kept, each stored together with that body.
			IEnumerator ie = go.GetComponents(typeof(Joint)).GetEnumerator();
			while (ie.MoveNext())
			{
				Joint j = (Joint) ie.Current;
				if (j != null && j.connectedBody != null) { ajoints.Add(j); aconnectedBodies.Add(j.connectedBody); }
			}
			gos = new GameObject[agos.Count];
			agos.CopyTo(gos);
			pauseMaterials = new PauseMaterialSwap[apauseMaterials.Count];
			apauseMaterials.CopyTo(pauseMaterials);
			respawn = new ReSpawnWhenMaxDies[arespawn.Count];
			arespawn.CopyTo(respawn);
			joints = new Joint[ajoints.Count];
			ajoints.CopyTo(joints);
			connectedBodies = new Rigidbody[aconnectedBodies.Count];
			aconnectedBodies.CopyTo(connectedBodies);
			pickups = new Pickup[apickups.Count];
			apickups.CopyTo(pickups);
			audios = new Audio[aaudios.Count];
			aaudios.CopyTo(audios);
			rigidbody.detectCollisions = false;
		}		
		GameHandler.instance.activtityHandlers.Add(this);
		if (!setSizeFromContainingColliders) {
			// Example: reference size (2,3,1) with localScale (2,2,2) and colliderScale (1.5,1)
			// gives (6,6,2).
			if (useThisColliderSize != null) {
				((BoxCollider)gameObject.collider).size = new Vector3(useThisColliderSize.size.x * useThisColliderSize.gameObject.transform.localScale.x * colliderScale.x, useThisColliderSize.size.y * useThisColliderSize.gameObject.transform.localScale.y * colliderScale.y, useThisColliderSize.size.z * useThisColliderSize.gameObject.transform.localScale.z);
			}
		} else {
			origPos = transform.position;
			SetFromContainingColliders();

			// Here the reference size overrides the fitted size, while the position set by
			// SetFromContainingColliders stays.
			if (useThisColliderSize != null) {
				((BoxCollider)gameObject.collider).size = new Vector3(useThisColliderSize.size.x * useThisColliderSize.gameObject.transform.localScale.x * colliderScale.x, useThisColliderSize.size.y * useThisColliderSize.gameObject.transform.localScale.y * colliderScale.y, useThisColliderSize.size.z * useThisColliderSize.gameObject.transform.localScale.z);
			}
		}		

		// Must be read before the collider is destroyed below; afterwards only the position and
		// this size describe the area.
		size = collider.bounds.size;
		Destroy(rigidbody);
		Destroy(collider);
		Message.Instance.Listen("startFade", this);
	}

	/// <summary>
	/// Adds descendants of t depth-first, each child after its own descendants. A child and its
	/// subtree are skipped when a direct child of it (other than origT) has an ActivityHandler, or
	/// when ChildIsSecret is true; otherwise it is added unless it is origT or has an
	/// ActivityHandler or PickupSecret.
	/// </summary>
	private void GetGameObjectsRecursively(GameObject origT, Transform t, ArrayList collected) {		
		for (int i = 0; i < t.GetChildCount(); i++) {
			Transform t2 = t.transform.GetChild(i);
			if (ChildHasActivityHandler(origT, t2)) {
			} else if (ChildIsSecret(origT, t2)) {
				continue;
			} else {
				if (t2.GetChildCount() > 0) {
					GetGameObjectsRecursively(origT, t2, collected);
				}
				if (origT.gameObject != t2.gameObject && t2.gameObject.GetComponent(typeof(ActivityHandler)) == null && t2.gameObject.GetComponent(typeof(PickupSecret)) == null) {
					collected.Add(t2.gameObject);
				}
			}
		}
	}
	
	/// <summary>
	/// Only direct children of t are examined; grandchildren are not.
	/// </summary>
	private bool ChildHasActivityHandler(GameObject origT, Transform t) {
		for (int i = 0; i < t.GetChildCount(); i++) {
			Transform t2 = t.transform.GetChild(i);
			if (t2.gameObject != origT && (ActivityHandler) t2.GetComponent(typeof(ActivityHandler)) != null) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns true when t itself has a PickupSecret and at least one child other than origT; a
	/// childless t yields false.
	/// </summary>
	private bool ChildIsSecret(GameObject origT, Transform t) {
		for (int i = 0; i < t.GetChildCount(); i++) {
			Transform t2 = t.transform.GetChild(i);
			if (t2.gameObject != origT && (PickupSecret) t.GetComponent(typeof(PickupSecret)) != null) {
				return true;
			}
		}
		return false;
	}

	public void HandleBlackout() {
		Bounds b = new Bounds(transform.position, size);
		if (Tools.BoundsIntersect(GameHandler.instance.activityArea.bounds, b)) {
			TurnOn(true);
		} else {
			TurnOff();
		}
	}
	
	public void UpdateNow () {
		if (GameHandler.instance.lockControls) { return; }
		// While on and not yet fully covered, the cursor advances by one batch and the overlap
		// test runs at once; otherwise the skip counter gates it.
		if (isOn && cur_activation < gos.Length) {
			cur_activation += max_activationsOnFrame;
		} else {
			skipFrames++;
			if (skipFrames >= SKIP_COUNT_TO) {
				skipFrames = 0;
			} else {
				return;
			}
		}
		Bounds b = new Bounds(transform.position, size);
		if (Tools.BoundsIntersect(GameHandler.instance.activityArea.bounds, b)) {
			TurnOn(true);
		} else {
			TurnOff();
		}
	}
	
	public void UpdateForced () {
		Bounds b = new Bounds(transform.position, size);
		
		if (Tools.BoundsIntersect(GameHandler.instance.activityArea.bounds, b)) {
			TurnOn(true);
		} else {
			TurnOff();
		}
	}
	
	public void TurnOff () {
		// isOn starts false, so a handler that was never turned on is left untouched here.
		if (isOn == false) { return; }
		isOn = false;
		if (gos.Length == 0) { return; }
		for (int i = 0; i < joints.Length; i++) {
			if (joints[i] != null) {
				joints[i].connectedBody = null;
			}
		}
		for (int i = 0; i < respawn.Length; i++) {
			// Reset runs with active forced to true, and the old value is restored so the call
			// leaves active unchanged.
			if (respawn[i] != null && respawn[i].autoResetWhenInActive == true) {
				bool oldActiveState = respawn[i].active;
				respawn[i].active = true;
				respawn[i].Reset();
				respawn[i].active = oldActiveState;
			}
		}
		// Joints are released and respawners reset before the objects are deactivated.
		for (int i = 0; i < gos.Length; i++) {
			if (gos[i] != null) {
				gos[i].active = false;
			}
		}
	}
	
	/// <summary>
	/// With all true every index is processed and cur_activation ends at gos.Length; with all false
	/// only one batch from cur_activation is, e.g. cursor 8 with 20 objects handles 8 to 15. The
	/// same index window applies to pickups, pauseMaterials and joints.
	/// </summary>
	public void TurnOn (bool all) {
		if (all) {
			cur_activation = 0;
		}
		// A full request on a handler already on only resets the cursor to 0.
		if (all && isOn) {
			return;
		}
		if (!isOn) {
			isOn = true;
		}
		if (isOn && cur_activation >= gos.Length) {
			return;
		}
		if (gos.Length == 0) { return; }
		int to = cur_activation + max_activationsOnFrame;
		if (all) { to = gos.Length;	}
		for (int i = cur_activation; i < to && i < gos.Length; i++) {
			if (gos[i] != null) {
				gos[i].active = true;
			}
		}
		for (int i = cur_activation; i < to && i < pickups.Length; i++) {
			// Taken pickups are switched off again after their objects were reactivated above.
			if (pickups[i].taken) {
				pickups[i].gameObject.SetActiveRecursively(false);
			}
		}
		for (int i = cur_activation; i < to && i < pauseMaterials.Length; i++) {
			if (pauseMaterials[i] != null) {
				// Reactivated materials are set to match the current freezeMode.
				if (GameHandler.instance.freezeMode) {
					pauseMaterials[i].OnFreeze();
				} else {
					pauseMaterials[i].OnDefrost();
				}
			}
		}
		for (int i = cur_activation; i < to && i < joints.Length; i++) {
			if (joints[i] != null) {
				connectedBodies[i].active = true;
				joints[i].connectedBody = connectedBodies[i];
			}
		}
		if (all) { cur_activation = gos.Length; }
	}
	
	/// <summary>
	/// Fits this object around the non-trigger BoxColliders under the parent in the XY plane, using
	/// each collider's four rotated, scaled corners and centring the handler at z 0. Example:
	/// corners spanning x -5..15 and y 0..4 give position (5,2,0) and, with sectionXScale 1, size
	/// (20, 5.2, 10).
	/// </summary>
	private void SetFromContainingColliders() {
		rectangle.x = transform.parent.position.x - rectangle.width * 0.5f;
		rectangle.y = transform.parent.position.y - rectangle.height * 0.5f;

		float maxX = 0f, maxY = 0f, minX = 0f, minY = 0f;
		foreach (BoxCollider c in transform.gameObject.transform.parent.GetComponentsInChildren(typeof(BoxCollider))) {
			if (c.isTrigger) { continue; }
			Vector3 p1 = c.transform.position + (c.transform.rotation * new Vector3(-c.size.x * c.transform.lossyScale.x / 2f, -c.size.y * c.transform.lossyScale.y / 2f));
			Vector3 p2 = c.transform.position + (c.transform.rotation * new Vector3(-c.size.x * c.transform.lossyScale.x / 2f,c.size.y * c.transform.lossyScale.y / 2f));
			Vector3 p3 = c.transform.position + (c.transform.rotation * new Vector3(c.size.x * c.transform.lossyScale.x / 2f,-c.size.y * c.transform.lossyScale.y / 2f));
			Vector3 p4 = c.transform.position + (c.transform.rotation * new Vector3(c.size.x * c.transform.lossyScale.x / 2f,c.size.y * c.transform.lossyScale.y / 2f));
			// While all four extremes are still zero they are seeded from p1 and p4.
			if (maxX == 0f && maxY == 0f && minX == 0f && minY == 0f) {
				minX = p1.x;
				minY = p1.y;
				maxX = p4.x;
				maxY = p4.y;
			}
			if (minX > p1.x) { minX = p1.x; }
			if (minX > p2.x) { minX = p2.x; }
			if (minX > p3.x) { minX = p3.x; }
			if (minX > p4.x) { minX = p4.x; }
			if (maxX < p3.x) { maxX = p3.x; }
			if (maxX < p4.x) { maxX = p4.x; }
			if (maxX < p1.x) { maxX = p1.x; }
			if (maxX < p2.x) { maxX = p2.x; }
			if (minY > p3.y) { minY = p3.y; }
			if (minY > p1.y) { minY = p1.y; }
			if (minY > p2.y) { minY = p2.y; }
			if (minY > p4.y) { minY = p4.y; }
			if (maxY < p4.y) { maxY = p4.y; }
			if (maxY < p2.y) { maxY = p2.y; }
			if (maxY < p1.y) { maxY = p1.y; }
			if (maxY < p3.y) { maxY = p3.y; }
		}
		BoxCollider col = (BoxCollider) gameObject.GetComponent(typeof(BoxCollider));
		transform.position = new Vector3(minX + (maxX - minX) * 0.5f, minY + (maxY - minY) * 0.5f, 0f);
		if (!makeHeightHuge) {
			col.size = new Vector3(((maxX - minX) * sectionXScale) , (maxY - minY) * 1.3f, 10f);
		} else {
			col.size = new Vector3(((maxX - minX) * sectionXScale) , 1000f, 10f);
		}
	}
}
