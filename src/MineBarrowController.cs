/*
 * Runs a mine-cart hazard. Start records the starting pose of the cart, chassis and body, along
 * with the position of each gold piece. WakeUp lets physics move the cart and starts a
 * distance-scaled sound. Die, called by MineBarrowDeActivator, plays the crash and stops that
 * sound. ResetComponent puts everything back and briefly freezes the gold so it can be
 * repositioned.
 */
using Holoville.HOTween;
using UnityEngine;

public class MineBarrowController : MonoBehaviour
{
    public Rigidbody mineBarrowRigidBody;
    private Vector3 startupPos;
    public MineBarrowActivator activator;
    private Quaternion startupRotation;
    private Quaternion chasisStartupRot;
    private Quaternion carBodyStartupRot;
    public GameObject chasis;
    public GameObject carBodyGO;
    private SoundManager soundManager;
    public Transform goldContainer;
    /// <summary>
    /// goldPos and golds are parallel lists: entry i of goldPos is the starting position of
    /// golds[i].
    /// </summary>
    private System.Collections.Generic.List<Vector3> goldPos = new System.Collections.Generic.List<Vector3>();
    private System.Collections.Generic.List<GameObject> golds = new System.Collections.Generic.List<GameObject>();
    private bool enableDistanceCalc;
    private float wakeupDistance;
    private Transform ballonTop;

    public void WakeUp()
    {
        mineBarrowRigidBody.isKinematic = false;
        // The reference distance for the sound is taken from the balloon top to the car body at
        // the moment of waking.
        wakeupDistance = Vector3.Distance(ballonTop.transform.position, carBodyGO.transform.position);
        enableDistanceCalc = true;
        soundManager.mineBorrowSoundStatus = true;
    }
	// Use this for initialization
	private void Start()
	{
        soundManager = GameObject.Find("SoundManager").transform.GetComponent<SoundManager>();
        ballonTop = GameObject.Find("__ballon_top").transform;
        startupPos = mineBarrowRigidBody.transform.position;
        // Position is taken from the rigidbody's transform, but rotation from this component's
        // transform.
        startupRotation = transform.localRotation;
        chasisStartupRot = chasis.transform.localRotation;
        carBodyStartupRot = carBodyGO.transform.localRotation;
        // Iterating a Transform visits only its direct children, so nested objects are not
        // recorded.
        foreach (Transform obj in goldContainer)
        {
            golds.Add(obj.gameObject);
            goldPos.Add(obj.transform.position);
        }
	}


    void Update()
    {
        if (enableDistanceCalc)
        {
            float dis = Vector3.Distance(ballonTop.transform.position, carBodyGO.transform.position);
            soundManager.enableMineBorrowEffect(dis, wakeupDistance);
        }

    }

    public void Die()
    {
        enableDistanceCalc = false;
        soundManager.mineBorrowCrash();
        soundManager.disableMineBorrowEffect();
    }

    public void ResetComponent()
    {
        print("ResetComponent mineborrowcar");
        mineBarrowRigidBody.isKinematic = true;
        transform.localRotation = startupRotation;
        // Clears the activator latch so the cart can be triggered again; activator must be
        // assigned.
        activator.status = false;

        carBodyGO.transform.localRotation = carBodyStartupRot;
        chasis.transform.localRotation = chasisStartupRot;

        mineBarrowRigidBody.transform.position = startupPos;
        // Gold is made kinematic before being moved so that physics does not act during the
        // teleport; enableObjects releases it 0.5 s later.
        for (int i = 0; i <= golds.Count - 1; i++)
        {
            golds[i].transform.rigidbody.isKinematic = true;
        }
        for (int i = 0; i <= golds.Count - 1; i++)
        {
            golds[i].transform.position = goldPos[i];
        }
        Invoke("enableObjects",0.5f);
    }

    void enableObjects()
    {
        print("enableObjects");
        for (int i = 0; i <= golds.Count - 1; i++)
        {
             golds[i].transform.rigidbody.isKinematic = false;
        }
    }

    public void ResetSounds()
    {
        soundManager.disableMineBorrowEffect();
    }
}
