/*
 * Builds a soft two-dimensional blob out of physics spheres and redraws it every frame as a filled
 * triangle fan. Start makes a central node pinned by the Anchor's FixedJoint and a ring of
 * peripheralNodesCount nodes. Each ring node is pulled by a ConfigurableJoint toward a point
 * around the centre and is linked by springs to its neighbour in a closed loop. Update rebuilds
 * the mesh from where those nodes have moved to. Anchor needs a FixedJoint, and this object needs
 * a MeshFilter and a renderer.
 */
using UnityEngine;
using System.Collections.Generic;

public class jellyMesh : MonoBehaviour {



	public GameObject centralNode;
	public List <GameObject> peripheralNodes = new List <GameObject>();
	public List <Vector3> peripheralVectors = new List <Vector3>();

	private float anglePeriod;

	public float peripheralNodesCount = 20f;

	public GameObject Anchor;

	public Vector3 genScale = new Vector3();

	
	float currentAngle;
	int sayi = 6;
	List<Vector3> noktalar_list = new List<Vector3>();
	Material malzeme;
	public Vector3 positioner = new Vector3(0f,2,0f);
	void Start(){

		// Angular spacing of the ring targets; for example, 20 nodes give 18 degrees apart.
		anglePeriod =360f/peripheralNodesCount;
		CreatePeripheralNodes();




	}
	void CreatePeripheralNodes(){
		float angleCount = 0;
		centralNode=createNode();
		Debug.Log(centralNode.transform.position);
		centralNode.name = "centerNode";
		centralNode.rigidbody.mass =0.01f;
		centralNode.layer = 25;
		centralNode.transform.localPosition =new Vector3(0,0,0);
		// Pins the centre to the anchor, so the ring wobbles around a held point.
		Anchor.GetComponent<FixedJoint>().connectedBody = centralNode.rigidbody;

		bool check =false;
		for(int i =0;i <peripheralNodesCount;i++){


			//create peripheral nodes
			peripheralNodes.Add(createNode());
			peripheralNodes[i].name = "node"+i.ToString();


			// Every ConfigurableJoint lives on the centre node, one per ring node, and each gets
			// its own connectedBody below.
			ConfigurableJoint joint = centralNode.AddComponent<ConfigurableJoint>();
          
			//make them follow the centre nodes
			peripheralNodes[i].AddComponent("jellyMeshNode");
			peripheralNodes[i].GetComponent<jellyMeshNode>().centralNode = centralNode;
			FormatPeripheralToCentreJoint(joint);

			joint.connectedBody = peripheralNodes[i].rigidbody;
			// Records the node's local position at creation, before any joint has moved it.
			peripheralVectors.Add(peripheralNodes[i].transform.localPosition);

			// Target is positioner rotated about z. With positioner (0,2,0), the node at 90
			// degrees aims for (-2,0,0).
			joint.targetPosition = Quaternion.Euler(0,0,angleCount)*positioner;
			angleCount+= anglePeriod;

			peripheralNodes[i].layer =26;

			peripheralNodes[i].rigidbody.mass =0.007f;
		}


		for(int i =0;i <peripheralNodesCount;i++){
			SpringJoint peripheralNodeJoint = peripheralNodes[i].AddComponent<SpringJoint>();
			FormatJointPeripheralNodes(peripheralNodeJoint);

			// Each node's spring is wired from the previous node, so node i-1 connects to node i.
			if(i>0){
				SpringJoint prevJoint = peripheralNodes[i-1].GetComponent<SpringJoint>();
				prevJoint.connectedBody = peripheralNodes[i].rigidbody;
			}

			// Closes the loop by linking the last node back to node 0.
			if(i==(peripheralNodesCount-1)){
				peripheralNodeJoint.connectedBody =peripheralNodes[0].rigidbody;
			}
		}
	}
	
