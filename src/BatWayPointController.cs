/*
 * When a "killer"-layer collider enters, passes objectIndex to the BatController to advance the
 * bat. If objectIndex equals lastPoint, it first hides the bat's mesh. The editor shows a blue
 * sphere.
 */
using UnityEngine;

public class BatWayPointController : MonoBehaviour {
	public int objectIndex;
	public bool isLastPoint;
	public BatController controller;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnDrawGizmos() {
		Gizmos.color = Color.blue;
		Gizmos.DrawSphere(transform.position, .7f );
	}
	void OnTriggerEnter(Collider col){
		if(LayerMask.NameToLayer("killer") == col.transform.gameObject.layer)
		{
			if(controller.nextPointIsLast(objectIndex)){
				controller.removeMesh();
				controller.updatePIndex(objectIndex);
			}
			else
			{
				controller.updatePIndex(objectIndex);
			}
		}
	}
}
