using UnityEngine;

public class cast : MonoBehaviour {
	public GameObject gizmo1;
	public GameObject gizmo2;
	public GameObject mid;
	private string te;
	private Vector3 ort;
	public float ara = 1.7f;
	bool moving= false;
	Vector3 clickPoint;
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// If either ray misses, its hit stays at the default value and the midpoint is computed from
	/// that.
	/// </summary>
	void middleBookmark()
	{
		RaycastHit hu;
		RaycastHit ha;
		if(Physics.Raycast(transform.position,Vector3.up,out ha))
		{
			gizmo1.transform.position = ha.point;
		}
		if(Physics.Raycast(transform.position,-Vector3.up,out hu))
		{
			gizmo2.transform.position = hu.point;
		}
		
		ort = ha.point + hu.point;
		ort = ort/2f;
		mid.transform.position = ort;
	}
	
	// Update is called once per frame
	void Update () {
		// Only the first click counts. After it the object keeps moving right at ara units per
		// second.
		if(Input.GetMouseButtonDown(0) && !moving)
		{
			// The depth is the object's distance from the camera, so the clicked point lies on the
			// object's own plane.
			clickPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,transform.position.z - Camera.main.transform.position.z));
			transform.position = clickPoint;
			moving = true;
		}
		
		if(moving)
		{
			print("dsa");
			transform.Translate(Vector3.right * Time.deltaTime * ara);
		}
	}
}
