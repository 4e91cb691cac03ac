/*
 * Runs the whack-a-mole game. Start caches the Mole components and schedules PopUp, which wakes a
 * random idle mole and schedules itself again after popupTime, give or take half a second, until
 * four moles are hit. molesAwake goes up here and down through MoleHit and MoleMissed. The fourth
 * hit spawns the reward pickup and ends the cycle.
 */
using UnityEngine;

public class WackAMoleGimick : MonoBehaviour {
    public GameObject[] moles;
    public int numberOfMoles;
    public int maxMolesAwake;
    public GameObject rewardPickup;
    public Vector3 spawnVelocity;
    public float popupTime;
    public Vector3 pickUpPos;
    private Mole[] moleScript;
    private bool spawned;
    private int hits;
    private int molesAwake;
    private Mole script;
    private bool started;
    public AudioClip[] sndClips;
    private void Start() {
        Tools.DeActivateObjectAndChildren(rewardPickup);
        // Only the first numberOfMoles entries of moles are read, so the array needs at least that
        // many.
        moleScript = new Mole[numberOfMoles];
        for (int i = 0; i < numberOfMoles; i++) {
            moleScript[i] = (Mole)moles[i].GetComponent(typeof(Mole));
        }
        Tools.Invoke("PopUp", 1f, gameObject);
        started = true;
    }
    private void Update() {
    }
    private void OnEnable() {
        // Skips the first enable, before Start has cached the mole scripts; later re-enables
        // restart the cycle.
        if (!started) {
            return;
        }
        Debug.Log("OnEnable activated");
        if (hits < 4 && !spawned) {
            Tools.Invoke("PopUp", 1f, gameObject);
            molesAwake = 0;
            for (int i = 0; i < 4; i++) {
                if (moleScript[i] != null) {
                    // Parks each mole 4 units below its start and clears its pending state, so
                    // PopUp can wake it again.
                    moleScript[i].transform.position = new Vector3(moleScript[i].transform.position.x, moleScript[i].startPosition - 4f, 0f);
                    moleScript[i].waitingForDeactivation = false;
                    moleScript[i].imActive = false;
                }
            }
        }
    }
    private void OnDrawGizmos() {
        Gizmos.DrawIcon(transform.position + pickUpPos, "Plus Icon.tif");
    }
    public void PopUp() {
        int index;
        // With maxMolesAwake 2, a mole can still wake while 2 are up, so up to 3 can be awake at
        // once.
        if (molesAwake < maxMolesAwake + 1 && !spawned) {
            do {
                index = Random.Range(0, numberOfMoles);
            } while (moleScript[index] == null);
            if (!moleScript[index].imActive && !moleScript[index].waitingForDeactivation) {
                moleScript[index].ActivateMe();
                molesAwake++;
            }
        }
        float offset = Random.Range(0f, 1f) - 0.5f;
        if (hits < 4 && !spawned) {
            Tools.Invoke("PopUp", popupTime + offset, gameObject);
        }
    }
    public void MoleHit() {
        // sndClips needs a clip for each hit, hits 0 to 3; later hits replay the last.
        audio.clip = sndClips[hits < sndClips.Length ? hits : sndClips.Length - 1];
        audio.Play();
        hits++;
        molesAwake--;
        if (hits > 3 && !spawned) {
            spawned = true;
            Tools.ActivateObjectAndChildren(rewardPickup);
            rewardPickup.transform.position = transform.position + pickUpPos;
            rewardPickup.rigidbody.velocity = spawnVelocity;
        }
    }
    public void MoleMissed() {
        if (molesAwake > 0) {
            molesAwake--;
        }
    }
}
