/*
 * Draws a yellow sphere of radius 1 at this object's position in the editor for every instance,
 * selected or not.
 */
using UnityEngine;

public class Gizmo : MonoBehaviour 
{
	void OnDrawGizmos ()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(this.transform.position , 1.0f);
	}
}
