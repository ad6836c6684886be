/*
 * While the static rotating flag shared by every instance is true, orbits its object around
 * rotationCenter about world up at speed degrees per second.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour {

	public static bool rotating = true;  // Global flag
	public Transform rotationCenter;     // World position to orbit
	public float speed = 30.0f;          // Speed



	//========================================================



	void Update() {
		if (rotating) {
			transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
		}
    }

} // CFX_Demo_RotateCamera
