/*
 * Counts collected pickups against the level total, tracks secrets and checkpoints, and drives the
 * HUD counter and light. Init must run first, because it creates the lists, registers with
 * Message.Instance and sorts the checkpoints by x. Pickups added by AddToScore stay uncommitted
 * until CommitPickups. After HandleMaxDeath, Update drains that many points back as dummy pickups,
 * and HandleBlackout puts uncommitted pickups back in the level. CheckPointReached and
 * GotoNextCheckPoint share curCheckPointNum, the index into the sorted checkpoint list.
 */
using UnityEngine;
using System.Collections;

public class Score : MonoBehaviour
{
	public float				score;
	public float				maxScore;
	public float				trick_score;
	
	[HideInInspector]
	public float				secrets;
	public ArrayList			secretsNameArr;
	[HideInInspector]
	public float				maxSecrets;
	
	public float				fadeOutDelay;
	public float				fadeOutDuration;
	
	public GameObject			secretFeedbackPrefab;
	
	public Hud					hud;
	
	private ArrayList			uncommitedPickups;
	private ArrayList			checkpointsArr;
	private ArrayList			pickupArr;
	
	public int					pickupsBeforeNextCheckpoint;
	public int					numUncommitedPickups;
	
	public GameObject			dummyPickupPrefab;
	
	private bool				isSpawningDummies;
	private int					updateCount;
	private int					dummyPickupsToSpawn;
	private bool				inInitSpawnDelay;
	
	private TweenScore			ts;
	private Camera				penCam;
	private float				alphaValue;
	
	public GameObject			PickupGotoBulpPrefab;
	public AudioClip			loosePickUpSound;
	
	private int					updatesBetweenDummyPickups = 3;
	private int					initSpawnDelay = 5;
	private int					curCheckPointNum = -1;
	private float				loosePickupPitch = 1.0f;

	public void Init()
	{
		Object[] secretObjects = FindObjectsOfType(typeof(PickupSecret));
		maxSecrets = secretObjects.Length;
		
		penCam = GameHandler.instance.penCam;
		
		secretsNameArr = new ArrayList();
		
		Message.Instance.Listen("maxDeath", this);
		Message.Instance.Listen("startFade", this);
		
		uncommitedPickups = new ArrayList();
		
		Message.Instance.Listen("score", this);
		
		Object[] pickupObjects = FindObjectsOfType(typeof(Pickup));
		pickupArr = new ArrayList();
		for (int i = 0; i < pickupObjects.Length; i++)
		{
			Pickup pickup = (Pickup)pickupObjects[i];
			pickupArr.Add(pickup);
		}
		
		// checkpointsArr stays null when the scene has no checkpoints, and
		// GetPickupsBeforeFirstCheckPoint checks for that.
		if (FindObjectsOfType(typeof(CheckpointTrigger)).Length > 0)
		{
			Object[] checkpointObjects = FindObjectsOfType(typeof(CheckpointTrigger));
			CheckpointTrigger checkpoint = (CheckpointTrigger)checkpointObjects[0];
			checkpointsArr = new ArrayList();
			checkpointsArr.Add(checkpoint);
			
			// keep the checkpoints sorted by their x position
			for (int i = 1; i < checkpointObjects.Length; i++)
			{
				checkpoint = (CheckpointTrigger)checkpointObjects[i];
				bool inserted = false;
				// Inserts before the first checkpoint with a larger x, or appends after the last.
				// For example, adding x 30 to [10, 50] gives [10, 30, 50], and an equal x goes
				// after the existing one.
				for (int j = 0; j < checkpointsArr.Count && !inserted; j++)
				{
					CheckpointTrigger other = (CheckpointTrigger)checkpointsArr[j];
					if (other.transform.position.x > checkpoint.transform.position.x)
					{
						checkpointsArr.Insert(j, checkpoint);
						inserted = true;
					}
					else if (j == checkpointsArr.Count - 1)
					{
						checkpointsArr.Insert(j + 1, checkpoint);
						inserted = true;
					}
				}
			}
		}
		
		maxScore = pickupObjects.Length;
		
		hud.text = (score + "/" + maxScore);
		
		pickupsBeforeNextCheckpoint = GetPickupsBeforeFirstCheckPoint();
	}
	
	private int GetPickupsBeforeFirstCheckPoint()
	{
		if (checkpointsArr == null)
		{
			return 0;
		}
		
		CheckpointTrigger firstCheckpoint = (CheckpointTrigger)checkpointsArr[0];
		int checkpointX = (int)firstCheckpoint.transform.position.x;
		int count = 0;
		
		for (int i = 0; i < pickupArr.Count; i++)
		{
			Pickup pickup = (Pickup)pickupArr[i];
			if (!pickup.taken)
			{
				if (pickup.transform.position.x < checkpointX)
				{
					count++;
				}
			}
		}
		return count;
	}
	
	public void CheckPointReached(CheckpointTrigger ct)
	{
		pickupsBeforeNextCheckpoint = GetPickupsBeforeNextCheckPoint(ct);
		
		hud.pickupHolder.RemoveAllSparks();
		
		Pen pen = (Pen)GameHandler.instance.pen.GetComponent(typeof(Pen));
		pen.CheckPointReached();
	}
	
