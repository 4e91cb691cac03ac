/*
 * Turns pointer or controller input into a pen that draws ink strokes as physics objects, erases
 * them again, and keeps an ink budget. Init must run first, because it fills in the pen camera,
 * the layer ids and masks, and the combine-circle instance that later calls rely on. Each frame,
 * Update reads the buttons and maps a screen position to the game camera and the pen camera. It
 * then advances the PenStates machine (erasing and ink refills) and the DrawStates machine (stroke
 * in progress). While a stroke is drawn, its points collect in workingMouseTrail and a
 * LineRenderer shows them. StopDrawing then turns the trail into colliders, a rigidbody and sound,
 * merging with any drawings it touches. Erasing removes a whole drawing or one DrawingPart,
 * regrouping the rest by segment intersection, and refunds reach inkUsed gradually through amount,
 * inkAnimationCounter and UpdateInk.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Pen: MonoBehaviour {
	
	/// <summary>
	/// Erase and refill states, kept apart from DrawStates so a refill can run while a stroke is
	/// idle or drawn. Deleting erases under the pen each frame while delete is held and falls back
	/// to Inactive when it is released. Replenish and DeleteReplenish drive UpdateInk, which itself
	/// switches to Deleting when the refill animation ends.
	/// </summary>
	public enum PenStates { 
		Deleting = 0,
		Inactive = 1,
		Replenish = 2,
		DeleteReplenish = 3
	}
	
	public enum DrawStates { 
		Idle = 0,
		Drawing = 1
	}
	
	/// <summary>
	/// Stick speed as a fraction of the camera's pixel width per second. With a unit pen vector, a
	/// 1000-pixel camera, 0.5 here, a dTime of 0.02 and a modifier of 1, the pen moves 10 pixels in
	/// that frame.
	/// </summary>
	public float analogControllerSpeed = 0.5F;
	public bool useMouseInput = false;
	
	Drawing lastDrawnDrawing;
	public int playerNum;
	
	public float zDepth = 0F;
	
	[HideInInspector]
	public bool hidePen = false;
	public Ink ink;
	private float inkPercentage;
	
	private CameraScroller camScroller;


	public float width = 1.6F;
	
	/// <summary>
	/// Ink spent, in world distance units. UpdateDrawing adds each charged segment length to it,
	/// and refunds lower it, clamped to 0..inkCapacity by UpdateInk.
	/// </summary>
	public float inkUsed; // status
	public float inkCapacity; // settings
	/// <summary>
	/// Pen moves shorter than this go into the trail but are not charged as ink. A finished stroke
	/// must also have spent at least this much (and at least 1) to be kept.
	/// </summary>
	public float minimumDrawDistance = 6.0F;
	public float inkReplenishAnimateTime = 1.0F;
	public DrawingAttributes drawingAttributes;
	
	public bool showMouseCursor = false;
	
	public float meshResolution = 0.1F;
	public GameObject drawingPrefab;
	
	
	[HideInInspector]
	public PenStates state = PenStates.Inactive;
	[HideInInspector]
	public DrawStates drawState = DrawStates.Idle;
	
	/// <summary>
	/// World position of the pen on the drawing plane; UpdateDrawing may pull it back toward
	/// lastPenPosition when ink runs short.
	/// </summary>
	[HideInInspector]
	public Vector3 penPosition = Vector3.zero;
	
	Vector3 penPositionLastFrame = Vector3.zero;
	Vector3 lastPenPosition = Vector3.zero;
	
	Vector3 cursorLastFrame = Vector3.zero;
	Vector3 cursorPosition = Vector3.zero;

	
	/// <summary>
	/// Unscaled seconds since the current refill animation was (re)started; AnimateReplenish and
	/// AnimateReplenishDelete reset it to 0.
	/// </summary>
	float inkAnimationCounter;
	/// <summary>
	/// Working copy of inkUsed used by UpdateInk; the Animate methods only snapshot it when no
	/// refund is pending.
	/// </summary>
	float inkLevel;
	/// <summary>
	/// Refund still waiting to be taken off inkUsed; several refunds add up here before UpdateInk
	/// drains them.
	/// </summary>
	float amount;
	/// <summary>
	/// Measured from realtimeSinceStartup, so refill animations keep their speed whatever
	/// Time.timeScale is.
	/// </summary>
	float realtimeDeltaTime;
	
	float lastTime;
	float penZDistance;
	
	/// <summary>
	/// Last charged segment of the current stroke, exposed through penMovement.
	/// </summary>
	Vector3 lastSegment = Vector3.zero;
	
	/// <summary>
	/// The stroke being drawn; StartDrawing creates it and StopDrawing turns it into a finished
	/// drawing or destroys it.
	/// </summary>
	GameObject workingGo;
	Drawing workingDrawing;
	BoxCollider workingBoundingBox;

	/// <summary>
	/// Ink charged to the current stroke alone; it becomes the drawing's inkAmount and drives its
	/// mass.
	/// </summary>
	float workingInk;
	
	LineRenderer lr;
	public bool hideFromStart;
	
	/// <summary>
	/// Points of the current stroke as boxed Vector3 values, so every read casts back to Vector3.
	/// </summary>
	ArrayList workingMouseTrail = new ArrayList();
	
	/// <summary>
	/// Filled by CheckObstacles and read later in the same Update to measure how far the stroke may
	/// still reach.
	/// </summary>
	RaycastHit combineRaycastHit;
	
	int drawingLayerId;
	int drawingCollidersLayerId;
	int triggersLayerId;
	LayerMask layerDrawingBoundingBoxes;
	/// <summary>
	/// Holds the Default layer index itself, not a bit mask, because CombineDrawings assigns it to
	/// gameObject.layer.
	/// </summary>
	LayerMask layerDefault;
	LayerMask layerDrawingColliders;
	LayerMask layerObstacles;
	LayerMask layerTriggers;
	LayerMask layerPhysicsColliders;
	
	/// <summary>
	/// Total distance ever charged in UpdateDrawing; the code shown here only ever adds to it.
	/// </summary>
	float distanceDrawn = 0.0F;
	
	
	public float DistanceDrawn {
		get {
			return distanceDrawn;
		}
	}
	
	/// <summary>
	/// Overwritten every frame in Update before any use.
	/// </summary>
	bool drawButtonDown = Input.GetMouseButton(0);
	bool deleteButtonDown = Input.GetMouseButton(1);
	bool assistButtonDown = Input.GetButton("Push/Pull");
	public bool allwaysAssist = false;
	
	public AudioClip walkSound;
	
	bool mouseOnScreen = false;
	
	Camera penCam;
	
	public Vector3 penPosOnPenCam = Vector3.zero;
	
	LineRenderer lineRender;
	
	/// <summary>
	/// Chooses box or capsule colliders in StopDrawing and the collider type CombineDrawings moves
	/// between layers.
	/// </summary>
	bool useBoxcolliders = false;
	
	bool combineRumble = false;
	
	Vector3 lastForcePosition = Vector3.zero;
	
	/// <summary>
	/// Ink collected from pickups since the last checkpoint; HandleResumeGame and
	/// HandleMosterStealing use it to set the ink level back.
	/// </summary>
	float inkSinceLastCheckPoint;
	
	public GameObject lookPoint;
	/// <summary>
	/// Parent of the combine-circle instance created in Init.
	/// </summary>
	public GameObject penEnd;
	
	public GameObject combineCircle;
	
	/// <summary>
	/// Pen-camera position at which the current shake-to-clear window began.
	/// </summary>
	Vector3 startDeletePos = Vector3.zero;
	/// <summary>
	/// Zero means no shake window is open.
	/// </summary>
	float startDeleteTime = 0.0F;
	/// <summary>
	/// Seconds a shake-to-clear window lasts before it restarts from the current pen position.
	/// </summary>
	float deleteAllDuration = 2;
	
	/// <summary>
	/// Horizontal swings past the bound allowed before clearing; the count must exceed 3, so four
	/// alternating swings clear all drawings.
	/// </summary>
	int deleteTimesoutOfBounds = 3;
	int deleteTimesoutOfBoundsCount = 0;
	
	/// <summary>
	/// Pen position in screen pixels; it persists between frames so stick input can move it step by
	/// step.
	/// </summary>
	Vector2 penScreenPos = new Vector2();
	
	GameObject markerGo;
	LineRenderer markerLine;
	
	[HideInInspector]
	public Vector3 penDrawingPos = Vector3.zero;
	[HideInInspector]
	public Vector3 penToLevelPosition = Vector3.zero;
	
	RaycastHit overlapRaycastHit;
	
	/// <summary>
	/// Resolves the pen camera and camera scroller, hides the pen, and works out layer ids and
	/// masks. It also replaces the combineCircle prefab reference with a hidden instance placed 5
	/// units in front of penEnd.
	/// </summary>
	public void Init() {
		penCam = GameHandler.instance.penCam;
		penCam.transform.parent = null;
		
		renderer.enabled = false;
		hidePen = true;
		state = PenStates.Inactive;
		Message.Instance.Listen("startFade", this);
		camScroller = GameHandler.instance.camScroller;
		
		lineRender = (LineRenderer)gameObject.AddComponent(typeof(LineRenderer));
		
		if (ink == null) {
			ink = (Ink)GetComponentInChildren(typeof(Ink));
		}
		
		drawingLayerId = LayerMask.NameToLayer("Drawings");
		drawingCollidersLayerId = LayerMask.NameToLayer("DrawingColliders");
		triggersLayerId = LayerMask.NameToLayer("Triggers");
		
		layerDefault = LayerMask.NameToLayer("Default");
		// Single-layer masks are made by shifting 1 by the layer index.
		layerDrawingBoundingBoxes = 1 << drawingLayerId;
		layerDrawingColliders= 1 << drawingCollidersLayerId;
		layerTriggers = 1 << triggersLayerId;
		
		// Obstacles are every layer except drawings, drawing colliders and triggers, so only
		// non-drawing geometry blocks a stroke.
		layerObstacles = ~((1<<drawingLayerId) | (1<<drawingCollidersLayerId) | (1<<triggersLayerId));
		// Used by DrawingOverlapsCollider; unlike layerObstacles it still includes the Drawings
		// layer.
		layerPhysicsColliders = ~((1<<triggersLayerId) | (1<<drawingCollidersLayerId));
		
		Screen.showCursor = showMouseCursor;

		// Seeds lastTime so the first realtimeDeltaTime covers only one frame, not the time since
		// startup.
		lastTime = Time.realtimeSinceStartup;
		
		combineCircle = (GameObject)Instantiate(combineCircle, Vector3.zero, Quaternion.AngleAxis(180, Vector3.up));
		combineCircle.transform.parent = penEnd.transform;
		combineCircle.transform.localPosition = Vector3.zero;
		combineCircle.transform.localPosition += Vector3.forward*5;
		combineCircle.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
		combineCircle.active = false;
	}
	
	/// <summary>
	/// Starts a new checkpoint span: pickups after this point are what a resume or a steal gives
	/// back.
	/// </summary>
	public void CheckPointReached() {
		inkSinceLastCheckPoint = 0;
	}
	
	void HandleBeginGame() {
		renderer.enabled = true;
		state = PenStates.Inactive;
		drawState = DrawStates.Idle;
		ink.ShowInk();
		hidePen = false;
	}
		
	void HandleResumeGame() {
		// Only ink gathered since the last checkpoint is available after a resume: with capacity
		// 100 and 30 picked up, inkUsed becomes 70.
		inkUsed = inkCapacity - inkSinceLastCheckPoint;
		
		renderer.enabled = true;
		state = PenStates.Inactive;
		drawState = DrawStates.Idle;
		hidePen = false;
		ink.ShowInk();
	}
	
	/// <summary>
	/// A stroke still in progress is refunded through the moving-pen refill path, and its
	/// unfinished object is destroyed.
	/// </summary>
	void HandleEndGame() {
		renderer.enabled = false;
		
		if (drawState == DrawStates.Drawing) {
			ReplenishInk(workingInk, true);
			Destroy(workingGo);
		}
		
		drawState = DrawStates.Idle;
		hidePen = true;
		ink.HideInk();
	}

	/// <summary>
	/// Marks all ink as spent and leaves the refill states by going Inactive.
	/// </summary>
	public void RemoveAllInk() {
		inkUsed = inkCapacity;
		inkLevel = inkCapacity;
		state = PenStates.Inactive;
	}
	
	void UpdateDeltaTime() {
		realtimeDeltaTime = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
	}
	
	/// <summary>
	/// Pushes the counter past the animation length, so the next UpdateInk applies the whole
	/// pending refund at once and ends the animation.
	/// </summary>
	public void UpdateInkCompletely() {
		inkAnimationCounter = inkReplenishAnimateTime+1; // just go straight to end
		UpdateInk();
	}
	
	/// <summary>
	/// Eases a pending refund into inkUsed: each call removes the fraction
	/// counter/inkReplenishAnimateTime of what is left. With amount 10 and an animation of 1 s, at
	/// counter 0.5 inkUsed drops 5 and 5 stays pending; at 0.8 it drops 4 more. Once the counter
	/// passes the end, the last 1 is taken off, amount is cleared and the state becomes Deleting.
	/// The clamp means a refund larger than the ink used is lost.
	/// </summary>
	void UpdateInk() {
		inkUsed = Mathf.Clamp(inkUsed - Mathf.Lerp(0.0F, amount, inkAnimationCounter / inkReplenishAnimateTime), 0, inkCapacity);
		inkLevel = inkUsed;
		amount -= Mathf.Lerp(0.0F, amount, inkAnimationCounter / inkReplenishAnimateTime);
		
		inkAnimationCounter += realtimeDeltaTime;
		
		if (inkAnimationCounter > inkReplenishAnimateTime) {
			inkUsed = Mathf.Clamp(inkLevel - amount, 0, inkCapacity);
			state = PenStates.Deleting;
			
			
			amount = 0;
		}
	}
	
	/// <summary>
	/// Uses drawingAttributes.zDepth alone, without the extra zDepth offset that Update adds.
	/// </summary>
	void MovePenToDrawingPlane() {
		penPosition.z = drawingAttributes.zDepth;
		
		penPosOnPenCam.z = drawingAttributes.zDepth;
		
		
		
		transform.position = penPosOnPenCam;
	}
	
	/// <summary>
	/// Length of the last charged segment; it stays at its last value while the pen is idle.
	/// </summary>
	public float penMovement {
		get {
			return lastSegment.magnitude;
		}
	}
	
	void LateUpdate() {
	}
	
	
	// Update the state.
	void Update() {
		
		if (GameHandler.instance == null) {
			return;
		}
		
		// Outside a game the pen is parked far along z and the frame ends early.
		if (GameHandler.instance != null && !GameHandler.instance.inGame) {
			transform.position = new Vector3(0, 0, 20000);
			return;
		}
		
		// Cleared every frame; ShowDeleteHint sets it again only while idle over a drawing.
		Hints.instance.showDeleteHint = false;
		
		
		// Must run before UpdateInk, which advances the refill animation by realtimeDeltaTime.
		UpdateDeltaTime();
		
		// pen position
		penZDistance = -GameHandler.instance.cam.transform.position.z + zDepth;
		
		if (InputHandler.Instance.GetDeleteAllButton()) {
			Drawing.Clean(true);
		}
		
		if (InputHandler.Instance.GetDeleteLastDrawnButton()) {
			Drawing.DeleteLastDrawn(true);
		}
		
		// Draw wins over delete when both are pressed, so the two flags are never true together.
		if (Input.GetMouseButton(0) || InputHandler.Instance.GetDrawButton()) {
			deleteButtonDown = false;
			drawButtonDown = true;
		} else if (Input.GetMouseButton(1) || Input.GetButton("Delete") || InputHandler.Instance.GetDeleteButton()) {
			drawButtonDown = false;
			deleteButtonDown = true;
		} else {
			drawButtonDown = false;
			deleteButtonDown = false;
		}
		
	
	
		// For testing only
		// Use the Wii remotes to control the pen
		if (GameHandler.instance != null && GameHandler.instance.wiiTester != null) {
			// When the tester object is present it overrides all other buttons; pressing both of
			// its buttons cancels both.
			drawButtonDown = GameHandler.instance.wiiTester.a;
			deleteButtonDown =  GameHandler.instance.wiiTester.b;
			
			if (GameHandler.instance.wiiTester.a && GameHandler.instance.wiiTester.b) {
				drawButtonDown = false;
				deleteButtonDown = false;
			}
		}

	
		// The mouse sets an absolute screen position, while the stick moves penScreenPos relative
		// to the last frame.
		if (useMouseInput) {
			// events: mouse move
			penScreenPos = Input.mousePosition;
		} else {
			// keyboards move
			float drawModifier = 1;
			if (InputHandler.Instance.GetDrawButton()) {
				drawModifier = 1;
			}
			
			// A positive draw speed from the input handler replaces the default multiplier of 1.
			if (InputHandler.Instance.GetDrawSpeed() > 0) {
				drawModifier = InputHandler.Instance.GetDrawSpeed();
			}
			

			penScreenPos += InputHandler.Instance.GetPenVector() * GameHandler.instance.cam.pixelWidth * analogControllerSpeed * InputHandler.Instance.dTime * drawModifier;
			
			
			
			
			// Keeps the pen within 20 pixels beyond each camera edge so it cannot drift far off
			// screen.
			penScreenPos.x = Mathf.Max(-20, penScreenPos.x);
			penScreenPos.y = Mathf.Max(-20, penScreenPos.y);
			
			penScreenPos.x = Mathf.Min(GameHandler.instance.cam.pixelWidth + 20, penScreenPos.x);
			penScreenPos.y = Mathf.Min(GameHandler.instance.cam.pixelHeight + 20, penScreenPos.y);
		}
		
		
		// pen in gameworld
		penPosition = GameHandler.instance.cam.ScreenToWorldPoint(new Vector3(penScreenPos.x, penScreenPos.y, penZDistance));
		
		// pen in pencam world
		penPosOnPenCam = penCam.ScreenToWorldPoint(new Vector3(penScreenPos.x, penScreenPos.y, -penCam.transform.position.z));
		
		
		
		// Check if it's on screen
		if (Input.mousePosition.x >= -20 && Input.mousePosition.x <= Screen.width+20 && Input.mousePosition.y >= -20 && Input.mousePosition.y <= Screen.height+20) {
			mouseOnScreen = true;
		} else {
			mouseOnScreen = false;
		}
		mouseOnScreen = true;
		
		cursorPosition = Input.mousePosition;
		
		
		// lock to drawplane
		penPosition.z = drawingAttributes.zDepth + zDepth;
		penPosOnPenCam.z = drawingAttributes.zDepth + zDepth;
		
	
		// repositioning
		Vector3 pos = penCam.transform.position;
		
		penCam.transform.position = pos;
		
		transform.position = penPosOnPenCam;
		
		

		// Last point of the stroke trail, or the zero vector when no stroke points exist; the
		// obstacle code measures from it.
		Vector3 lastPoint = new Vector3();
		if (workingMouseTrail != null && workingMouseTrail.Count > 0)
			lastPoint = (Vector3) workingMouseTrail[workingMouseTrail.Count-1];
		
		
		// Erase and refill step, which runs even when controls are locked.
		switch (state) {
		case PenStates.Deleting:
			if (deleteButtonDown) {
				
				// First frame of a held delete opens a shake window at the current pen position.
				if (startDeleteTime == 0) {
					startDeleteTime = Time.realtimeSinceStartup;
					startDeletePos = penPosOnPenCam;
					deleteTimesoutOfBoundsCount = 0;
				}
				
				// A window older than deleteAllDuration restarts from where the pen is now, so the
				// swings must all fall within 2 seconds.
				if (startDeleteTime+deleteAllDuration < Time.realtimeSinceStartup) {
					startDeleteTime = Time.realtimeSinceStartup;
					startDeletePos = penPosOnPenCam;
					deleteTimesoutOfBoundsCount = 0;
				}
				
				// Swings must alternate. On an even count, delModifier is -1 and the pen must be
				// over 1 unit right of the start. On an odd count, it is 1 and the pen must be
				// over 1 unit left. A swing counts on every frame its condition holds, not once
				// per crossing.
				int delModifier = deleteTimesoutOfBoundsCount%2;
				if (delModifier == 0) delModifier = -1;

				
				int boundsMargin = 1;
				if (delModifier == 1 && startDeletePos.x-penPosOnPenCam.x > boundsMargin) {
					deleteTimesoutOfBoundsCount++;
					
					if (deleteTimesoutOfBoundsCount > deleteTimesoutOfBounds) {
						Drawing.Clean(true);
						startDeleteTime = 0;
						deleteTimesoutOfBoundsCount = 0;
					}
				} else if (delModifier == -1 && startDeletePos.x-penPosOnPenCam.x < boundsMargin*delModifier) {
					deleteTimesoutOfBoundsCount++;
					if (deleteTimesoutOfBoundsCount > deleteTimesoutOfBounds) {
						Drawing.Clean(true);
						startDeleteTime = 0;
						deleteTimesoutOfBoundsCount = 0;
					}
				}
				
				
				// While delete is held, whatever drawing or part lies under the pen is erased
				// every frame.
				MovePenToDrawingPlane();
				DeleteDrawingAtPosition(penPosition);
			} else {
				state = PenStates.Inactive;
			}
			
			break;
	
		case PenStates.Replenish:
			// handle bloop
			if (hideFromStart) {
				// Clearing this stops the end of Update from parking the pen far along z.
				hideFromStart = false;
			}
			
			UpdateInk();
			break;
		// Same refill as Replenish, but the pen is also held on the drawing plane.
		case PenStates.DeleteReplenish:	
			MovePenToDrawingPlane();
			UpdateInk();
			break;
		}
	
		// Stop if in a level
		if (GameHandler.instance.lockControls) {
			return;
		}
		
		switch (drawState) {
		case DrawStates.Drawing:
			MovePenToDrawingPlane();
			
			// Remaining ink is checked first; the else branch closes the stroke once inkUsed
			// reaches capacity.
			if (inkUsed < inkCapacity) {
				
				Vector3 combineIntersectPoint = new Vector3();
				
				combineIntersectPoint = combineRaycastHit.point;
			
				// On a hit, combineRaycastHit.point is where the path from lastPenPosition meets
				// an obstacle, or the pen itself if it sits inside one.
				if (CheckObstacles()) {
					float lengthToObstacle = Vector3.Distance(lastPoint, combineRaycastHit.point);
					
					// Releasing the button while blocked ends the stroke at the last charged
					// position instead of the blocked one.
					if (!drawButtonDown) {
						ForceDrawingTroughPosition(lastPenPosition);
						StopDrawing();
					}
					
					
					
					// Returning here also skips the delete and start checks and the inkPercentage
					// update for this frame.
					if (lengthToObstacle < minimumDrawDistance) {
						// do nothing currently
						return;
					} else {
						// If the ink left can reach the obstacle, the trail is closed at the last
						// charged position once. lastForcePosition stops that repeating every
						// frame.
						float maxInkCapacity = inkCapacity - inkUsed;
						if (lengthToObstacle < maxInkCapacity) {
							if (lastPenPosition != lastForcePosition) {
								ForceDrawingTroughPosition(lastPenPosition);
								lastForcePosition = lastPenPosition;
								
								RebuildDrawing();
							}
							
						} else {
							
							// Otherwise the trail is extended toward the obstacle by exactly the
							// ink left: last point (0,0), hit (10,0), 4 ink gives (4,0).
							float ang = Mathf.Atan2(combineRaycastHit.point.y - lastPoint.y, combineRaycastHit.point.x - lastPoint.x);
							
							Vector3 newPoint = lastPoint + new Vector3((maxInkCapacity)*Mathf.Cos(ang),(maxInkCapacity)*Mathf.Sin(ang));
							
							ForceDrawingTroughPosition(newPoint);
							RebuildDrawing();
						
						}
					}
					
				} else {
					// nothing is blocking
					if (!mouseOnScreen) {
						// Off screen or released: the final pen position is added and the stroke
						// is finished.
						PushPenPosition();
						StopDrawing();
					} else if (!drawButtonDown) {
						PushPenPosition();
						StopDrawing();
					} else {
						// Button still held and nothing in the way, so the stroke grows and ink is
						// charged.
						UpdateDrawing();
					}
				}
				
			} else {
				// no ink left, force drawing to last pen position
				ForceDrawingTroughPosition(lastPenPosition);
				StopDrawing();
			}
			
			break;
		case DrawStates.Idle:
			// While idle, only the delete hint is updated.
			ShowDeleteHint(penPosition);
			break;
		}
	
		// Neither refill state is overridden, so a refill runs to its end even while delete is
		// held.
		if (deleteButtonDown && state != PenStates.DeleteReplenish && state != PenStates.Replenish) {
			state = PenStates.Deleting;

		} else if (inkUsed < inkCapacity && drawState == DrawStates.Idle && drawButtonDown) {
			
			// A pen that starts inside an obstacle does not begin a stroke.
			if (CheckStartingObstacles()) {
				
			} else if (mouseOnScreen) {
				// start drawing when still in idle
				MovePenToDrawingPlane();
				// More than 5 ink must be left, matching the 5-ink minimum below which StopDrawing
				// deletes a finished stroke.
				if (inkCapacity-inkUsed > 5) {
					StartDrawing();
				}
			}
			
		}
		
		cursorLastFrame = cursorPosition;
		penPositionLastFrame = penPosition;
		
		
		// Fraction of ink left for RemainingInk: 25 used of 100 gives 0.75.
		inkPercentage = Mathf.Clamp(1F-inkUsed/inkCapacity, 0, 1);
	
		if (hideFromStart) {
			transform.position = new Vector3(0, 0, 20000);
		}
	}

	
	public bool IsDrawing {
		get {
			return drawState == DrawStates.Drawing;
		}
	}
	
	
	/// <summary>
	/// Appends a point to the trail with spacing rules. The first point is always added, and points
	/// 0.1 or less from the last one are dropped. Points between 0.1 and 0.2 away are added as they
	/// are. For larger gaps, three points go at 0.2, 0.3 and 0.4 from the previous point and three
	/// at 0.4, 0.3 and 0.2 before the new one. From (0,0) to (1,0) this adds (0.2,0), (0.3,0),
	/// (0.4,0), (0.6,0), (0.7,0), (0.8,0) and (1,0); inserted points get z 0.
	/// </summary>
	void ForceDrawingTroughPosition(Vector3 position) {
		if (workingMouseTrail.Count == 0) {
			workingMouseTrail.Add(position);
		} else {
			float dist = Vector3.Distance((Vector3)workingMouseTrail[workingMouseTrail.Count-1], position);
			
			// min delta reached
			if (dist > 0.1F && dist < 0.2F) {
				workingMouseTrail.Add(position);

			// max delta reached
			} else if (dist >= 0.2F) {
				
				Vector3 p2 = position;
				Vector3 p1 = (Vector3)workingMouseTrail[workingMouseTrail.Count-1];
				
				float ang = Mathf.Atan2(p2.y - p1.y, p2.x - p1.x);

				Vector3 n;
				n = new Vector3(p1.x+0.2F*Mathf.Cos(ang),p1.y+0.2F*Mathf.Sin(ang));
				workingMouseTrail.Add(n);
				
				n = new Vector3(p1.x+0.3F*Mathf.Cos(ang),p1.y+0.3F*Mathf.Sin(ang));
				workingMouseTrail.Add(n);
				
				n = new Vector3(p1.x+0.4F*Mathf.Cos(ang),p1.y+0.4F*Mathf.Sin(ang));
				workingMouseTrail.Add(n);
				
				n = new Vector3(p2.x-0.4F*Mathf.Cos(ang),p2.y-0.4F*Mathf.Sin(ang));
				workingMouseTrail.Add(n);

				n = new Vector3(p2.x-0.3F*Mathf.Cos(ang),p2.y-0.3F*Mathf.Sin(ang));
				workingMouseTrail.Add(n);

				n = new Vector3(p2.x-0.2F*Mathf.Cos(ang),p2.y-0.2F*Mathf.Sin(ang));
				workingMouseTrail.Add(n);
				
				workingMouseTrail.Add(position);
			}
		}
	}
	
	/// <summary>
	/// Adds the current pen position to the trail with the same spacing rules.
	/// </summary>
	void PushPenPosition() {
		ForceDrawingTroughPosition(penPosition);
	}
	
	
	/// <summary>
	/// Starts a stroke: clears the trail, seeds it with the pen position, and creates the working
	/// object from drawingPrefab with collisions off until SetPhysicsAttributes. Its LineRenderer
	/// uses the provisional material until SetLineRendererAttributes swaps it. Because the object
	/// sits at the origin with no rotation, local vertex positions equal world positions.
	/// </summary>
	void StartDrawing() {
		drawState = DrawStates.Drawing;
		
		workingInk = 0;
		
		workingMouseTrail.Clear();
		PushPenPosition();
		
		workingGo = (GameObject)Instantiate(drawingPrefab, Vector3.zero, Quaternion.AngleAxis(0, Vector3.up));
		
		workingGo.rigidbody.detectCollisions = false;
		
		workingGo.name = "Working Drawing";
		workingDrawing = (Drawing)workingGo.AddComponent(typeof(Drawing));
		lr = (LineRenderer)workingGo.AddComponent(typeof(LineRenderer));
		lr.SetWidth(width, width);
		lr.material = drawingAttributes.notPhysicalYet;
		lr.material.renderQueue = drawingAttributes.layer;
		
		
		lr.useWorldSpace = false;
		
		// Baseline from which UpdateDrawing measures the next charged distance.
		lastPenPosition = penPosition;
	}
	
	
	/// <summary>
	/// Moves only the direct children, the segment colliders and sound object, onto the
	/// DrawingColliders layer; deeper objects keep their layer.
	/// </summary>
	void AssignDrawingCollidersLayer() {
		Transform t = workingGo.transform;
		for (int i=0;i<t.childCount;i++) {
			Transform c = t.GetChild(i);
			c.gameObject.layer = drawingCollidersLayerId;
		}
	}
	
	void AssignDrawingLayer() {
		// Assign layer to working GO
		workingGo.layer = drawingLayerId;
	}
	
	/// <summary>
	/// Simplifies the trail with Douglas-Peucker (tolerance 0.5, or 0.2 under 100 points so short
	/// strokes keep more detail). It then builds one capsule per segment under the working object.
	/// The simplified trail replaces workingMouseTrail, so later steps see the reduced points.
	/// </summary>
	void CreateCollidersCapsule() {
		
		float douglasPrecision = 0.5F;
		if (workingMouseTrail.Count < 100) {
			douglasPrecision = 0.2F;
		}
		
		
		// The unsimplified trail is kept in case the two-point case below needs to rebuild from
		// it.
		ArrayList mousetrailCopy = (ArrayList)workingMouseTrail.Clone();
		
		workingMouseTrail = Utility.DouglasPeuckerReductionAL(workingMouseTrail, douglasPrecision);
		Vector3 mousePoint = Vector3.zero;
		Vector3 mousePoint2 = Vector3.zero;

		Vector3 colliderCenter = Vector3.zero;
		float length = 0;
		
		

		// Two points don't make a drawing, so make the mousetrail into something better
		if (workingMouseTrail.Count == 2) {
			mousePoint2 = (Vector3)workingMouseTrail[1];
			mousePoint = (Vector3)workingMouseTrail[0];
			
			// A two-point result that is under 1 unit apart in x or in y is replaced. The new
			// trail is the first original point, then the points with the smallest x, largest x,
			// largest y and smallest y, in that order.
			if (Math.Abs(mousePoint2.x - mousePoint.x) < 1 || Math.Abs(mousePoint2.y - mousePoint.y) < 1) {
				workingMouseTrail = (ArrayList)mousetrailCopy.Clone();
				
				mousetrailCopy.Clear();
				mousetrailCopy.Add(workingMouseTrail[0]);
				
				int minXi = 0;
				int maxXi = 0;
				int minYi = 0;
				int maxYi = 0;
				
				for (int i=1;i<workingMouseTrail.Count;i++) {
					mousePoint2 = (Vector3)workingMouseTrail[i];
					mousePoint = (Vector3) workingMouseTrail[minXi];
					
					if (mousePoint2.x < mousePoint.x) {
						minXi = i;
					}
					
					mousePoint = (Vector3) workingMouseTrail[maxXi];
					
					if (mousePoint2.x > mousePoint.x) {
						maxXi = i;
					}
					
					mousePoint = (Vector3) workingMouseTrail[minYi];
					
					if (mousePoint2.y < mousePoint.y) {
						minYi = i;
					}
					
					mousePoint = (Vector3) workingMouseTrail[maxYi];
					
					if (mousePoint2.y > mousePoint.y) {
						maxYi = i;
					}
				}
				
				mousetrailCopy.Add(workingMouseTrail[minXi]);
				mousetrailCopy.Add(workingMouseTrail[maxXi]);
				mousetrailCopy.Add(workingMouseTrail[maxYi]);
				mousetrailCopy.Add(workingMouseTrail[minYi]);
				
				workingMouseTrail = (ArrayList)mousetrailCopy.Clone();
			}
		}
		

		// Capsules start on the Triggers layer and only the first is tagged, so later code finds
		// each drawing by one tagged child.
		for (int i=1;i<workingMouseTrail.Count;i++) {
			mousePoint = (Vector3)workingMouseTrail[i-1];
			mousePoint2 = (Vector3)workingMouseTrail[i];
			
			
			// Create colliders
			GameObject go = new GameObject("segment " + i);
			go.layer = triggersLayerId;
			
			if (i == 1) {
				go.tag = "Drawings";
			}
			
			go.transform.parent = workingGo.transform;
			
			CapsuleCollider cc = (CapsuleCollider) go.AddComponent(typeof(CapsuleCollider));
			
			cc.material = drawingAttributes.physicsMaterial;
			
			// Set collider attributes
			cc.radius = width * 0.5F;
			// Direction 0 lays the capsule along its local x axis, which the z rotation below
			// turns onto the segment.
			cc.direction = 0;
			
			float ang = Mathf.Atan2(mousePoint2.y - mousePoint.y, mousePoint2.x - mousePoint.x);
	 		float angDeg = ang * Mathf.Rad2Deg;
			
			// The outer ends are pulled in by the radius, so adding 2*radius to the height makes
			// the end caps finish exactly on the trail ends. With width 1.6, a single segment from
			// (0,0) to (10,0) becomes (0.8,0) to (9.2,0), and a capsule of height 10 centred at 5
			// spans 0..10.
			if (i == 1) {
				mousePoint = new Vector3(mousePoint.x+cc.radius*Mathf.Cos(ang),mousePoint.y+cc.radius*Mathf.Sin(ang), 0);
			}
			
			if (i == workingMouseTrail.Count -1) {
				mousePoint2 = new Vector3(mousePoint2.x-cc.radius*Mathf.Cos(ang),mousePoint2.y-cc.radius*Mathf.Sin(ang), 0);
			}
			
			colliderCenter = mousePoint2-mousePoint;
			length = colliderCenter.magnitude;
			
			cc.height = length + 2*cc.radius;
			
			// Local position equals world position here because the working object sits at the
			// origin.
			go.transform.localPosition = (mousePoint+mousePoint2) / 2F;
			go.transform.rotation = Quaternion.AngleAxis(angDeg, Vector3.forward);
			
		}
	}
	
	/// <summary>
	/// Creates a child sound object at _pos and records it in drawingSoundGo, which CombineDrawings
	/// destroys when this drawing is absorbed. A rolloff factor of 0 turns off the AudioSource's
	/// distance attenuation.
	/// </summary>
	void AddSound(Drawing _d, Vector3 _pos) {
		GameObject soundGo = new GameObject("drawingSound");
		soundGo.transform.parent = _d.transform;
		_d.drawingSoundGo = soundGo;
		
		soundGo.transform.position = _pos;
		
		soundGo.AddComponent(typeof(AudioSource));
		soundGo.audio.clip = drawingAttributes.fallSound;
		soundGo.audio.playOnAwake = false;
		soundGo.audio.rolloffFactor = 0;
		
		Audio sndAudio = (Audio)soundGo.AddComponent(typeof(Audio));
		
		sndAudio.soundDist = 200;
		sndAudio.volume = 0.4F;
	}
	
	/// <summary>
	/// Box variant with coarser simplification (2, or 0.7 under 100 points). Each box is width
	/// across, segment length plus 1 along, and 10 deep in z. Its length runs along local y, hence
	/// the extra 90 degrees of rotation, and the +1 overlaps neighbours by 0.5 at each end.
	/// </summary>
	void CreateCollidersBox() {
		float douglasPrecision = 2F;
		if (workingMouseTrail.Count < 100) {
			douglasPrecision = 0.7F;
		}
	
		workingMouseTrail = Utility.DouglasPeuckerReductionAL(workingMouseTrail, douglasPrecision);
		
		// Transform line segments into colliders
		Vector3 mousePoint = Vector3.zero;
		Vector3 mousePoint2 = Vector3.zero;

		Vector3 colliderCenter = Vector3.zero;
		float length;
		

		for (int i=1;i<workingMouseTrail.Count;i++) {
			mousePoint = (Vector3)workingMouseTrail[i-1];
			mousePoint2 = (Vector3)workingMouseTrail[i];
			
			
			// Create colliders
			GameObject go = new GameObject("segment " + i);
			go.layer = (int)layerTriggers;
			if (i == 1) {
				go.tag = "Drawings";
			}
			
			go.transform.parent = workingGo.transform;
			
			BoxCollider bc = (BoxCollider) go.AddComponent(typeof(BoxCollider));
			
			bc.material = drawingAttributes.physicsMaterial;
			
			float ang = Mathf.Atan2(mousePoint2.y - mousePoint.y, mousePoint2.x - mousePoint.x);
	 		float angDeg = ang * Mathf.Rad2Deg;

			colliderCenter = mousePoint2-mousePoint;
			length = colliderCenter.magnitude;
			
			bc.size = new Vector3(width, length+1, 10);
			
			go.transform.localPosition = (mousePoint+mousePoint2) / 2F;
			go.transform.rotation = Quaternion.AngleAxis(angDeg+90, Vector3.forward);
			
			// Create sound objects
			if (i == 1) {
				GameObject soundGo = new GameObject("drawingSound");
				soundGo.transform.parent = workingGo.transform;
				
				soundGo.transform.position = go.transform.position;
				
				soundGo.AddComponent(typeof(AudioSource));
				soundGo.audio.clip = drawingAttributes.fallSound;
				soundGo.audio.playOnAwake = false;
				soundGo.audio.rolloffFactor = 0;
				
				Audio sndAudio = (Audio)soundGo.AddComponent(typeof(Audio));
				
				sndAudio.soundDist = 200;
				sndAudio.volume = 0.4F;
				
			}
		}
	}
	
	/// <summary>
	/// Ends the current stroke. It is kept only if it spent at least minimumDrawDistance and at
	/// least 1 ink; otherwise that ink is returned at once and the object destroyed. The order
	/// matters. The overlap test runs on the full trail before collider creation replaces it with
	/// the simplified one. CombineDrawings runs while the new segments are still on Triggers, so
	/// its casts on the drawing-collider layer only find other drawings. Only after that are the
	/// layers reassigned.
	/// </summary>
	void StopDrawing() {
		drawState = DrawStates.Idle;
		
		if (workingInk >= minimumDrawDistance && workingInk >= 1) {
			// Ready rebuilding.. optimizing.. etc
			RebuildDrawing();
			
			SetDrawingAttributues();
			SetLineRendererAttributes();
			
			// Any trail segment hitting a collider that has a rigidbody marks the new drawing for
			// deletion.
			bool delete = DrawingOverlapsCollider();
			
			
			// Create colliders
			if (useBoxcolliders) {
				CreateCollidersBox();
			} else {
				CreateCollidersCapsule();
			}
			// Set physics
			SetPhysicsAttributes();
			
			// Add script for collisions sparks
			SetCollisionSparksAttributes();

			
			// add sound script
			workingGo.AddComponent(typeof(DrawingsSound));
			
			workingDrawing.mousetrail = (ArrayList)workingMouseTrail.Clone();
			

			
			// A drawing marked for deletion is never combined. A combined one already got a sound
			// from CombineDrawings, so only a standalone drawing gets one here, at its middle
			// trail point.
			if (!delete && !CombineDrawings()) {
				AddSound(workingDrawing, (Vector3)workingDrawing.mousetrail[workingDrawing.mousetrail.Count/2]);
			}
			
			AssignDrawingCollidersLayer();
			AssignDrawingLayer();
			
			// Drawings that overlap or spent under 5 ink are deleted after being fully built.
			if (delete || workingInk < 5) {
				workingDrawing.Delete(true);
			}
			
			workingInk = 0;
		} else {
			
			// The short stroke's ink is taken straight off inkUsed, with no refill animation.
			inkUsed -= workingInk;
			workingInk = 0;
			
			Destroy(workingGo);
			
		}
	}
	
	
	/// <summary>
	/// Casts each trail segment against every layer but triggers and drawing colliders. Only hits
	/// whose collider has a rigidbody count; colliders without one do not block the drawing here.
	/// </summary>
	bool DrawingOverlapsCollider() {
		// Check overlaps with existing drawings and walls and floors
		// If there are, delete the drawing - it's useless anyway. This also prohibits drawing through objects.
		RaycastHit rh;
		for (int i=1;i<workingMouseTrail.Count;i++) {
			Vector3 mousePoint = (Vector3)workingMouseTrail[i-1];
			Vector3 mousePoint2 = (Vector3)workingMouseTrail[i];
			
			if (Physics.Linecast(mousePoint, mousePoint2, out rh, layerPhysicsColliders)) {
				if (rh.rigidbody != null) {
					return true;
				}
			}
		}
		
		return false;
		
	}
	
	/// <summary>
	/// Finds other drawings touching the new stroke. Each segment's start point is checked with a
	/// 0.1 sphere, and the segment is cast repeatedly against drawing colliders. Each found object
	/// is listed once and its colliders are moved to Default so later casts skip it. If any were
	/// found, the stroke and all of them become DrawingParts under one new drawing. That drawing's
	/// ink and mass are the sums of theirs, and the method returns true.
	/// </summary>
	bool CombineDrawings() {
		
		
		RaycastHit rh;
		ArrayList combineArr = new ArrayList();
		// Combine drawings
		for (int i=1;i<workingMouseTrail.Count;i++) {
			Vector3 v1 = (Vector3)workingMouseTrail[i-1];
			Vector3 v2 = (Vector3)workingMouseTrail[i];
			
			// first overlapsphere
			Collider[] colliders = Physics.OverlapSphere(v1, 0.1F, layerDrawingColliders);
			for (int ci=0;ci<colliders.Length;ci++) {
				if (colliders[ci].attachedRigidbody == null) continue;
				if (colliders[ci].attachedRigidbody.gameObject != workingGo && !combineArr.Contains(colliders[ci].attachedRigidbody.gameObject)) {
					GameObject go = colliders[ci].attachedRigidbody.gameObject;
					
					// check if the gameobject has a RemoveRigidbody script, if so.. find the real drawing
					if (go.GetComponentInChildren(typeof(RemoveRigidbody)) != null && go.transform.parent != null) {
						
					
						Drawing d;
						go = go.transform.parent.gameObject;
						
						
						for (d=null;go.transform.parent != null && d == null;go = go.transform.parent.gameObject) {
							if (go.GetComponentInChildren(typeof(RemoveRigidbody)) != null) {
								d = (Drawing)go.GetComponent(typeof(Drawing));
							}
						}
					}
					combineArr.Add(go);
					
					Component[] cs;
					if (useBoxcolliders) {
						cs = go.GetComponentsInChildren(typeof(BoxCollider));
					} else {
						cs = go.GetComponentsInChildren(typeof(CapsuleCollider));
					}
					
					for (int c=0;c<cs.Length;c++) {
						Collider col = (Collider)cs[c];
						col.gameObject.layer = layerDefault;
					}
				}
			}
			
			// if line collides with drawing, combine them
			while (Physics.Linecast(v1, v2, out rh, layerDrawingColliders)) {
				// The next cast starts just past this hit, so a collider that stays on the layer
				// is not hit again.
				v1 = rh.point + (v2 - v1).normalized * 0.01F;
				// Colliders without a rigidbody are passed over, but the cast still moves on past
				// them.
				if (rh.rigidbody == null) {
					continue;
				}
				
				// if already taken care of, ignore it
				if (rh.rigidbody.gameObject != workingGo && !combineArr.Contains(rh.rigidbody.gameObject)) {
					GameObject go = rh.rigidbody.gameObject;
					if (go.GetComponentInChildren(typeof(RemoveRigidbody)) != null && go.transform.parent != null) {
						
						Drawing d;
						go = go.transform.parent.gameObject;
						
						
						for (d=null;go.transform.parent != null && d == null;go = go.transform.parent.gameObject) {
							if (go.GetComponentInChildren(typeof(RemoveRigidbody)) != null) {
								d = (Drawing)go.GetComponent(typeof(Drawing));
							}
						}
					}
					combineArr.Add(go);
					
					Component[] cs;
					if (useBoxcolliders) {
						cs = go.GetComponentsInChildren(typeof(BoxCollider));
					} else {
						cs = go.GetComponentsInChildren(typeof(CapsuleCollider));
					}
					
					for (int c=0;c<cs.Length;c++) {
						Collider col = (Collider)cs[c];
						col.gameObject.layer = layerDefault;
					}
				}
			}
		}
		
		if (combineArr.Count > 0) {
			// then: combine the colliding drawings
			
			// Create a new drawing object
			GameObject drawingGo = (GameObject) Instantiate(drawingPrefab, Vector3.zero, Quaternion.AngleAxis(0, Vector3.up));
			drawingGo.name = "Combined drawing " + drawingGo.GetInstanceID();
			
			// destroy Drawing (clean up children) after copying the inkAmount and particleeffect
	
			// Copy Rigidbody values from the drawing that will be destroyed
			float newMass =  workingGo.rigidbody.mass;
			
			float newInk = workingInk;

			// Strip the components from the old drawing object
			RemoveComponentsFromCombinedDrawing(workingGo);
			
			// The stroke becomes a plain part: its ink, delete effect, line data and trail move to
			// a DrawingPart before its Drawing is removed. The trail copy is what FindConnections
			// later tests for intersections.
			DrawingPart thisDrawingPart = (DrawingPart)workingGo.AddComponent(typeof(DrawingPart));
			thisDrawingPart.inkAmount = workingDrawing.inkAmount;
			thisDrawingPart.deleteEffect = workingDrawing.deleteEffect;
			thisDrawingPart.lineRenderPos = workingDrawing.lineRenderPos;
			thisDrawingPart.mousetrail = (ArrayList) workingDrawing.mousetrail.Clone();
			
			// Calculate a new point to put the audio element, put it in the center of the drawing
			Vector3 newSoundPos = (Vector3)thisDrawingPart.mousetrail[thisDrawingPart.mousetrail.Count / 2];
			
			Destroy(workingDrawing);
			
			workingGo.transform.parent = drawingGo.transform;
			
			// Add combined drawings logic
			for (int i=0;i<combineArr.Count;i++) {
				GameObject go = (GameObject)combineArr[i];
				
				// Capsule colliders go back to DrawingColliders now that the casting is done.
				Component[] cs = go.GetComponentsInChildren(typeof(CapsuleCollider));
				
				foreach (CapsuleCollider c2 in cs) {
					c2.gameObject.layer = drawingCollidersLayerId;
				}
				
				Drawing scriptDrawing = (Drawing)go.GetComponent(typeof(Drawing));
				
				Destroy(scriptDrawing.drawingSoundGo);
				
				newInk += scriptDrawing.inkAmount;
				
				// A drawing that was already combined keeps its existing parts and gets no new
				// DrawingPart of its own.
				if (!scriptDrawing.isCombined) {
					DrawingPart drawingPart = (DrawingPart)go.AddComponent(typeof(DrawingPart));
					drawingPart.inkAmount = scriptDrawing.inkAmount;
					drawingPart.deleteEffect = scriptDrawing.deleteEffect;
					drawingPart.lineRenderPos = scriptDrawing.lineRenderPos;
				}
				
				Destroy(scriptDrawing);
				
				
				newMass += go.rigidbody.mass;
				
				// Strip the components from the old drawing object
				RemoveComponentsFromCombinedDrawing(go);
				
				// Set on each pass, so after the loop the new drawing's mass equals the sum of all
				// absorbed masses.
				drawingGo.rigidbody.mass = newMass;
				
				
				go.transform.parent = drawingGo.transform;
			}
			
			// Set drawing attributes
			Drawing d = (Drawing)drawingGo.AddComponent(typeof(Drawing));
			d.isCombined = true;
			d.inkAmount = newInk;
			d.deleteEffect = drawingAttributes.particleOnDeleteEffect;
			d.combined = true;
			// Unlike the new stroke, the combined body is made dynamic here and woken so it
			// responds to physics at once.
			d.rigidbody.isKinematic = false;

			d.rigidbody.WakeUp();


			drawingGo.AddComponent(typeof(DrawingsSound));
			
			AddSound(d, newSoundPos);

			
			return true;
		}
		
		return false;
	}
	
	static RaycastHit FindRootDrawingGameObject(RaycastHit rh, ArrayList combineArr) {
		GameObject go = rh.rigidbody.gameObject;
		
			
		// IF there is a drawing object attached to the found rigidbody,
		// traverse the tree and find the root parent with the drawing script

		while (go.GetComponent(typeof(Drawing)) == null) {
			go = go.rigidbody.transform.parent.rigidbody.gameObject;
		}
		
		combineArr.Add(go);
		
		return rh;
	}
	
	/// <summary>
	/// Strips what makes an object a standalone drawing (joint, sound, spark script, object
	/// attributes) so it can live as a child part. The added RemoveRigidbody handles its rigidbody.
	/// </summary>
	void RemoveComponentsFromCombinedDrawing(GameObject go) {
		Destroy(go.GetComponent(typeof(ConfigurableJoint)));
		go.AddComponent(typeof(RemoveRigidbody)); // use this script to remove the rigidbody in intervals .. ugly but works
		
		Destroy(go.GetComponent(typeof(DrawingsSound)));
		Destroy(go.audio);
		
		Destroy(go.GetComponent(typeof(ColissionParticleScript)));
		
		// Drawing specific
		Destroy(go.GetComponent(typeof(ObjectAttributes)));
	}
	
	
	void SetCollisionSparksAttributes() {
		ColissionParticleScript cps = (ColissionParticleScript)workingGo.AddComponent(typeof(ColissionParticleScript));
		// Collision sparks need an impact speed of at least 1000 before they show.
		cps.minCollisionVelocity = 1000;
		cps.particleSystem = drawingAttributes.particleEffect;
	}
	
	void SetPhysicsAttributes() {
		workingGo.rigidbody.detectCollisions = true;
		workingGo.rigidbody.isKinematic = false;
		
		// Mass grows with ink spent: 20 ink with a density factor of 0.5 gives 20*0.5*6 = 60.
		workingGo.rigidbody.mass = workingInk * drawingAttributes.densityScaleFactor * 6;
		
		workingGo.rigidbody.WakeUp();
	}
	
	
	void SetLineRendererAttributes() {
		
		// Replaces the provisional stroke material with the final one and keeps the render queue
		// from drawingAttributes.layer.
		if (lr == null) return;
		
		lr.material = drawingAttributes.material;
		lr.material.renderQueue = drawingAttributes.layer;
	}
	
	
	void SetDrawingAttributues() {
		// Set attributes
		if (workingDrawing == null) {
			return;
		}
		workingDrawing.tag = "Drawings";
		workingDrawing.name = "Drawing (" + workingDrawing.GetInstanceID() + ")";
		workingDrawing.inkAmount = workingInk;
		workingDrawing.deleteEffect = drawingAttributes.particleOnDeleteEffect;
	}
	
	
	/// <summary>
	/// Rewrites every LineRenderer vertex from the trail on each call, so the cost grows with the
	/// stroke length.
	/// </summary>
	void RebuildDrawing() {
		
		if (lr == null) {
			return;
		}
		
		lr.SetVertexCount(workingMouseTrail.Count);
		for (int i=0;i<workingMouseTrail.Count;i++) {
			lr.SetPosition(i, (Vector3)workingMouseTrail[i]);
		}
		
	}
	
	/// <summary>
	/// Charges ink for pen movement. Moves under minimumDrawDistance add a point but leave
	/// lastPenPosition unchanged, so they build up. With a minimum of 6 and moves of 2 per frame,
	/// the third frame measures 6 and charges 6 at once. A move longer than the ink left is cut to
	/// that length, and penPosition itself is moved to the cut point.
	/// </summary>
	void UpdateDrawing() {
		
		// Calculate distance
		float distance = Vector3.Distance(penPosition, lastPenPosition);
		
		// too small, don't bother
		if (distance < minimumDrawDistance) {
			PushPenPosition();
			return;
		} else {
			
			// When out of ink ..
			float maxInkCapacity = inkCapacity - inkUsed;
			if (distance < maxInkCapacity) {
				PushPenPosition();
			} else {
				// pen position = maxCapacity vector
				float ang = Mathf.Atan2(penPosition.y - lastPenPosition.y, penPosition.x - lastPenPosition.x);

				// Last (0,0), pen (10,0) and 4 ink left give (4,0), so the charge below uses up
				// the ink exactly.
				penPosition = lastPenPosition + new Vector3((maxInkCapacity)*Mathf.Cos(ang),(maxInkCapacity)*Mathf.Sin(ang));
				
				
				distance = maxInkCapacity;
				PushPenPosition();
			}
		}
			
		RebuildDrawing();
		
		// Alter ink capacity
		workingInk += distance;
		inkUsed += distance;
		distanceDrawn += distance;
		
		
		lastSegment = penPosition - lastPenPosition;
		
		lastPenPosition = penPosition;
		
		// for the cool combine effect.
		CheckForCombineFeedBack();
	}
	
	/// <summary>
	/// Shows the combine circle for one second when the pen comes within 0.5 of another drawing's
	/// colliders. The early return keeps a second timer from starting while it is visible.
	/// </summary>
	void CheckForCombineFeedBack() {
		if (combineCircle.active) return;
		
		Collider[] colliders = Physics.OverlapSphere(penPosition, 0.5F, layerDrawingColliders);
		
		if (colliders.Length > 0) {
			combineCircle.active = true;
			Tools.Invoke("StopCombineCircle", 1F, gameObject);
		}
		
	}
	
	void StopCombineCircle() {
		combineCircle.active = false;
	}
	
	
	// Remaining ink percentage
	public float RemainingInk {
		 get {
			return inkPercentage;
		 }
	}
	
	
	// Ink comes from erasers, these call these methods
	public void ReplenishInk(float amount, bool movePen) {
		if (movePen) {
			AnimateReplenishDelete(amount);
		} else {
			AnimateReplenish(amount);
		}
	}
	
	public void ReplenishInkFromPickup(float amount, bool movePen) {
		if (movePen) {
			AnimateReplenishDelete(amount);
		} else {
			AnimateReplenish(amount);
		}
		
		// Pickup ink also counts toward what a resume or a steal gives back.
		inkSinceLastCheckPoint += amount;
	}
	
	/// <summary>
	/// Unless the full-marker setting is on, this drops the current stroke and clears drawings. It
	/// then animates ink back to capacity minus pickups since the checkpoint: with capacity 100, 30
	/// picked up and inkUsed 100, 30 is refunded. When inkUsed is below that level the amount is
	/// negative and ink is taken away.
	/// </summary>
	public void HandleMosterStealing() {
		if (!SettingsHandler.fullMarker) {
			CancelDrawing();
			Drawing.Clean(false);
			AnimateReplenishDelete(inkUsed - (inkCapacity - inkSinceLastCheckPoint));
		}
	}
	
	/// <summary>
	/// Only acts mid-stroke: it clears the stroke reference and ink and sets inkUsed to capacity,
	/// which the refund in HandleMosterStealing then counts down from.
	/// </summary>
	void CancelDrawing() {
		if (drawState == DrawStates.Drawing) {
			drawState = DrawStates.Idle;
			workingGo = null;
			workingInk = 0;
			
			inkUsed = inkCapacity;
		}
	}
	
	
	
	
	/// <summary>
	/// Adds to the pending refund and restarts the animation, so back-to-back refunds ease in
	/// together. inkLevel is re-snapshotted only when nothing was pending.
	/// </summary>
	void AnimateReplenishDelete(float amount) {
		
		if (this.amount == 0) {
			inkLevel = inkUsed;
		}
		
		this.amount += amount;
		
		inkAnimationCounter = 0;
		state = PenStates.DeleteReplenish;
	}
	
	void AnimateReplenish(float amount) {
		
		if (this.amount == 0) {
			inkLevel = inkUsed;
		}
	
		this.amount += amount;
		
		inkAnimationCounter = 0;
		
		state = PenStates.Replenish;
	}
	
	
	// Add score
	public void AdjustScore(float amount) {
		Message.Instance.Send("score", "AddToScore", amount);
	}
	
	void ShowDeleteHint(Vector3 origin) {
		
		// Casts through the pen along z, from 10 in front to 10 behind, so any drawing collider
		// under the pen on screen is found whatever its depth.
		Vector3 v1 = penPosition + Vector3.forward * 10;
		Vector3 v2 = penPosition - Vector3.forward * 10;
		
		// first line cast
		RaycastHit rh;
		if (Physics.Linecast(v1, v2, out rh, layerDrawingColliders)) { 
			// Only colliders that belong to a rigidbody turn the hint on.
			if (rh.collider.attachedRigidbody != null) {
				Drawing rd = (Drawing)rh.collider.attachedRigidbody.GetComponent(typeof(Drawing));
				Hints.instance.showDeleteHint = true;
			}
		}
	}
	
	/// <summary>
	/// Uses the same z cast as the hint. If the hit collider's parent is a DrawingPart, only that
	/// part is removed; otherwise the whole Drawing found up the hierarchy is deleted.
	/// </summary>
	void DeleteDrawingAtPosition(Vector3 position) {
		Vector3 v1 = penPosition + Vector3.forward * 10;
		Vector3 v2 = penPosition - Vector3.forward * 10;
		
		// first line cast
		RaycastHit rh;
		if (Physics.Linecast(v1, v2, out rh, layerDrawingColliders)) { 
			DrawingPart dp = null;
			Transform t = rh.collider.transform.parent;
			dp = (DrawingPart) t.GetComponent(typeof(DrawingPart));
			Drawing d = (Drawing)Tools.GetComponentInParents(rh.collider.transform, typeof(Drawing));
			if (dp == null) {
				d.Delete(true);
			} else {
				DeleteDrawingPart(dp);
			}
		}
	}
	
	
	/// <summary>
	/// Removes one part of a combined drawing and regroups the rest. The part's ink is refunded
	/// with the pen held on the plane, and it is taken off the root's total. Destroy takes effect
	/// only at the end of the frame, so the part still shows up among the children. That is why the
	/// remaining array is one shorter and the loop skips it. Parts still connected to each other
	/// through intersecting trail segments end up in the same new drawing.
	/// </summary>
	void DeleteDrawingPart(DrawingPart dp) {
		Drawing root = (Drawing)Tools.GetComponentInParents(dp.transform, typeof(Drawing));
		string s = dp.name;
		
		Rigidbody rb = root.rigidbody;

		ReplenishInk(dp.inkAmount, true);
		root.inkAmount -= dp.inkAmount;
		
		dp.SpawnInkParticles();
		Destroy(dp.gameObject);
		
		Component[] cs = root.GetComponentsInChildren(typeof(DrawingPart));
		
		DrawingPart[] remainingParts = new DrawingPart[cs.Length-1];
		
		// All remaining parts
		int k = 0;
		for (int i=0;i<cs.Length;i++) {
			DrawingPart g = (DrawingPart)cs[i];
			// stop counting me
			if (g.gameObject == dp.gameObject) {
				dp.MakeColliderPoints();
				continue;
			}
			
			remainingParts[k] = (DrawingPart)cs[i];
			remainingParts[k].MakeColliderPoints();
			k++;
		}
		
		ArrayList connectionArr = new ArrayList();
		// Parts the removed one was touching, tested by segment intersection on the trails just
		// rebuilt by MakeColliderPoints.
		connectionArr = FindConnections(dp, remainingParts);
		
		
		// if only one connections was found, just combine.
		if (connectionArr.Count == 1) {
			GameObject go = new GameObject("DrawingRecombined" + (int)Time.realtimeSinceStartup);
			
			float inkAmount = 0;
			
			for (int i=0;i<remainingParts.Length;i++) {
				if (remainingParts[i].gameObject == dp.gameObject) continue;
				
				remainingParts[i].transform.parent = go.transform;
				inkAmount += remainingParts[i].inkAmount;
			}
			
			// add combined drawing logic
			Drawing d = (Drawing)go.AddComponent(typeof(Drawing));
			d.deleteEffect = dp.deleteEffect;
			d.combined = true;
			d.isCombined = true;
			
			// If the new object already has a Rigidbody, AddRB runs after a fixed step and acts
			// only if it is missing by then; otherwise one is added here.
			if (d.gameObject.rigidbody != null) {
				StartCoroutine(AddRB(d.gameObject));
			} else {
				d.gameObject.AddComponent(typeof(Rigidbody));
			}
			
			d.rigidbody.mass = inkAmount * drawingAttributes.densityScaleFactor * 6;
			d.inkAmount = inkAmount;

			// The joint holds the new drawing to the 2D plane, like other finished drawings.
			CreateJoint2D(go);
			
			
			Destroy(root.gameObject);
		} else {
			// Create the groups from all remaining parts, so parts the deleted one did not reach
			// keep a drawing of their own
			
			ArrayList drawingArr = new ArrayList();
			ArrayList usedArr = new ArrayList();
			
			// Breadth-first grouping: each part not yet used starts a group, and parts reached
			// through intersections join it. usedArr puts every part in exactly one group, so
			// parts that lost their link through the removed one get a drawing of their own.
			for (int i=0;i<remainingParts.Length;i++) {
				DrawingPart firstPart = remainingParts[i];
				
				ArrayList foundArr = new ArrayList();
				ArrayList toTraverseArr = new ArrayList();
				
				if (usedArr.Contains(firstPart)) continue;
				
				foundArr.Add(firstPart);
				usedArr.Add(firstPart);
				
				toTraverseArr = FindConnections(firstPart, remainingParts);
				
				while (toTraverseArr.Count > 0) {
					
					DrawingPart nextPart = (DrawingPart)toTraverseArr[0];
					
					ArrayList foundArr2 = new ArrayList();
					foundArr2 = FindConnections(nextPart, remainingParts);
					
	
					// Found it
					if (!foundArr.Contains(nextPart)) {
						foundArr.Add(nextPart);
						
						if (!usedArr.Contains(nextPart)) {
							usedArr.Add(nextPart);
						}
					}
					
					// found parts with connections to this one, so check those
					toTraverseArr.RemoveAt(0);

					for (int x=0;x<foundArr2.Count;x++) {
						
						if (!foundArr.Contains(foundArr2[x]) && !usedArr.Contains(foundArr2[x])) {
							toTraverseArr.Add(foundArr2[x]);
							usedArr.Add(foundArr2[x]);
						}
					}
				}
				
				drawingArr.Add(foundArr);	
			}
			
			ArrayList newDrawingArr = new ArrayList();
			
			for (int d=0;d<drawingArr.Count;d++) {
				if (((ArrayList)drawingArr[d]).Count == 0) continue;
				
				GameObject go = new GameObject("DrawingRecombined" + d);
				
				float inkAmount = 0;
				
				for (int i=0;i<((ArrayList)drawingArr[d]).Count;i++) {
					DrawingPart part = (DrawingPart)((ArrayList)drawingArr[d])[i];
					
					part.transform.parent = go.transform;
					
					inkAmount += part.inkAmount;
				}
				
				// combine remaining drawings
				
				Drawing drwng = (Drawing)go.AddComponent(typeof(Drawing));
				drwng.combined = true;
				drwng.isCombined = true;
				drwng.deleteEffect = root.deleteEffect;
				drwng.inkAmount = inkAmount;
				
				// Each group gets its own rigidbody with mass from its summed ink, then the old
				// root is destroyed.
				go.AddComponent(typeof(Rigidbody));
				
				drwng.rigidbody.mass = inkAmount * drawingAttributes.densityScaleFactor * 6;
				
				CreateJoint2D(go);
				
				newDrawingArr.Add(go);
			}
			
			Destroy(root.gameObject);
		
		}
	}
	
	/// <summary>
	/// Reads each trail as point pairs (0-1, 2-3, ...), each pair being one segment; with an odd
	/// count the last point is ignored. It returns every other part that has a segment crossing one
	/// of dp's, each listed once.
	/// </summary>
	ArrayList FindConnections(DrawingPart dp, DrawingPart[] parts) {
		// FindConnections
		ArrayList al = new ArrayList();
		
		Vector3 v1 = Vector3.zero;
		Vector3 v2 = Vector3.zero;
		Vector3 v3 = Vector3.zero;
		Vector3 v4 = Vector3.zero;
		
		bool foundOne = false;
		
		for (int i=0;i<dp.mousetrail.Count/2;i++) {
			v1 = (Vector3)dp.mousetrail[i*2];
			v2 = (Vector3)dp.mousetrail[i*2+1];
			
			for (int o=0;o<parts.Length;o++) {
				if (parts[o].gameObject == dp.gameObject) continue;
				if (al.Contains(parts[o])) continue;
				
				foundOne = false;
				for (int p=0;p<parts[o].mousetrail.Count/2 && !foundOne;p++) {
					v3 = (Vector3)parts[o].mousetrail[p*2];
					v4 = (Vector3)parts[o].mousetrail[p*2+1];
					
					if (LinesIntersect2nd(v1, v2, v3, v4)) {
						al.Add(parts[o]);
						foundOne = true;
					}
				}
			}
		}
		
		
		return al;
	}
	
	
	/// <summary>
	/// Tests whether two 2D segments cross, using only x and y. Exactly parallel segments return
	/// false. The crossing of the two lines is found from the parameter beta on the first segment.
	/// It counts only if its distances to each segment's two ends sum to that segment's length
	/// within 0.01. For (0,0)-(2,0) and (1,-1)-(1,1): denom 4, beta 0.5, crossing (1,0), sums 2 and
	/// 2, so true.
	/// </summary>
	bool LinesIntersect2nd(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4) {
		float x2_x1 = p2.x - p1.x;
		float y2_y1 = p2.y - p1.y;
		float x4_x3 = p4.x - p3.x;
		float y4_y3 = p4.y - p3.y;
		float x1_x3 = p1.x - p3.x;
		float y1_y3 = p1.y - p3.y;


		float length1 = Mathf.Sqrt(x2_x1 * x2_x1 + y2_y1 * y2_y1);
		float length2 = Mathf.Sqrt(x4_x3 * x4_x3 + y4_y3 * y4_y3);
		
		float dot = x2_x1  * x4_x3 + y2_y1 * y4_y3;
		float cosNumer = dot / (length1 * length2);

		if (Mathf.Abs(cosNumer) == 1) {
			return false;
		}

		float alpha, beta, denom, t, u;
		Vector3 intersect = new Vector3(0, 0);

		denom = y4_y3 * x2_x1 - x4_x3 * y2_y1;
		beta  = (x4_x3 * y1_y3 - y4_y3 * x1_x3) / denom;
		alpha = (x2_x1 * y1_y3 - y2_y1 * x1_x3) / denom;
		intersect.x = p1.x + beta * x2_x1;
		intersect.y = p1.y + beta * y2_y1;

		x2_x1 = intersect.x - p1.x;
		x4_x3 = intersect.x - p2.x;
		y2_y1 = intersect.y - p1.y;
		y4_y3 = intersect.y - p2.y;
		t = Mathf.Sqrt(x2_x1 * x2_x1 + y2_y1 * y2_y1) + Mathf.Sqrt(x4_x3 * x4_x3 + y4_y3 * y4_y3);

		x2_x1 = intersect.x - p3.x;
		x4_x3 = intersect.x - p4.x;
		y2_y1 = intersect.y - p3.y;
		y4_y3 = intersect.y - p4.y;
		u = Mathf.Sqrt(x2_x1 * x2_x1 + y2_y1 * y2_y1) + Mathf.Sqrt(x4_x3 * x4_x3 + y4_y3 * y4_y3);


		if (!(Mathf.Abs(length1 - t) <= .01) || Mathf.Abs(length2 - u) > .01) {
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// Waits one fixed step, then adds a Rigidbody only if the object still exists and lacks one.
	/// Mass comes from its ink, and an object whose mass would be under 1 is destroyed instead:
	/// with a density factor of 0.5, ink below 1/3.
	/// </summary>
	public IEnumerator AddRB(GameObject go) {
		
		yield return new WaitForFixedUpdate();
		
		if (go != null) {
			if (go.rigidbody == null) {
				go.AddComponent(typeof(Rigidbody));
				Drawing d = (Drawing)go.GetComponent(typeof(Drawing));

				float newMass = d.inkAmount * drawingAttributes.densityScaleFactor * 6;
				
				if (newMass < 1) {
					Destroy(go);
					yield break;
				}
				
				go.rigidbody.mass = newMass;
				
				CreateJoint2D(go);
			}
		}
	}
	
	void OnDisable() {
		// Stops any pending AddRB so it cannot run on a disabled pen.
		StopAllCoroutines();
	}

	/// <summary>
	/// Joint with no connected body, so it attaches to the world: free in x and y, locked in z, and
	/// turning only about z. The drawing moves as a 2D body, and the tiny projection limits snap
	/// any drift out of the plane back at once.
	/// </summary>
	void CreateJoint2D(GameObject go) {
		ConfigurableJoint cj = (ConfigurableJoint) go.AddComponent(typeof(ConfigurableJoint));
		
		cj.xMotion = ConfigurableJointMotion.Free;
		cj.yMotion = ConfigurableJointMotion.Free;
		cj.zMotion = ConfigurableJointMotion.Locked;
		
		cj.angularXMotion = ConfigurableJointMotion.Locked;
		cj.angularYMotion = ConfigurableJointMotion.Locked;
		cj.angularZMotion = ConfigurableJointMotion.Free;
		
		cj.axis = new Vector3(0, 0, 0);
		cj.anchor = new Vector3(0, 0, 0);
		
		cj.projectionMode = JointProjectionMode.PositionAndRotation;
		cj.projectionAngle = 1E-43F;
		cj.projectionDistance = 1E-43F;
		
		// make the motions free..
		JointDrive j = new JointDrive();
		j.mode = JointDriveMode.None;
		cj.xDrive = j;
		
		cj.configuredInWorldSpace = true;
	}
	
	/// <summary>
	/// A 0.25 sphere at the pen, against obstacle layers only, decides whether a stroke may start
	/// here.
	/// </summary>
	bool CheckStartingObstacles() {
		if (Physics.CheckSphere(penPosition, 0.25F, layerObstacles)) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// First casts from the last charged position to the pen, so fast moves cannot jump through
	/// thin obstacles. If that misses but the pen sits inside one, it makes a hit whose point is
	/// the pen position.
	/// </summary>
	bool CheckObstacles() {
			
		
		if (Physics.Linecast(lastPenPosition, penPosition, out combineRaycastHit, layerObstacles)) {
			return true;
		} else if (Physics.CheckSphere(penPosition, 0.25F, layerObstacles)) {
			combineRaycastHit = new RaycastHit();
			combineRaycastHit.point = penPosition;
			
			return true;
		}
		
		return false;	
	}
	
	Camera FindCamera() {
		if (camera) {
			return camera;
		} else {
			return GameObject.Find("Camera").camera;
		}
	}
}
