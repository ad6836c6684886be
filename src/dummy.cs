using UnityEngine;

public class dummy : MonoBehaviour {
	public GameObject point;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		cevir();
	}
	
	void cevir()
	{
		// Atan2 is given (dx, dy) instead of (dy, dx), and the result is negated. Together with
		// the -90 below, this points the object's local -x toward point. For example, point
		// straight above gives angle 0, which becomes -90.
		float angle = Mathf.Atan2(point.transform.position.x - transform.position.x, point.transform.position.y - transform.position.y) * 180 / Mathf.PI * -1;
		
		transform.eulerAngles = new Vector3(0, 0, angle-90);
		Debug.Log(angle);
	}
}
