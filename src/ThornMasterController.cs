/*
 * Serves as a thorn waypoint. A live_thorn object entering the trigger gets this waypoint's
 * destination, wait, action and speed through its ThornSlaveController.
 */
using UnityEngine;

public class ThornMasterController : MonoBehaviour {
	public GameObject destination;
	public Constants.thornActionType action = Constants.thornActionType.Move;
	public float waitTime = 1.0f;
	public float speed = 2.0f;
	
	void OnDrawGizmos () {
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(transform.position,1.0f);
		if(destination != null){
			Gizmos.DrawLine(transform.position,destination.transform.position);
		}

	}
	void OnTriggerEnter (Collider other) {
		if(other.transform.name.StartsWith("live_thorn")){ // thorn çarptı
			other.transform.GetComponent<ThornSlaveController>().SetAction(destination, waitTime, action, speed);
		}
	}

}
