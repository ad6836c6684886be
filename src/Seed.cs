/*
 * Builds a soft body at runtime out of sphere primitives with Rigidbodies. Start first fixes
 * anglePeriod, then spawns one central node and peripheralNodesCount rim nodes. Each rim node gets
 * its own ConfigurableJoint on the central node. That joint's position drive pulls the node toward
 * a point on a circle around the centre, and neighbouring rim nodes are chained by SpringJoints
 * into a closed ring.
 */
using UnityEngine;
using System.Collections.Generic;

public class Seed : MonoBehaviour 
{
	
	
	public GameObject centralNode;
	public static int minStickerDistanceIndex = -1;
	public List<GameObject> peripheralNodes = new List<GameObject>();
	public float peripheralNodesCount = 20f;
	public MeshRenderer squareMeshRenderer;
	public SeedState state;
	public GameObject peripheralFillNode;
	public GameObject jellyRoot;
	public GameObject jellyBody;
	private Vector3 ppos;
	public Vector3 genScale = new Vector3();	
	private static float peripheralNodesSpring = 50f;
	
	void Start () 
	{
		// With the default 20 nodes this is 18 degrees, so the targets are spread evenly over the
		// full circle.
		anglePeriod = 360f / peripheralNodesCount;
		CreatePeripheralNodes();		
	}	
	
	void FormatJointPeripheralNodes(SpringJoint joint)
	{
		// Zero min and max distance leave no slack band, so the spring reacts to any change of
		// length between two neighbours.
		joint.anchor = Vector3.zero;
		joint.spring = 4f;
	    joint.damper = 0.3f;
	    joint.minDistance = 0f;
	    joint.maxDistance = 0f;
	}
	public float anglePeriod ;
	void CreatePeripheralNodes()
	{
		float currentAngle= 0;
		centralNode = createNode();
		Debug.Log(centralNode.transform.position);
		centralNode.name = "centerNode";
		
		centralNode.rigidbody.mass = 0.01f;
		centralNode.layer = 25;
		
		for (int i = 0; i < peripheralNodesCount; i++) 
		{	
			peripheralNodes.Add(createNode(true));
			peripheralNodes[i].name = "node"+i;
			ConfigurableJoint tmpJoint = centralNode.AddComponent<ConfigurableJoint>();
			FormatPeripheralToCentreJoint(tmpJoint);
			tmpJoint.connectedBody = peripheralNodes[i].rigidbody;


			// The target is positioner rotated about z by the node's angle: with 20 nodes, node 5
			// sits at 90 degrees and (0,1,0) becomes (-1,0,0).
			tmpJoint.targetPosition =  Quaternion.Euler(0,0,currentAngle)*(positioner);

			currentAngle += anglePeriod;
			
			peripheralNodes[i].layer = 26;
			peripheralNodes[i].rigidbody.mass = 0.007f;
			
		}
		
		//now do between
		for (int i = 0; i < peripheralNodesCount; i++)
		{		
			// Each rim node's spring is linked one iteration later, when node i-1 is wired to node
			// i; the last node's spring is wired back to node 0, which closes the ring.
			SpringJoint tmpSpring = peripheralNodes[i].AddComponent<SpringJoint>();
			FormatJointPeripheralNodes(tmpSpring);
			if (i > 0)
			{
				SpringJoint prevSpring = peripheralNodes[i-1].GetComponent<SpringJoint>();
				prevSpring.connectedBody = peripheralNodes[i].rigidbody;
			}
			if ( i == peripheralNodesCount-1)
			{
				tmpSpring.connectedBody = peripheralNodes[0].rigidbody;

			}
			
		}

	}
	public Vector3 positioner = new Vector3(0,1,0);
	
	// Update is called once per frame
	void Update () 
	{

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
	    // SoftJointLimit is a struct, so the linear limit keeps its copy with limit 2 and only
	    // angularZLimit gets the values set below.
	    joint.linearLimit = softJointLimit;
		softJointLimit.limit = 0f;
		
		softJointLimit.damper = 1f;
		
		softJointLimit.bounciness = 0f;
		softJointLimit.spring = 10f;
		
	    joint.angularZLimit = softJointLimit;		
		
	}

	public GameObject createNode(bool lowPoly = true )
	{
		
		GameObject nodeBase = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		nodeBase.transform.localScale = genScale;
		
		nodeBase.AddComponent("Rigidbody");
		return nodeBase;
	}
	
	
	
}
