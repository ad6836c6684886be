using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour {

	public bool gravity;
	private Vector3 dir;
	public float speed = 30.0f;  // Speed
	
	public Vector3 baseDir = Vector3.zero;  // Base direction, can be used to set a custom direction
	public Vector3 axis = Vector3.forward;  // Axis of rotation



	//========================================================



	void Start() {
		// All three components start positive before normalizing. Scale keeps only the axis
		// components, and the default keeps just z.
		dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)).normalized;
		dir.Scale(axis);
		dir += baseDir;
	}
	
	//========================================================

	void Update() {
		// The direction is not renormalized after baseDir is added, so it also sets the speed.
		transform.Translate(dir * speed * Time.deltaTime);
		if (gravity) {
			transform.Translate(Physics.gravity * Time.deltaTime);
		}
	}

} // CFX_Demo_RandomDirectionTranslate
