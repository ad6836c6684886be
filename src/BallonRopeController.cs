using UnityEngine;

/// <summary>
/// Once SetController has run, a rope hit pushes the balloon top sideways.
/// </summary>
public class BallonRopeController : MonoBehaviour {
    BallonController controller;
    bool isActive = false;
    Vector3 distanceFromObjects;
    
	// Use this for initialization
	void Start () {
        distanceFromObjects = new Vector3();
	}
    public void SetController(BallonController t){
        controller = t;
        isActive = true;
    }
	// Update is called once per frame
	void Update () {
        
	}
    void OnCollisionEnter(Collision co)
    {
        if (isActive)
        {
            // contacts[0] assumes the collision reports at least one contact point.
            ContactPoint firstContactPoint = co.contacts[0];
            
            Vector3 forceX;
            if (firstContactPoint.point.x > transform.position.x)
            {
                // The push goes away from the contact side, whatever the balloon's position.
                forceX = new Vector3(-0.3f, 0, 0);
            }
            else
            {
                forceX = new Vector3(0.3f, 0, 0);
            }
            
            
            controller.BallonTop.rigidbody.AddForce(forceX, ForceMode.VelocityChange);
        }
    }
    void OnTriggerEnter(Collider co)
    {
    }
}
