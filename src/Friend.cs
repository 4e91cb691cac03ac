/*
 * Controls a friendly character that can show a hint, throw, raise a hand or blow balloons, and
 * shares its state and the animation frame with GoodGoboAnimation on the same object. A hint
 * character adds a large trigger box, and entering or leaving it with the player object shows or
 * hides the hint graphic. While blowing balloons, Update watches the animator's curFrame to spawn
 * one balloon per lap and to restart the lap. A maxDeath message hides a showing hint.
 */
using UnityEngine;
public class Friend : MonoBehaviour
{
	public enum States
	{
		THROWING,
		WALKING,
		HAND_UP,
		EXPLAINING,
		IDLE,
		BALLOON_BLOWING
	}
	public int dir = 1;
	public bool hintGobo;
	public GameObject hintPrefab;
	private GameObject hintGfx;
	public float hideHintAfterSecs;
	public bool hintShowing;
	public GameObject pausePlane;
	private float lastTime;
	public AudioClip hintBoxSound;
	public bool balloonBlower;
	public GameObject balloonSpawner;
	public int spawnFrame;
	private GoodGoboAnimation anim;
	private bool balloonSpawned;
	private float handUpTime = 3f;
	private float idleTime = 3.6f;
	public bool destroyIfNotDKorUK;
	public States state;
	private void Awake()
	{
		// Object.Destroy only takes effect at the end of the frame, so the rest of Awake still
		// runs after either destroy call.
		if (destroyIfNotDKorUK && SettingsHandler.GET_LANGUAGE() != (int)SettingsHandler.Language.DANISH && SettingsHandler.GET_LANGUAGE() != (int)SettingsHandler.Language.ENGLISH)
		{
			UnityEngine.Object.Destroy(transform.parent.gameObject);
		}
		if (SettingsHandler.instance && SettingsHandler.instance.isJAP && destroyIfNotDKorUK)
		{
			UnityEngine.Object.Destroy(transform.parent.gameObject);
		}
		// pausePlane starts out holding a prefab and is replaced by the spawned copy, placed 3
		// units below, turned 180° about up and parented to this object.
		pausePlane = (GameObject)UnityEngine.Object.Instantiate(pausePlane, transform.position + Vector3.down * 3f, Quaternion.AngleAxis(180f, Vector3.up));
		pausePlane.transform.parent = transform;
		pausePlane.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		if (hintGobo)
		{
			// The 20×20×10 trigger box on the Triggers layer is what fires OnTriggerEnter and
			// OnTriggerExit for the hint.
			BoxCollider boxCollider = (BoxCollider)gameObject.AddComponent(typeof(BoxCollider));
			boxCollider.size = new Vector3(20f, 20f, 10f);
			boxCollider.isTrigger = true;
			gameObject.layer = LayerMask.NameToLayer("Triggers");
			hintGfx = (GameObject)UnityEngine.Object.Instantiate(hintPrefab, transform.position, Quaternion.identity);
		}
		anim = (GoodGoboAnimation)GetComponent(typeof(GoodGoboAnimation));
	}
	private void Start()
	{
		// Registers this component for the maxDeath message, which HandleMaxDeath answers.
		Message.Instance.Listen("maxDeath", this);
	}
	public void HandleMaxDeath()
	{
		if (hintShowing)
		{
			HideHintNow();
		}
	}
	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject == GameHandler.instance.max)
		{
			ShowHint();
		}
	}
	private void OnTriggerExit(Collider col)
	{
		if (col.gameObject == GameHandler.instance.max)
		{
			HideHintNow();
		}
	}
	private void Update()
	{
		if (state != States.BALLOON_BLOWING)
		{
			return;
		}
		// A balloon is spawned only once while the animation rests on spawnFrame, and only if the
		// spawner object is active.
		if (anim.curFrame == spawnFrame && !balloonSpawned && balloonSpawner.active)
		{
			((ObjectSpawner)balloonSpawner.GetComponentInChildren(typeof(ObjectSpawner))).Spawn();
			balloonSpawned = true;
		}
		// Clearing the flag once the frame moves on lets the next lap spawn again.
		if (anim.curFrame != spawnFrame)
		{
			balloonSpawned = false;
		}
		// When the frame reaches balloonCycle[1] (63), StartBlowing rewinds it to balloonCycle[0]
		// (41). The animator itself never wraps this cycle, so the loop depends on this check.
		if (anim.curFrame == anim.balloonCycle[1])
		{
			StartBlowing();
		}
	}
	private void StartBlowing()
	{
		state = States.BALLOON_BLOWING;
		// Each rewind also replays the audio source, so the sound repeats once per lap.
		anim.curFrame = anim.balloonCycle[0];
		audio.Play();
		Debug.Log("play sound");
	}
	public void ThrowDone()
	{
		state = States.IDLE;
	}
	public void OnSpawn()
	{
		state = States.THROWING;
	}
	private void OnDisable()
	{
		StopAllCoroutines();
	}
	public void ShowHint()
	{
		if (!hintShowing)
		{
			Tools.MakeSoundObject(gameObject, transform.position, hintBoxSound, 150);
			state = States.EXPLAINING;
			Tools.ActivateRendererInChildren(hintGfx);
			hintShowing = true;
			hintGfx.SendMessage("StartTween");
		}
	}
	public void TweenDone()
	{
		// This hides the graphic only if the hint was closed while the tween ran.
		if (!hintShowing)
		{
			Tools.DeActivateRendererInChildren(hintGfx);
		}
	}
	private void HideHintNow()
	{
		// The hint restarts its tween and its renderers are hidden at once. TweenDone then sees
		// hintShowing false and hides them again.
		hintGfx.SendMessage("StartTween");
		hintShowing = false;
		state = States.HAND_UP;
		Tools.DeActivateRendererInChildren(hintGfx);
	}
}
