/*
 * A component whose Start method is empty, so attaching it does nothing.
 */
using UnityEngine;

public class CollisionBroadcaster : MonoBehaviour {
    private void Start() {
    }
}
