using UnityEngine;

public class GroundInAirController : MonoBehaviour {

    void OnCollisionEnter(Collision collision) {
        // Only the first contact is used; the confetti spawns with identity rotation at z = 0.
        ContactPoint contact = collision.contacts[0];
        Vector3 pos = contact.point;
        GameObject g = Instantiate(Resources.Load("balonConfeti"),new Vector3(pos.x,pos.y,0f),Quaternion.identity) as GameObject ;
        // Fails if no object named "__ballon_top" exists in the scene.
        g.transform.parent = GameObject.Find("__ballon_top").transform;

    }

    
}
