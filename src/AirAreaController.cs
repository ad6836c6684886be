/*
 * Trigger volume that uses SendMessage on the parent of the collider named __ballon_top to tell
 * the balloon to start changing on entry, and to stop or return to default on exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class AirAreaController : MonoBehaviour
{


	private Dictionary<string, object> message; 

	public Constants.airAreaType airType = Constants.airAreaType.cold;
    public float affectTime = 2;
    public bool turnToDefault = false;
    public int waitBeforeChangeDefault = 1;
    public float turnTime = 3;

	 

    void OnTriggerEnter(Collider other)
    {
		if (other.collider.transform.name == "__ballon_top")
        {

			// Keys and value types must match the receiver's unboxing casts, affectTime as float
			// and waitTime as int, or the cast throws.
			message = new Dictionary<string, object>();
            message.Add("affectTime",affectTime);
			message.Add("type" , airType);
			other.collider.transform.parent.SendMessage("AirAreaControllerActive", message);
		}
	}

    void OnTriggerExit(Collider other)
    {
        if (other.collider.transform.name == "__ballon_top")
		{
		    if (!turnToDefault)
		    {
		        other.collider.transform.parent.SendMessage("AirAreaControllerDeactive");
		    }
		    else
		    {
				message = new Dictionary<string, object>();
                message.Add("waitTime",waitBeforeChangeDefault);
                message.Add("affectTime", turnTime);
				message.Add("type" , airType);
				other.collider.transform.parent.SendMessage("AirAreaControllerWaitAndDeactive", message);
			}
		}
	}
}
