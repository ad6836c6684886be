/*
 * Trigger that calls its liveSugarRodController's WakeUp the first time a collider on the ballon
 * or ballonTop layer enters. Nothing in this class clears status, so it fires once per instance.
 * In the editor it outlines its box collider's world-space bounds around the transform position.
 */
using UnityEngine;

public class liveSugarRodActivator : MonoBehaviour
{
    public liveSugarRodController controller;
    private bool status;

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(17340, 1530, 35445);
        // With xSize 6 and ySize 2 at (0,3), the corner spheres sit at (-3,2), (3,2), (-3,4) and
        // (3,4), and the lines join them into a rectangle.
        float xSize = transform.gameObject.GetComponent<BoxCollider>().bounds.size.x;
        float ySize = transform.gameObject.GetComponent<BoxCollider>().bounds.size.y;

        Gizmos.DrawSphere(new Vector3((transform.position.x - xSize / 2), (transform.position.y - ySize / 2), transform.position.z), 0.3f);
        Gizmos.DrawSphere(new Vector3((transform.position.x + xSize / 2), (transform.position.y - ySize / 2), transform.position.z), 0.3f);
        Gizmos.DrawSphere(new Vector3((transform.position.x - xSize / 2), (transform.position.y + ySize / 2), transform.position.z), 0.3f);
        Gizmos.DrawSphere(new Vector3((transform.position.x + xSize / 2), (transform.position.y + ySize / 2), transform.position.z), 0.3f);

        Gizmos.DrawLine(new Vector3((transform.position.x - xSize / 2), (transform.position.y - ySize / 2), transform.position.z), new Vector3((transform.position.x + xSize / 2), (transform.position.y - ySize / 2), transform.position.z));
        Gizmos.DrawLine(new Vector3((transform.position.x + xSize / 2), (transform.position.y - ySize / 2), transform.position.z), new Vector3((transform.position.x + xSize / 2), (transform.position.y + ySize / 2), transform.position.z));
        Gizmos.DrawLine(new Vector3((transform.position.x - xSize / 2), (transform.position.y + ySize / 2), transform.position.z), new Vector3((transform.position.x + xSize / 2), (transform.position.y + ySize / 2), transform.position.z));
        Gizmos.DrawLine(new Vector3((transform.position.x - xSize / 2), (transform.position.y - ySize / 2), transform.position.z), new Vector3((transform.position.x - xSize / 2), (transform.position.y + ySize / 2), transform.position.z));
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.gameObject.layer == LayerMask.NameToLayer("ballon") || col.transform.gameObject.layer == LayerMask.NameToLayer("ballonTop"))
        {
            // The latch keeps a second entry, such as the top following the body, from calling
            // WakeUp again.
            if (!status)
            {
                print("triggered ");
                controller.WakeUp();
                status = true;
            }
        }
    }
}
