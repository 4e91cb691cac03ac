using UnityEngine;

/// <summary>
/// The level's bounds, on the level-bounds object. Both rects are in world units with x/y the
/// lower left corner (xMin/yMin), as CameraScroller reads them.
/// </summary>
public class LevelAttributes : MonoBehaviour {

	public Rect bounds;

	/// <summary>
	/// A rect with no width or height is unset, and the camera keeps to the level bounds.
	/// CameraBoundsTrigger replaces it while playing.
	/// </summary>
	public Rect cameraBounds;

	static LevelAttributes instance;

	/// <summary>
	/// A destroyed object compares equal to null, so after a load this finds the new level's one.
	/// </summary>
	public static LevelAttributes GetInstance() {
		if (instance == null) {
			instance = (LevelAttributes)FindObjectOfType(typeof(LevelAttributes));
		}
		return instance;
	}

	public Rect GetLevelBounds() {
		return bounds;
	}

	public Rect GetCameraBounds() {
		return cameraBounds;
	}

	/// <summary>
	/// Called by the trigger that has just set cameraBounds. Its rect is already in world units,
	/// so there is nothing more to work out.
	/// </summary>
	public void UpdateBounds(Transform boundsTrigger) {
	}
}
