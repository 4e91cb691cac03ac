/// <summary>
/// No behaviour of its own.
/// </summary>
public class CollisionBroadcaster : UnityEngine.MonoBehaviour {
    private void Start() {
    }
}
