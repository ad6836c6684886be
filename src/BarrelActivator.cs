/*
 * Draws the trigger box in the editor and, on the first entry of a collider on the "ballon" or
 * "ballonTop" layer, asks the linked BarrelController to show its sparks. The status flag holds
 * that first entry until BarrelController.ResetComponent clears it.
 */
using UnityEngine;

public class BarrelActivator : MonoBehaviour {
	public BarrelController controller;
	public bool status=false;

	/// <summary>
	/// Corners come from the collider's world bounds size, centred on the transform position. For
	/// example, bounds of 4 by 2 at (10,5) give corners (8,4), (12,4), (8,6) and (12,6). Each
	/// corner gets a 0.3 sphere, and four lines at the transform's z join them.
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
		// Layers are looked up by name on each entry, so a renamed layer would make NameToLayer
		// return -1 and nothing would match.
		if(col.transform.gameObject.layer==LayerMask.NameToLayer("ballon") || col.transform.gameObject.layer==LayerMask.NameToLayer("ballonTop")){
			// Without this latch, every later balloon contact would call ToGetBurnSparks again.
			if(!status){
				controller.ToGetBurnSparks();
				status=true;
			}
		}

	}
}
