/*
 * Joints hand-assigned sphere nodes into a soft body on Start. Every object in points is tied to
 * centerObj by its own ConfigurableJoint on the centre, driven toward a unit-length target in the
 * node's current direction. Neighbours are chained into a closed ring of SpringJoints. Update does
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeedOpt : MonoBehaviour {
	
	public GameObject centerObj;
	public List<GameObject> points = new List<GameObject>();
	public bool calculateDistance = false;

	public GameObject BoneBody;
	
	public Vector3 positioner = new Vector3(0,1,0);
	

	
	
	// Use this for initialization
	void Start ()
	{
		CreateAllJoints();
	}
	
	private void CreateAllJoints()
	{


		centerObj.name = "centerNode";		
		centerObj.rigidbody.mass = 0.01f;
		centerObj.layer = 25;
		
		for( int i = 0; i < points.Count; i++)
		{
			// Atan2 of the offset, scaled by -180/pi, is the z rotation that turns positioner
			// toward the node; a node directly above the centre gives 0 degrees and keeps the
			// target at (0,1,0).
			currentAngle =Mathf.Atan2(points[i].transform.position.x - centerObj.transform.position.x, points[i].transform.position.y - centerObj.transform.position.y) * -180 / Mathf.PI;
			ConfigurableJoint tmpJoint = centerObj.AddComponent<ConfigurableJoint>();
			
			
			FormatPeripheralToCentreJoint(tmpJoint);
			tmpJoint.connectedBody = points[i].rigidbody;

				tmpJoint.targetPosition =  Quaternion.Euler(0,0,currentAngle)*(positioner);
			
			points[i].layer = 26;
			// Rim nodes get 0.007 and the centre 0.01, the same masses as in Seed.
			points[i].rigidbody.mass = 0.007f;
			
		}
		
		//now do between
		for (int i = 0; i < points.Count; i++)
		{		
			// Node i-1's spring is aimed at node i when node i is reached, and the last node's
			// spring at node 0, so n points give n springs round the loop.
			SpringJoint tmpSpring = points[i].AddComponent<SpringJoint>();
			FormatJointPeripheralNodes(tmpSpring);
			if (i > 0)
			{
				SpringJoint prevSpring = points[i-1].GetComponent<SpringJoint>();
				prevSpring.connectedBody = points[i].rigidbody;
				
			}
			if ( i == points.Count-1)
			{
				tmpSpring.connectedBody = points[0].rigidbody;
				
			}
			
		}
		
		
		
		
	}
	private void FormatJointPeripheralNodes(SpringJoint joint)
	{
		joint.anchor = Vector3.zero;
		joint.spring = 4f;
	    joint.damper = 0.3f;
	    joint.minDistance = 0f;
	    joint.maxDistance = 0f;
	}
	public static void FormatPeripheralToCentreJoint(ConfigurableJoint joint)
	{
		JointDrive jointDrive = new JointDrive();
	    jointDrive.mode = JointDriveMode.Position;
	    jointDrive.positionSpring = 0.5f;
	    jointDrive.positionDamper = 0f;
	    jointDrive.maximumForce = 1050f;
	    joint.xDrive = jointDrive;
	    joint.yDrive = jointDrive;
		
	    SoftJointLimit softJointLimit = new SoftJointLimit();
	    softJointLimit.limit = 2f;
	    joint.anchor = new Vector3(0f, 0f, 0f);
	    joint.angularXMotion = ConfigurableJointMotion.Locked;
	    joint.angularYMotion = ConfigurableJointMotion.Locked;
	    joint.angularZMotion = ConfigurableJointMotion.Free;
		joint.xMotion = ConfigurableJointMotion.Free;
	    joint.yMotion = ConfigurableJointMotion.Free;
	    joint.zMotion = ConfigurableJointMotion.Locked;
	    joint.linearLimit = softJointLimit;
		softJointLimit.limit = 0f;
		
		softJointLimit.damper = 1f;
		
		softJointLimit.bounciness = 0f;
		softJointLimit.spring = 10f;
		
	    joint.angularZLimit = softJointLimit;		
		
	}

	float currentAngle;
	
	void Update()
	{
		
	}
	
}
