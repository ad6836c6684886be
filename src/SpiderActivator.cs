/*
 * Wakes a linked SpiderController when an object on the "ballon" or "ballonTop" layer enters this
 * trigger. The private status flag is only ever set to true in this class, so the spider is woken
 * once per lifetime of this component. In the editor it draws a magenta outline of its box
 * collider.
 */
using UnityEngine;

public class SpiderActivator : MonoBehaviour
{
	public SpiderController controller;
    private bool status;
	private void Start()
	{
		
	}
    void OnDrawGizmos() {
        // An object named "BatTarget" shows only a 1.3 sphere.
        if (transform.name == "BatTarget")
        {
            Gizmos.DrawSphere(transform.position, 1.3f);
            return;
        }
        Gizmos.color = Color.magenta;
        // The outline uses the world bounds of a required BoxCollider, halved on each side of the
        // transform in x and y.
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
    private void OnTriggerEnter(Collider col)
    {
        // Once triggered, later entries return straight away.
        if (status) return;
       
            if (col.transform.gameObject.layer == LayerMask.NameToLayer("ballon") || col.transform.gameObject.layer == LayerMask.NameToLayer("ballonTop"))
            {
                if (!status)
                {
                    controller.WakeUp();
                    print("trigered");
                    status = true;
                }
            }
    }
}
