/*
 * Each frame, eases this object's local position toward pos, using Time.deltaTime times stiffness
 * as the fraction; ChangeCameraPosition sets both values.
 */
using UnityEngine;

public class CameraPositionManager : MonoBehaviour {
    public int lerpCounter = 0;
    public Vector3 pos = Vector3.zero;
    public float stiffness = 1;

    public void Update() {
        transform.localPosition = Vector3.Lerp(transform.localPosition, pos, Time.deltaTime * stiffness);
    }

    public void ChangeCameraPosition(float x, float y, float z, float stiffness) {
        pos = new Vector3(x, y, z);
        this.stiffness = stiffness;
    }

    public void Shake() {

    }
}