	void yuvarlakciz(){
		sayi = (int)peripheralNodesCount;

		// Fan of one triangle per ring node, three indices each.
		int sayi_uc = sayi*3;
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		
		Vector3 birinci_nokta = new Vector3(0,0,0);
		Vector3 ikinci_nokta = new Vector3(1,0,0);
		Vector3 ucuncu_nokta = new Vector3(0.5f,0,Mathf.Sqrt(3f/4f));
		Vector3 dorduncu_nokta = new Vector3(0.5f,Mathf.Sqrt(3f/4f),Mathf.Sqrt(3f/4f)/3f);
		
		int aci = 360/sayi;
		
		List<int> tri_list = new List<int>();
		
		Vector3[] vertices = new Vector3[sayi+1];
		int[] tri = new int[sayi_uc];
		vertices[0] = new Vector3(0,0,0);
		currentAngle = 0;
		
		
		//load the current vector3 into the vertices from peripheral nodes
		//just multiply by a scale
		noktalar_list.Clear();
		noktalar_list.Add(centralNode.transform.localPosition);
		foreach (GameObject pn in peripheralNodes){
			Vector3 normal = (pn.transform.localPosition-centralNode.transform.localPosition);
			// Pushes each ring vertex out to 1.6 times its offset from the centre, so the drawn
			// skin sits outside the spheres.
			noktalar_list.Add(normal*1.6f+centralNode.transform.localPosition);
		}
		// Vertex 0 is the centre and ring nodes occupy indices 1 to n, in peripheralNodes order.
		vertices = noktalar_list.ToArray();
		for(int i =0;i<sayi;i++){
			tri_list.Add(0);
			tri_list.Add(i+1);	
			
			// The last triangle wraps back to vertex 1. With n=3 the triangles are (0,1,2),
			// (0,2,3) and (0,3,1).
			if(i+1!=sayi){
				tri_list.Add(i+2);
			}
			else{
				tri_list.Add(1);
			}
		}
		tri = tri_list.ToArray();
		
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.triangles = tri;
		
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();
		
		// The material is created once, on the first redraw, and reused afterwards.
		if(malzeme == null){
			malzeme = new Material(Shader.Find("Unlit/Colored 2Sides"));
			transform.renderer.material = malzeme;
			transform.renderer.material.color =Color.green;
		}
	}
	/// <summary>
	/// With minDistance and maxDistance both 0, the spring pulls neighbours together whenever they
	/// are apart.
	/// </summary>
	void FormatJointPeripheralNodes(SpringJoint joint){
		joint.anchor = Vector3.zero;
		joint.spring = 4.0f;
		joint.damper = 0.3f;
		joint.minDistance = 0.0f;
		joint.maxDistance=0f;
	}
	#region JellyLogic
	/// Formats the peripheral to centre joint.
	/// limit x, y position, lock z position
	/// limit rotation to the z axis


	public static void FormatPeripheralToCentreJoint(ConfigurableJoint joint){

		// A position drive on x and y only, pulling toward the joint's targetPosition.
		JointDrive myOtherDrive;
		myOtherDrive = new JointDrive();
		myOtherDrive.mode = JointDriveMode.Position;
		myOtherDrive.positionSpring = 0.5f;
		myOtherDrive.positionDamper = 0.0f;
		myOtherDrive.maximumForce = 1050f;
		joint.xDrive =myOtherDrive;
		joint.yDrive =myOtherDrive;


		SoftJointLimit softJointLimit;
		softJointLimit = new SoftJointLimit();
		softJointLimit.limit = 2.0f;

		joint.anchor =new Vector3(0,0,0);
		joint.angularXMotion = ConfigurableJointMotion.Locked;
		joint.angularYMotion = ConfigurableJointMotion.Locked;
		joint.angularZMotion = ConfigurableJointMotion.Limited;

		joint.xMotion = ConfigurableJointMotion.Limited;
		joint.yMotion = ConfigurableJointMotion.Limited;
		joint.zMotion = ConfigurableJointMotion.Locked;
	
		joint.linearLimit = softJointLimit;


		// SoftJointLimit is a struct, so linearLimit already holds its copy with limit 2. These
		// changes affect only angularZLimit.
		softJointLimit.limit = 0.0f;

		softJointLimit.damper = 1.0f;
		softJointLimit.bounciness = 0;
		softJointLimit.spring = 10.0f;
		joint.angularZLimit =softJointLimit;
	}


	/// <summary>
	/// Makes an invisible sphere with a collider radius of 0.8 under this object. Its rigidbody is
	/// kept to the xy plane and can't spin about z.
	/// </summary>
	public GameObject createNode(bool lowPoly=true){

		GameObject node;
		node = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		node.transform.localScale = genScale;

		node.transform.GetComponent<MeshRenderer>().enabled = false;
		node.transform.parent = this.transform;
		node.GetComponent<SphereCollider>().radius=0.8f;
		node.AddComponent("Rigidbody");
		node.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ|
			RigidbodyConstraints.FreezeRotationZ;

		return node;
	}
	#endregion

	void Update(){
		
		
		// The mesh is rebuilt every frame so it follows the simulated nodes.
		yuvarlakciz();
	}
}
