/*
 * Sits on each sphere MeshToJelly creates per mesh vertex, with index being that vertex's position
 * in controller.points. OnCollisionEnter_EX attaches the jelly to the balloon top on contact. It
 * adds a spring on controller.yapiskan and fixed joints on this sphere and its two neighbours
 * either side, raises damping on every sphere, and hands a sticking state to the balloon
 * controller.
 */
using UnityEngine;

public class JellyColliders : MonoBehaviour {
	public MeshToJelly controller;
	public int index;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Receives the breakBallon broadcast sent by MeshToJelly to its collider container.
	/// </summary>
	public void breakBallon(){
		print(transform.name);
	}
	void OnCollisionEnter_EX(Collision col){
			// yapiskanlar is incremented below, so only the first balloon contact per MeshToJelly
			// builds joints.
			if(col.transform.name.Equals("__ballon_top") && controller.yapiskanlar<1){
			controller.yapisti=true;
				print(transform.name+" yapisti");
				controller.yapiskanlar++;
			controller.yapiskan.transform.gameObject.AddComponent("SpringJoint");
				controller.yapiskan.transform.GetComponent<SpringJoint>().connectedBody=col.transform.rigidbody;
				controller.yapiskan.transform.GetComponent<SpringJoint>().anchor = new Vector3(0,0,0);
				controller.yapiskan.transform.GetComponent<SpringJoint>().spring = 30;
				controller.yapiskan.transform.GetComponent<SpringJoint>().damper = 0;
				controller.yapiskan.transform.GetComponent<SpringJoint>().maxDistance = .4f;
			
				// Reads points index-2 through index+2, so this needs index from 2 to
				// points.Count-3.
				controller.points[index-2].transform.gameObject.AddComponent("FixedJoint");
				controller.points[index-2].transform.GetComponent<FixedJoint>().connectedBody=col.transform.rigidbody;
			
				controller.points[index-1].transform.gameObject.AddComponent("FixedJoint");
				controller.points[index-1].transform.GetComponent<FixedJoint>().connectedBody=col.transform.rigidbody;
			
				transform.gameObject.AddComponent("FixedJoint");
				transform.GetComponent<FixedJoint>().connectedBody=col.transform.rigidbody;
			
				controller.points[index+1].transform.gameObject.AddComponent("FixedJoint");
				controller.points[index+1].transform.GetComponent<FixedJoint>().connectedBody=col.transform.rigidbody;
			
				controller.points[index+2].transform.gameObject.AddComponent("FixedJoint");
				controller.points[index+2].transform.GetComponent<FixedJoint>().connectedBody=col.transform.rigidbody;
				foreach (GameObject j in controller.points) {
					j.transform.rigidbody.drag=4;
					j.transform.rigidbody.angularDrag=4;
				}
			col.transform.GetComponent<BallonTopController>().gameController.ballonController.isSticking=true;
			col.transform.GetComponent<BallonTopController>().gameController.ballonController.stickerObject=this.gameObject.GetComponent<MeshToJelly>();
		}
	}
}
