/*
 * Marks one bee waypoint. When a collider on the "killer" or "killer_bee" layer enters, it reports
 * its objectIndex to the controller so the bee moves on to the next point.
 */
using UnityEngine;

public class BeeWayPointController : MonoBehaviour
{
    public int objectIndex;
    public bool isLastPoint;
    public BeeController controller;
	// Use this for initialization
	private void Start()
	{
		
	}
	
	// Update is called once per frame
	private void Update()
	{
		
	}
    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(transform.position, 0.7f);
    }
    private void OnTriggerEnter(Collider col)
    {
        if (LayerMask.NameToLayer("killer") == col.transform.gameObject.layer || LayerMask.NameToLayer("killer_bee") == col.transform.gameObject.layer)
        {
           
            // At the index equal to lastPoint, removeColliders stops the distance sound before the
            // index advances.
            if (controller.nextPointIsLast(this.objectIndex))
            {
                controller.removeColliders();
                controller.updatePIndex(objectIndex);
            }
            else
            {
                controller.updatePIndex(objectIndex);
            }
            
        }
    }

}
