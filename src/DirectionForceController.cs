/*
 * While the balloon top stays in this trigger, pushes it toward the gizmo object with force units
 * per second. The direction is normalized, so the push does not grow with distance. The editor
 * draws both ends.
 */
using UnityEngine;

public class DirectionForceController : MonoBehaviour
{
    public GameObject gizmo;
    public float force;

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 1.0f);

        if (gizmo != null)
        {
            Gizmos.DrawSphere(gizmo.transform.position, 1.0f);
            Gizmos.DrawLine(transform.position, gizmo.transform.position);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.collider.transform.name == "__ballon_top")
		{
            Vector3 direction = ((gizmo.transform.position - other.collider.transform.position)).normalized;
			other.collider.transform.rigidbody.AddForce(direction * force * Time.deltaTime);
		}
	}
}
