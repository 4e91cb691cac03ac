using UnityEngine;

public class CharacterHealthManager : MonoBehaviour 
{
	
	private int hpFull = 100;//full hp
	public int hpCurrent;//current hp
	public int hpDanger = 25;//a threshold
	public int hpDeath;//death point

	public bool alive = true;

	//damage types
	private int TinyDamage = 5;
	private int MinimumDamage = 10;
	private int NormalDamage = 20;
	private int MaximumDamage = 50;

	private float healRate = 0.75f; //after a bit of time has passed, he's full hp again.
	public float nextHeal;
	
	
	void Start ()
	{
		hpCurrent = hpFull; //start everything in good health.
	}
	
	void OnTakeDamage()
	{	
		Damage (NormalDamage);
	}

	void OnTakeLittleDamage()
	{
		Damage (MinimumDamage);
	}

	void OnTakeTinyDamage()
	{	
		Damage (TinyDamage);
	}

	void OnTakeMassiveDamage()
	{
		Damage (MaximumDamage);
	}

	void Damage (int ammount) //actual harm is done here.
	{
		// Damage is subtracted only while above hpDeath, so one hit can leave hpCurrent below it.
		if (hpCurrent > hpDeath) {
						hpCurrent -= ammount;
		} else {
			hpCurrent = hpDeath;
		}

		// always let him heal
		nextHeal = Time.time + healRate;
	}

	void Update ()
	{

		// alive makes OnDeath fire once per life until OnSpawn sets it back.
		if (hpCurrent <= hpDeath && alive) {
			alive = false;
			gameObject.SendMessage ("OnDeath", SendMessageOptions.DontRequireReceiver);
		}

		// Healing is all at once back to hpFull, never gradual.
		if ((hpCurrent < hpFull) && (Time.time > nextHeal)) {
			hpCurrent = hpFull;
		}
		
	}
	
	void OnSpawn() {
		alive = true;
		
		hpCurrent = hpFull;
	}

}
