using UnityEngine;

public class izController : MonoBehaviour {
	
	public Transform izTarget;
	private Vector3 izStartPoint;
	private Vector3 izEndPoint;
	
	// Use this for initialization
	void Start () {
		// Both end points are captured once at startup, so later moves of the target are not seen.
		izEndPoint = izTarget.transform.position;
		izStartPoint = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
