/*
 * Trigger that wakes its ChocolateRodsController the first time a collider on the ballon or
 * ballonTop layer enters. It latches status so later entries do nothing until ResetComponent
 * clears it. In the editor it draws a sphere for an object named BatTarget and otherwise outlines
 * its box collider.
 */
using UnityEngine;

public class ChocolateRodsActivator : MonoBehaviour
{
    public ChocolateRodsController controller;
    private bool status;

    private void Start()
	{

	}

    void OnDrawGizmos()
    {
        if (transform.name == "BatTarget")
        {
            Gizmos.DrawSphere(transform.position, 1.3f);
            return;
        }

        Gizmos.color = new Color(17340, 1530, 35445);
        // Bounds are in world space, so the outline follows the collider's scaled size; with xSize
        // 4 and ySize 2 at position (10,5), the corners land at (8,4), (12,4), (8,6) and (12,6).
        float xSize = transform.gameObject.GetComponent<BoxCollider>().bounds.size.x;
        float ySize = transform.gameObject.GetComponent<BoxCollider>().bounds.size.y;

        Gizmos.DrawSphere(new Vector3((transform.position.x - xSize / 2), (transform.position.y - ySize / 2), transform.position.z), 0.3f);
        Gizmos.DrawSphere(new Vector3((transform.position.x + xSize / 2), (transform.position.y - ySize / 2), transform.position.z), 0.3f);
        Gizmos.DrawSphere(new Vector3((transform.position.x - xSize / 2), (transform.position.y + ySize / 2), transform.position.z), 0.3f);
        Gizmos.DrawSphere(new Vector3((transform.position.x + xSize / 2), (transform.position.y + ySize / 2), transform.position.z), 0.3f);

        // The four lines draw the bottom, right, top and left edges between those corners.
        Gizmos.DrawLine(new Vector3((transform.position.x - xSize / 2), (transform.position.y - ySize / 2), transform.position.z), new Vector3((transform.position.x + xSize / 2), (transform.position.y - ySize / 2), transform.position.z));
        Gizmos.DrawLine(new Vector3((transform.position.x + xSize / 2), (transform.position.y - ySize / 2), transform.position.z), new Vector3((transform.position.x + xSize / 2), (transform.position.y + ySize / 2), transform.position.z));
        Gizmos.DrawLine(new Vector3((transform.position.x - xSize / 2), (transform.position.y + ySize / 2), transform.position.z), new Vector3((transform.position.x + xSize / 2), (transform.position.y + ySize / 2), transform.position.z));
        Gizmos.DrawLine(new Vector3((transform.position.x - xSize / 2), (transform.position.y - ySize / 2), transform.position.z), new Vector3((transform.position.x - xSize / 2), (transform.position.y + ySize / 2), transform.position.z));
    }

	void OnTriggerEnter(Collider col)
	{
        if (col.transform.gameObject.layer == LayerMask.NameToLayer("ballon") || col.transform.gameObject.layer == LayerMask.NameToLayer("ballonTop"))
        {
            // The latch keeps WakeUp from restarting the tween when colliders on both layers
            // enter, or when one enters again.
            if (!status)
            {
                controller.WakeUp();
                status = true;
            }
        }
	}

    public void ResetComponent()
    {
        status = false;
    }
}
