using UnityEngine;

public class GizmoObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Draws a red sphere of radius 0.4 so empty marker objects can be seen in the scene view.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.color=Color.red;
		Gizmos.DrawSphere(this.transform.position,0.4f);
	}
}
