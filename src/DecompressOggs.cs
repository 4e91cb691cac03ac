/*
 * Defines a component whose Awake method contains no code.
 */
using UnityEngine;

public class DecompressOggs : MonoBehaviour {

	void Awake(){

	}
}
