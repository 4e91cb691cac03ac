/*
 * A component that does nothing when attached, since its Start method is empty.
 */
using UnityEngine;

public class HandleWideScreen : MonoBehaviour {
    private void Start() {
    }
}
