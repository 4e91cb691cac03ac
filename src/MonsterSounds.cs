using UnityEngine;

/// <summary>
/// The monster's sounds, played by TheMonster. They play at a point, as the monster switches
/// itself off right after it explodes.
/// </summary>
public class MonsterSounds : MonoBehaviour {

	public AudioClip softHitSound;
	public AudioClip explodeSound;

	public void SoftHit() {
		AudioSource.PlayClipAtPoint(softHitSound, transform.position);
	}

	public void OnExplode() {
		AudioSource.PlayClipAtPoint(explodeSound, transform.position);
	}
}
