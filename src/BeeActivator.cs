/*
 * Wakes a linked BeeController once, when an object on the "ballon" or "ballonTop" layer enters
 * this trigger. A latched status flag blocks further wake-ups until it is cleared, either by
 * ResetComponent here or by the controller's own reset. In the editor it draws an outline of its
 * box collider.
 */
using UnityEngine;

public class BeeActivator : MonoBehaviour
{
    public BeeController controller;
    public bool status;
    private void Start()
    {
        // Registers this activator on the controller so that BeeController.ResetComponent can
        // clear status; the controller field must be set in the Inspector before Start runs.
        controller.activator = this;
    }
    void OnDrawGizmos()
    {
        // An object named "BatTarget" gets only a sphere of radius 1.3 and no outline.
        if (transform.name == "BatTarget")
        {
            Gizmos.DrawSphere(transform.position, 1.3f);
            return;
        }
        Gizmos.color = new Color(17340f, 1530f, 35445f, 1);
        // Uses the world-space bounds of a required BoxCollider, centred on transform.position, at
        // this object's z. For example, a 4 by 2 bounds at the origin gives corners at (±2, ±1),
        // each marked with a 0.3 sphere and joined by four lines.
        float SizeX = gameObject.GetComponent<BoxCollider>().bounds.size.x;
        float SizeY = gameObject.GetComponent<BoxCollider>().bounds.size.y;
        Gizmos.DrawSphere(new Vector3(transform.position.x - SizeX / 2, transform.position.y - SizeY / 2, transform.position.z), 0.3f);
        Gizmos.DrawSphere(new Vector3(transform.position.x + SizeX / 2, transform.position.y - SizeY / 2, transform.position.z), 0.3f);
        Gizmos.DrawSphere(new Vector3(transform.position.x - SizeX / 2, transform.position.y + SizeY / 2, transform.position.z), 0.3f);
        Gizmos.DrawSphere(new Vector3(transform.position.x + SizeX / 2, transform.position.y + SizeY / 2, transform.position.z), 0.3f);
        Gizmos.DrawLine(new Vector3(transform.position.x - SizeX / 2, transform.position.y - SizeY / 2, transform.position.z), new Vector3(transform.position.x + SizeX / 2, transform.position.y - SizeY / 2, transform.position.z));
        Gizmos.DrawLine(new Vector3(transform.position.x + SizeX / 2, transform.position.y - SizeY / 2, transform.position.z), new Vector3(transform.position.x + SizeX / 2, transform.position.y + SizeY / 2, transform.position.z));
        Gizmos.DrawLine(new Vector3(transform.position.x - SizeX / 2, transform.position.y + SizeY / 2, transform.position.z), new Vector3(transform.position.x + SizeX / 2, transform.position.y + SizeY / 2, transform.position.z));
        Gizmos.DrawLine(new Vector3(transform.position.x - SizeX / 2, transform.position.y - SizeY / 2, transform.position.z), new Vector3(transform.position.x - SizeX / 2, transform.position.y + SizeY / 2, transform.position.z));
    }
	public void ResetComponent()
	{
		// Clearing status lets the next balloon entry wake the bee again.
		status = false;
	}
	
	void OnTriggerStay(Collider col)
	{
		
	}
    private void OnTriggerEnter(Collider col)
    {

            if (col.transform.gameObject.layer == LayerMask.NameToLayer("ballon") || col.transform.gameObject.layer == LayerMask.NameToLayer("ballonTop"))
            {
                // The latch keeps several balloon colliders entering one after another from
                // calling WakeUp more than once.
                if (!status)
                {
                    controller.WakeUp();
                    status = true;
                }
            }
    }
}
