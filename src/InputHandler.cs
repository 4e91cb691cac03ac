using UnityEngine;

/// <summary>
/// The controller input for drawing and pausing, read through the Input Manager. One lives across
/// levels: GameHandler makes it when none is loaded.
/// </summary>
public class InputHandler : MonoBehaviour {

	public static InputHandler Instance;
	public static bool isLoaded;

	/// <summary>
	/// Real seconds since the last frame (zero on the first), so the pen keeps its speed in speed
	/// mode.
	/// </summary>
	public float dTime;

	float lastRealTime = -1;

	void Awake() {
		Instance = this;
		isLoaded = true;
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy() {
		// Lets the next GameHandler make a new one.
		if (Instance == this) {
			Instance = null;
			isLoaded = false;
		}
	}

	void Update() {
		if (lastRealTime == -1) {
			lastRealTime = Time.realtimeSinceStartup;
		}
		dTime = Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;
	}

	// The pause and the one-time deletes fire on the press only; draw and delete are held.
	public bool GetPauseButton() {
		return Input.GetButtonDown("Pause");
	}

	public bool GetDrawButton() {
		return Input.GetButton("Draw");
	}

	public bool GetDeleteButton() {
		return Input.GetButton("Delete");
	}

	public bool GetDeleteAllButton() {
		return Input.GetButtonDown("DeleteAll");
	}

	public bool GetDeleteLastDrawnButton() {
		return Input.GetButtonDown("DeleteLast");
	}

	/// <summary>
	/// Pen speed factor from an analog trigger; Pen keeps its own speed while this is 0.
	/// </summary>
	public float GetDrawSpeed() {
		return Input.GetAxis("DrawSpeed");
	}

	/// <summary>
	/// The stick that moves the pen, each axis -1..1.
	/// </summary>
	public Vector2 GetPenVector() {
		return new Vector2(Input.GetAxis("PenX"), Input.GetAxis("PenY"));
	}
}
