/*
 * Moves a wind bullet through local space toward its destination, and pushes any balloon top it
 * overlaps toward that destination. setActived must be called first, since it supplies the
 * destination, speed and strength and starts movement. The bullet destroys itself within 0.2 units
 * of the destination, or 0.5 seconds after pushing.
 */
using UnityEngine;
using System.Collections.Generic;

public class AirFlowerControllerBulletPrefab : MonoBehaviour {
	public GameObject destination;
	public bool moveStatus;
	float strength;
	bool actived;
	float speed = 1.0f;
	

	public void setActived (GameObject _dest, float _speed,float _strength) {
		strength = _strength;
		speed = _speed;
		destination = _dest;
		moveStatus = true;
	}

	void OnTriggerEnter (Collider other) {
		if(other.collider.transform.name == "__ballon_top"){ // balon carptı
			actived = true;
		}
	}
	/// <summary>
	/// While the balloon stays inside, this sends forceChange on each physics step, carrying
	/// strength and the destination's world position. Every step also schedules another hide.
	/// </summary>
	void OnTriggerStay (Collider other) {
		if(actived){ // balon carptı
			if(other.collider.transform.name == "__ballon_top"){ // balon carptı
				Dictionary<string,object> message = new Dictionary<string, object>();
				message.Add("strength",strength);
				message.Add("vector",destination.transform.position);


				other.collider.transform.parent.SendMessage("forceChange",message);
				Invoke("hide",0.5f);
			}
			
		}

	}

	void Update () {
		if(moveStatus)
		transform.localPosition = Vector3.MoveTowards(transform.localPosition,destination.transform.localPosition,Time.deltaTime*speed);
		// This check runs even after movement stops, so destination must be set before the first
		// Update.
		if(Vector3.Distance(transform.localPosition,destination.transform.localPosition) < 0.2){
				moveStatus = false;
				hide();
		}
	}

	void hide () {
		Destroy(transform.gameObject);
	}
}
