/*
 * Registers itself with its BatController on Start. On the first entry of a collider on the
 * "ballon" or "ballonTop" layer, it wakes the bat. The status flag holds that entry until
 * BatController.ResetComponent clears it. In the editor, an object named "BatTarget" shows a 1.3
 * sphere, and any other shows its box collider's outline with corner spheres.
 */
using UnityEngine;

public class BatActivator : MonoBehaviour {
	public BatController controller;
	public bool status=false;
	// Use this for initialization
	void Start () {
		// Handing this instance to the controller lets its ResetComponent clear status later.
		controller.activator=this;
	}
	void OnDrawGizmos(){
		// The name check picks the gizmo style only; trigger handling is the same for both.
		if(transform.name=="BatTarget"){
			Gizmos.DrawSphere(transform.position,1.3f);
		}else{
			Gizmos.color = new Color(17340f,1530f,35445f,1);
			// Corners are half the bounds width and height around the transform position. For
			// example, bounds of 2 by 6 at (0,0) give corners (-1,-3) and (1,3).
			float col_width=transform.gameObject.GetComponent<BoxCollider>().bounds.size.x;
			float col_height=transform.gameObject.GetComponent<BoxCollider>().bounds.size.y;
			Gizmos.DrawSphere(new Vector3(transform.position.x-col_width/2,transform.position.y-col_height/2,transform.position.z), .3f );
			Gizmos.DrawSphere(new Vector3(transform.position.x+col_width/2,transform.position.y-col_height/2,transform.position.z), .3f );
			Gizmos.DrawSphere(new Vector3(transform.position.x-col_width/2,transform.position.y+col_height/2,transform.position.z), .3f );
			Gizmos.DrawSphere(new Vector3(transform.position.x+col_width/2,transform.position.y+col_height/2,transform.position.z), .3f );
			Gizmos.DrawLine(new Vector3(transform.position.x-col_width/2,transform.position.y-col_height/2,transform.position.z),
			                new Vector3(transform.position.x+col_width/2,transform.position.y-col_height/2,transform.position.z));
			Gizmos.DrawLine(new Vector3(transform.position.x+col_width/2,transform.position.y-col_height/2,transform.position.z),
			                new Vector3(transform.position.x+col_width/2,transform.position.y+col_height/2,transform.position.z));
			Gizmos.DrawLine(new Vector3(transform.position.x-col_width/2,transform.position.y+col_height/2,transform.position.z),
			                new Vector3(transform.position.x+col_width/2,transform.position.y+col_height/2,transform.position.z));
			Gizmos.DrawLine(new Vector3(transform.position.x-col_width/2,transform.position.y-col_height/2,transform.position.z),
			                new Vector3(transform.position.x-col_width/2,transform.position.y+col_height/2,transform.position.z));
		}

	}
	void OnTriggerEnter(Collider col){
		if(col.transform.gameObject.layer==LayerMask.NameToLayer("ballon") || col.transform.gameObject.layer==LayerMask.NameToLayer("ballonTop")){
			// The status flag stops repeat WakeUp calls while the balloon keeps entering the
			// trigger.
			if(!status){
				controller.WakeUp();
				status=true;
			}
		}
		
	}
}
