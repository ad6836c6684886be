/*
 * Chocolate drop that destroys itself destroyWait seconds after Start, or at once when a
 * collision's first contact is the balloon top, which it marks as chocolated.
 */
using UnityEngine;

public class ChocolatteDropController : MonoBehaviour
{
    public float destroyWait = 1.2f;
    // Use this for initialization
	void Start ()
	{
	    // Start runs after the spawner has set destroyWait, so the spawner's value is the one
	    // scheduled.
	    Invoke("Die", destroyWait);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

    void Die()
    {
        Destroy(transform.gameObject);
    }

    void OnCollisionEnter(Collision collision)
    {
        ContactPoint contact = collision.contacts[0];

        if (contact.otherCollider.transform.name.Equals("__ballon_top"))
        {
            contact.otherCollider.transform.GetComponent<BallonTopController>().setChocolated();
            Destroy(transform.gameObject);
        }

    }
}
