/*
 * Builds the same centre-plus-rim jointed ring of sphere nodes, but gives the rim an uneven
 * outline. While creating the nodes it walks the drive target's radius up and down, so the ring
 * settles into a wavy shape. Start sets anglePeriod and builds everything once.
 * UpdatePeripheralFillNode rewrites a mesh's vertices along the ring's edges from the current node
 * positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class Seed1 : MonoBehaviour 
{
	
	
	public GameObject centralNode;
	public static int minStickerDistanceIndex = -1;
	public List<GameObject> peripheralNodes = new List<GameObject>();
	public float peripheralNodesCount = 20f;
	public MeshRenderer squareMeshRenderer;
	public SeedState state;
	public GameObject peripheralFillNode;
	
	private static float peripheralNodesSpring = 50f;
	
	void Start () 
	{
		anglePeriod = 360f / peripheralNodesCount;
		CreatePeripheralNodes();		
	}	
	
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void reform()
	{
	}
	
	void FormatJointPeripheralNodes(SpringJoint joint)
	{	
		joint.anchor = Vector3.zero;
		joint.spring = 4f;
	    joint.damper = 0.3f;
	    joint.minDistance = 0f;
	    joint.maxDistance = 0f;
	}
	public float anglePeriod ;
	void CreatePeripheralNodes()
	{
		Vector3 positioner = new Vector3(0,1,0);
		float currentAngle= 0;
		centralNode = createNode();
		centralNode.name = "center";
		
		centralNode.rigidbody.mass = 0.01f;
		centralNode.layer = 25;
		
		bool reverseDepth =false;
		for (int i = 0; i < peripheralNodesCount; i++) 
		{	
			
			MonoBehaviour.print(":"+i);
			peripheralNodes.Add(createNode());
			peripheralNodes[i].name = "node"+i;
			ConfigurableJoint tmpJoint = centralNode.AddComponent<ConfigurableJoint>();
			
			
			FormatPeripheralToCentreJoint(tmpJoint);
			tmpJoint.connectedBody = peripheralNodes[i].rigidbody;
			// The radius steps by 0.2 and picks up float error, so it is matched by windows of
			// plus or minus 0.1 rather than by equality. Traced from 1, the targets get radii 1,
			// 1.2, 1.4, 1.2, 1.0, and then this cycle of five repeats, giving four bumps with 20
			// nodes.
			if (positioner.y < 1.5f && positioner.y > 1.3f) reverseDepth = false;
			if (positioner.y < 1.1f && positioner.y > 0.9f) 
			{
				if (reverseDepth == false)
				{
					// At radius 1 the first visit keeps the value and flips reverseDepth, so after
					// the first wave the bottom is held for two nodes before climbing again.
					positioner.Set(0f, positioner.y ,0f );
					reverseDepth = true;
				}
				else
				{
					positioner.Set(0f, positioner.y + 0.2f,0f );
				}
			}
			else if ( reverseDepth == true) 
			{
				positioner.Set(0f, positioner.y + 0.2f,0f );
			}
			else 
			{
				positioner.Set(0f, positioner.y - 0.2f,0f );
			}
			
			
			tmpJoint.targetPosition =  Quaternion.Euler(0,0,currentAngle)*(positioner);
		
			currentAngle += anglePeriod;
			
			peripheralNodes[i].layer = 26;
			peripheralNodes[i].rigidbody.mass = 0.007f;
			
		}
		
		//now do between
		for (int i = 0; i < peripheralNodesCount; i++)
		{		
			// Same ring wiring as the other classes: node i-1's spring is pointed at node i, and
			// the last node's spring at node 0.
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



	public GameObject createNode(bool lowPoly = true )
	{
		
		GameObject nodeBase = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		nodeBase.AddComponent("Rigidbody");
		
		return nodeBase;
	}
	
	
	public void createPeripheralFillMesh()
	{
		
	}
	/// <summary>
	/// Rebuilds the fill mesh as a pair of vertices per rim edge. For the edge from i to i+1 (the
	/// last wraps to 0), vertex 2i is node i shifted sideways by node 0's x scale, and vertex 2i+1
	/// is that point moved along the whole edge.
	/// </summary>
	private void UpdatePeripheralFillNode()
	{
		int nextIndex =0;

		Vector3 tmp;
		Quaternion rotation;
		Vector3 perp;
		
		Mesh mesh = peripheralFillNode.GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = mesh.vertices;
		Vector3 center = centralNode.transform.position;
		for(int i=0;i < ( peripheralNodesCount); i++)
		{
			
			
			if (i == peripheralNodesCount - 1)
			{
				nextIndex = 0;
				// Slot 2n, just after the last pair, holds the centre; with 20 nodes that is index
				// 40, so the mesh needs at least 41 vertices.
				vertices[2 + i*2] = center;
			}
			else
			{
				nextIndex =i+1;
			}
			
			tmp = (peripheralNodes[nextIndex].transform.position - peripheralNodes[i].transform.position);//map1-2
			
			// FromToRotation maps up onto the edge direction, so rotating right by it yields a
			// vector perpendicular to the edge.
			rotation = Quaternion.FromToRotation(Vector3.up, tmp);
			 perp = Vector3.right*peripheralNodes[0].transform.localScale.x;
			perp = rotation * perp;
			
			vertices[i*2] = peripheralNodes[i].transform.position + perp;
			vertices[1 + i*2] = vertices[i*2] + tmp;
			
			 
			
			
		}
		
		// mesh.vertices hands back a copy, so the edits only take effect once the array is
		// assigned back.
		mesh.vertices = vertices;
		


	}
}
