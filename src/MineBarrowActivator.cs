/*
 * Wakes a linked MineBarrowController the first time an object on the "ballon" or "ballonTop"
 * layer enters this trigger. Entries are latched by status, which
 * MineBarrowController.ResetComponent clears so the cart can fire again. In the editor it draws a
 * magenta outline of its box collider.
 */
using UnityEngine;

public class MineBarrowActivator : MonoBehaviour
{
	/// <summary>
	/// Must be set in the Inspector; OnTriggerEnter calls WakeUp on it without a null check.
	/// </summary>
	public MineBarrowController controller;
    public bool status;
	// Use this for initialization
	private void Start()
	{
		
	}
    void OnDrawGizmos() {
        // An object named "BatTarget" is drawn only as a 1.3 sphere, with no outline.
        if (transform.name == "BatTarget")
        {
            Gizmos.DrawSphere(transform.position, 1.3f);
            return;
        }
        Gizmos.color = Color.magenta;
        // Corners sit at ±half the BoxCollider's world bounds in x and y around the transform, at
        // its z. For example, a bounds of 6 by 4 at (10, 0) gives corners at x 7 or 13 and y -2 or
        // 2.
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
       // A latched activator ignores every later entry until reset.
       if (status) return; 

            // Only the two balloon layers count; any other collider is ignored.
            if (col.transform.gameObject.layer == LayerMask.NameToLayer("ballon") || col.transform.gameObject.layer == LayerMask.NameToLayer("ballonTop"))
            {
                if (!status)
                {
                    controller.WakeUp();
                    print("trigered");
                    status = true;
                    Invoke("tes", 3);
                }
            }
    }
}
