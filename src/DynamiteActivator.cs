/*
 * Draws the trigger box in the editor and, on the first entry of a collider on the "ballon" or
 * "ballonTop" layer, schedules the DynamiteController's sparks after its activeDelay seconds. The
 * status flag holds that entry until DynamiteController.ResetComponent clears it.
 */
using UnityEngine;

public class DynamiteActivator : MonoBehaviour {
	public DynamiteController controller;
	public bool status=false;

	/// <summary>
	/// Corners are half the bounds width and height around the transform position. For example,
	/// bounds of 4 by 2 at (0,0) give (-2,-1), (2,-1), (-2,1) and (2,1), joined by four lines.
	/// </summary>
	void OnDrawGizmos(){
		Gizmos.color = Color.red;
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
	void OnTriggerEnter(Collider col){
		if(col.transform.gameObject.layer==LayerMask.NameToLayer("ballon") || col.transform.gameObject.layer==LayerMask.NameToLayer("ballonTop")){
			if(!status){
				// Invoke calls ready by name after activeDelay seconds, 2 by default. The status
				// flag is set at once, so entries during the delay schedule nothing more.
				Invoke("ready",controller.activeDelay);
				status=true;
			}
		}

	}
	/// <summary>
	/// Runs after the delay and turns on the sparks and their sound.
	/// </summary>
	void ready(){
		controller.ToGetBurnSparks();
	}
}