	private int GetPickupsBeforeNextCheckPoint(CheckpointTrigger ct)
	{
		// Stays 0 when ct is the last checkpoint or is not in the list, and then every untaken
		// pickup is counted.
		int nextCheckpointX = 0;
		
		for (int i = 0; i < checkpointsArr.Count; i++)
		{
			CheckpointTrigger checkpoint = (CheckpointTrigger)checkpointsArr[i];
			if (checkpoint == ct)
			{
				curCheckPointNum = i;
				if (i != checkpointsArr.Count - 1)
				{
					checkpoint = (CheckpointTrigger)checkpointsArr[i + 1];
					nextCheckpointX = (int)checkpoint.transform.position.x;
				}
			}
		}
		
		int count = 0;
		for (int i = 0; i < pickupArr.Count; i++)
		{
			Pickup pickup = (Pickup)pickupArr[i];
			if (!pickup.taken)
			{
				if (!(pickup.transform.position.x >= nextCheckpointX) || nextCheckpointX == 0)
				{
					count++;
				}
			}
		}
		return count;
	}
	
	public void GotoNextCheckPoint()
	{
		// From the starting value of -1 this moves to checkpoint 0, and at the last checkpoint
		// nothing happens. It needs at least one checkpoint, because checkpointsArr is only
		// created then.
		if (curCheckPointNum < checkpointsArr.Count - 1)
		{
			curCheckPointNum++;
			CheckpointTrigger checkpoint = (CheckpointTrigger)checkpointsArr[curCheckPointNum];
			GameHandler.instance.spawnPoint = checkpoint.transform.position;
			GameHandler.instance.max.SendMessage("OnDeath");
		}
	}
	
	public void AddSparkToHolder()
	{
		hud.pickupHolder.AddSpark();
	}
	
	public void SendPickupToBulp()
	{
		hud.pickupHolder.RemoveSpark();
		Instantiate(PickupGotoBulpPrefab);
	}
	
	public void AddToScore(Pickup pickUp)
	{
		score++;
		hud.text = (score + "/" + maxScore);
		
		// Kept until CommitPickups or HandleBlackout, so that a death can take these points back.
		uncommitedPickups.Add(pickUp);
		numUncommitedPickups++;
		
		if (ts)
		{
			ts.SetPickupsAndDestroy();
		}
		
		// The fields are floats, so 3 of 12 gives a light value of 0.25.
		hud.SetLight(score / maxScore);
	}
	
	public void Update()
	{
		// After a death, waits initSpawnDelay (5) frames before the first dummy spawns.
		if (inInitSpawnDelay)
		{
			updateCount++;
			if (updateCount >= initSpawnDelay)
			{
				inInitSpawnDelay = false;
				updateCount = 0;
			}
			return;
		}
		
		if (!isSpawningDummies)
		{
			return;
		}
		
		// One dummy spawns every updatesBetweenDummyPickups frames until as many have spawned as
		// there were uncommitted pickups, and then the pitch resets.
		updateCount++;
		if (updateCount >= updatesBetweenDummyPickups)
		{
			SpawnDummyPickup();
			updateCount = 0;
			dummyPickupsToSpawn--;
			if (dummyPickupsToSpawn == 0)
			{
				loosePickupPitch = 1.0f;
				isSpawningDummies = false;
			}
		}
	}
	
	public void AddToSecrets(Component pickUp)
	{
		// Takes the last character of the name as a digit, so Secret3 gives 3. int.Parse throws if
		// the name does not end in a digit.
		secretsNameArr.Add(int.Parse(pickUp.name.Substring(pickUp.name.Length - 1)));
		
		Instantiate(secretFeedbackPrefab, GameHandler.instance.max.transform.position, Quaternion.AngleAxis(Random.RandomRange(-10, 10), Vector3.forward));
	}
	
	public void Reset()
	{
		score = 0;
	}
	
	public void HandleMaxDeath()
	{
		if (uncommitedPickups.Count == 0)
		{
			return;
		}
		
		isSpawningDummies = true;
		inInitSpawnDelay = true;
		dummyPickupsToSpawn = uncommitedPickups.Count;
		// Integer division makes larger losses drain faster: 3 pickups give 5 frames, 12 give 3,
		// and 25 or more give 0 or less, which means one per frame.
		updatesBetweenDummyPickups = 5 - uncommitedPickups.Count / 5;
	}
	
	public void HandleMaxSpawn()
	{
		hud.pickupHolder.RemoveAllSparks();
	}
	
	private void SpawnDummyPickup()
	{
		hud.pickupHolder.RemoveSpark();
		
		// A point 40 pixels in from the top-left screen corner, at a depth equal to the main
		// camera's distance from z 0, turned into world space by penCam.
		Vector3 screenPos = new Vector3(40, Screen.height - 40, -Camera.main.transform.position.z);
		Vector3 worldPos = penCam.ScreenToWorldPoint(screenPos);
		
		GameObject go = (GameObject)Instantiate(dummyPickupPrefab, worldPos, Quaternion.AngleAxis(180, Vector3.up));
		go.transform.parent = transform;
		
		AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
		source.playOnAwake = false;
		source.clip = loosePickUpSound;
		source.pitch = loosePickupPitch;
		// Each dummy plays 0.05 lower, so the fifth plays at pitch 0.8.
		loosePickupPitch -= 0.05f;
		source.Play();
		
		score--;
		hud.text = (score + "/" + maxScore);
		hud.SetLight(score / maxScore);
	}
	
	public void HandleBlackout()
	{
		for (int i = 0; i < uncommitedPickups.Count; i++)
		{
			Pickup pickup = (Pickup)uncommitedPickups[i];
			// Makes the pickups collectable again and reactivates their objects along with all
			// their children.
			pickup.taken = false;
			pickup.gameObject.SetActiveRecursively(true);
		}
		uncommitedPickups = new ArrayList();
		numUncommitedPickups = 0;
	}
	
	public void CommitPickups()
	{
		// Clears the list without restoring anything, so a later death takes nothing back.
		uncommitedPickups = new ArrayList();
		numUncommitedPickups = 0;
	}
}
