/*
 * Passes trigger events from a child collider to the BallonPointBaseObject on its parent, keeping
 * ballonIsComing true while the balloon bottom is inside.
 */
using UnityEngine;

public class PointCollisionHelper : MonoBehaviour
{
    public Etype ObjectType;
    public enum Etype
    {
        StartPoint, EndPoint, CheckPoint
    };
    BallonPointBaseObject controller;

    void Start()
    {
        controller = this.transform.parent.GetComponent<BallonPointBaseObject>();
    }

    void OnTriggerExit(Collider c)
    {
        if (c.transform.name == "_ballon_bottom")
        {
            controller.ballonIsComing = false;
        }

        // Runs on every exit, whichever collider left, after the flag is updated.
        controller.ballonIsFlying();
    }

    void OnTriggerStay(Collider c)
    {
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.transform.name == "_ballon_bottom")
        {
            controller.ballonIsComing = true;
        }
    }
}
