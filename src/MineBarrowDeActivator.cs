/*
 * Kills the mine cart when a collider whose object is named "car" enters this trigger.
 */
using UnityEngine;

public class MineBarrowDeActivator : MonoBehaviour
{
	public MineBarrowController controller;

    private void OnTriggerEnter(Collider col)
    {
        if (col.transform.name == "car")
        {
            controller.Die();
        }
    }

}
