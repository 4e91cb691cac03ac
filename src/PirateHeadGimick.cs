using UnityEngine;

/// <summary>
/// Puzzle that needs three chests at once to show the eyepatch and unhide the secret pickup.
/// </summary>
public class PirateHeadGimick : MonoBehaviour 
{
	public Transform	eyePatch;
	public Transform 	secretPickup;
	public int			chestsFound = 0;
	
	//Hitsound for any chest that's found
	public AudioClip[] hitSounds = new AudioClip[4];
	
	//Eyepatch animation
	private Vector3 eyePos;
	
	//on collider exit and enter we compare the chest id. If we ALREADY have a checked chest with the same ID we shouldn't ++ or --
	private int[] chestArray = new int[3];
	
	void Start () 
	{
		//Store the original positions and then put the eyepatch away.
		eyePos = eyePatch.localPosition;
		// Parked far above to hide it until the puzzle is solved.
		eyePatch.localPosition = Vector3.up * 1000.0f;
		
		secretPickup.GetChild(0).gameObject.active = false;
		secretPickup.gameObject.active = false;
	}

	void Update () 
	{
		// Completion is checked here rather than in the trigger, so it takes effect on the next
		// frame.
		if (chestsFound == 3)
		{
			//Play the sound for 3 chests found and show the eyepatch. Set chestsFound to -1 so that this runs only once.
			audio.clip = hitSounds[chestsFound];
			audio.Play();
			
			Debug.Log ("TADDA!!");
			
			eyePatch.localPosition = eyePos;
			
			secretPickup.GetChild(0).gameObject.active = true;
			secretPickup.gameObject.active = true;
			
			chestsFound = -1;
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		//Just a small smart check
		if (chestsFound == -1)
		{
			return;
		}
		
		if (other.rigidbody == null)
		{
			return;
		}
		
		//Get the ID for the trigger
		ChestScript chest = (ChestScript)other.gameObject.GetComponent(typeof(ChestScript));
		//return if it's not a chest
		if (chest == null)
		{
			return; 
		}
		
		if (chestArray[chest.id] == 0)
		{
			//Play the hitsound and mark the chest as found
			audio.clip = hitSounds[chestsFound];
			audio.Play();
			
			chestArray[chest.id] = 1; //Mark chest as found
			chestsFound++;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		//Just a small smart check
		if (chestsFound == -1)
		{
			return;
		}
		
		if (other.rigidbody == null)
		{
			return;
		}
		
		ChestScript chest = (ChestScript)other.gameObject.GetComponent(typeof(ChestScript));
		
		//return if it's not a chest
		if (chest == null)
		{
			return; 
		}
		
		// Moving a chest away loses its count, so all three must stay inside together.
		if (chestArray[chest.id] != 0)
		{
			chestArray[chest.id] = 0; //Mark chest as ready to be found (picked up)
			chestsFound--;
		}
	}
}
