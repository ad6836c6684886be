/*
 * Switches the game controller to its default balloon force when a balloon part enters this
 * trigger, and back to the current force when one leaves. On start it trims the parent's
 * BoxColliders.
 */
using UnityEngine;

public class BallonDefaultForce : MonoBehaviour {
    GameController controller;
    bool flagOnTriggerEnter = false;
    public BoxCollider[] colliders;
	// Use this for initialization
    void Start()
    {
        controller = GameObject.Find("GameController").transform.GetComponent<GameController>();
        transform.GetComponent<BoxCollider>().enabled = false;
        colliders = transform.parent.transform.gameObject.GetComponents<BoxCollider>();

        bool first = true;
        foreach (BoxCollider col in colliders)
        {
            if (!first)
            {
                Destroy(col);
            }
            first = false;
        }
        // Destroy takes effect at the end of the frame, so the parent keeps its first BoxCollider
        // plus this new one.
        transform.parent.transform.gameObject.AddComponent("BoxCollider");
    }
	// Update is called once per frame
    void Update()
    {
        
	}

    void OnTriggerEnter(Collider col)
    {
        if ((col.gameObject.layer == LayerMask.NameToLayer("ballonTop")) || (col.gameObject.layer == LayerMask.NameToLayer("ballon")))
        {
            if (!flagOnTriggerEnter)
            {
                controller.setBallonDefaultForce();
                flagOnTriggerEnter = true;
            }
            
        }
    }

    void OnTriggerExit(Collider col)
    {
        // Exits aren't gated by the flag: either layer leaving switches the force back and re-arms
        // the entry switch, even if the other part is still inside.
        if ((col.gameObject.layer == LayerMask.NameToLayer("ballonTop")) || (col.gameObject.layer == LayerMask.NameToLayer("ballon")))
        {
            controller.setBallonCurrentForce();
            flagOnTriggerEnter = false;
        }
    }
}
