/*
 * Pushes a candy projectile sideways with a constant force: setWay(true) applies 4 units toward
 * -x, false applies 4 units toward +x.
 */
using UnityEngine;

public class CandyBulletController : MonoBehaviour
{

    Vector3[] forces = new Vector3[]
        {
            new Vector3(-4f,0,0),
            new Vector3(4f,0,0)
        };
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void setWay(bool toLeft)
    {
        if (toLeft)
        {
            // Requires a ConstantForce component on the projectile's rigidbody object.
            transform.rigidbody.constantForce.force = forces[0];
        }
        else
        {
            transform.rigidbody.constantForce.force = forces[1];
        }

    }


}
