/// <summary>
/// No behaviour of its own.
/// </summary>
public class CollisionBroadcaster : UnityEngine.MonoBehaviour {
    public CollisionBroadcaster() {
    }
    private void Start() {
    }
}
