/*
 * Moves the object right at speed. Each time it passes bookmarkdistance beyond the last check
 * point, it casts rays straight up and down. If both rays hit differently named objects while no
 * trigger is touched, a cube is placed midway between the hits and named after both.
 */
using UnityEngine;

public class ScanerAgent : MonoBehaviour {
	private Vector3 ort;
	private Vector3 mid; 
	
	public float speed 			= 	20f;
	public float bookmarkdistance	=	12f;
	private Vector3 lastPos  = new Vector3();
	private bool bookmarkeable = true;
	// Use this for initialization
	void Start () {
		lastPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.right * Time.deltaTime * speed);
		if(lastPos.x + bookmarkdistance < transform.position.x)
		{
			addBookmark();
			lastPos = transform.position;
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		print("OnTriggerEnter");
		bookmarkeable = false;
	}
	
	void OnTriggerExit(Collider col)
	{
		print("OnTriggerExit");
		bookmarkeable = true;
	}
	
	void addBookmark()
	{
		RaycastHit hu;
		RaycastHit ha;
		if(bookmarkeable && Physics.Raycast(transform.position,Vector3.up,out ha) && 
		   Physics.Raycast(transform.position,-Vector3.up,out hu) && ha.transform.name != hu.transform.name)
		{
			// Example: hits at y=10 and y=-2 place the cube at y=4.
			ort = ha.point + hu.point;
			ort = ort/2f;
			GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
			cube.transform.position = ort;
			cube.transform.name = ha.transform.name + "::::" + hu.transform.name;
		}
	}
}
