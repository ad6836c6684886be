/*
 * Starts dripping one second after Start and keeps going: each Drip spawns a chocolate_drop prefab
 * from Resources, parents it here, makes it non-kinematic, passes on destroyWait, and reschedules
 * itself after spawnWaitTime. Spawns alternate between the two spawn points; this class uses the
 * end points only in its editor gizmos.
 */
using UnityEngine;

public class FluidChocolateController : MonoBehaviour
{
    

	public float destroyWait = 1.5f;

	public string dropPrefabName = "chocolate_drop";
	public tk2dSprite chocolateBody;
	public Transform spawnPoint_1;
	public Transform spawnPoint_2;
	public Transform endPoint_1;
	public Transform endPoint_2;
	public float spawnWaitTime;
	public bool activated;
    
    /// <summary>
    /// Chooses the spawn point and flips on every Drip; it starts false, so the first drop comes
    /// from spawnPoint_2, the next from spawnPoint_1, and so on.
    /// </summary>
    private bool sequence;

    // Use this for initialization
	void Start ()
	{
	    Invoke("startDrip", 1);
	}

    // Update is called once per frame
    void Update()
    {
    }

	public void startDrip()
	{
	    activated = true;
	    Drip();
    }

	public void Drip()
	{
	    if (sequence)
	    {
	        // The drop starts 0.3 units further along z than the spawn point.
	        GameObject _body = (GameObject) Instantiate(Resources.Load("chocolate_drop", typeof (GameObject)),
	                                                    new Vector3(spawnPoint_1.position.x, spawnPoint_1.position.y, spawnPoint_1.position.z + 0.3f), Quaternion.identity);
	        _body.rigidbody.isKinematic = false;
	        _body.transform.parent = transform;
	        _body.GetComponent<ChocolatteDropController>().destroyWait = destroyWait;
	    }
        else
	    {
	        GameObject _body = (GameObject) Instantiate(Resources.Load("chocolate_drop", typeof (GameObject)),
	                                                    new Vector3(spawnPoint_2.position.x, spawnPoint_2.position.y, spawnPoint_2.position.z + 0.3f), Quaternion.identity);
	        _body.rigidbody.isKinematic = false;
	        _body.transform.parent = transform;
	        _body.GetComponent<ChocolatteDropController>().destroyWait = destroyWait;
	    }

	    if (sequence)
	    {
	        sequence = false;
	    }
	    else
	    {
	        sequence = true;
	    }

		Invoke("Drip", spawnWaitTime);

	}

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(spawnPoint_1.position, 0.4f);
        Gizmos.DrawSphere(endPoint_1.position, 0.4f);

        Gizmos.color = Color.red;
        Gizmos.DrawSphere(spawnPoint_2.position, 0.4f);
        Gizmos.DrawSphere(endPoint_2.position, 0.4f);


    }
}
