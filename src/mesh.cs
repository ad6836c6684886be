/*
 * Builds a jelly-like ring of physics spheres and redraws it each frame as a filled disc. Start
 * creates a central node and peripheralNodesCount peripheral nodes as hidden child spheres. A
 * ConfigurableJoint on the central node drives each peripheral node toward a point on a circle
 * around the centre, and SpringJoints link neighbours into a closed loop. Update then calls
 * yuvarlakciz, which reads the nodes' local positions into a triangle fan on this object's
 * MeshFilter. The other drawing methods build fixed shapes instead of following the nodes.
 */
using UnityEngine;
using System.Collections.Generic;
//mesh class
public class mesh : MonoBehaviour {
	public GameObject centralNode;
	public SeedState state;
	public float anglePeriod ;
	public List<GameObject> peripheralNodes = new List<GameObject>();
	public List<Vector3> peripheralVectors = new List<Vector3>();
	
	public float peripheralNodesCount = 20;
	public Vector3 genScale = new Vector3(0,0,0);
	public GameObject peripheralFillNode;
	public static int minStickerDistanceIndex = -1;
	static float peripheralNodesSpring = 50;
	public int sayi = 6;
	public List<Vector3> noktalar_list = new List<Vector3>();
	Material malzeme;
	/// <summary>
	/// This is the radius vector for the ring: each peripheral target and each fixed disc vertex is
	/// this vector rotated about Z.
	/// </summary>
	public Vector3 positioner = new Vector3(0,2,0);
	public float currentAngle = 0;
	
	// Use this for initialization
	void Start () {


		// peripheralNodesCount is a float, so this is float division; the default of 20 gives 18
		// degrees between neighbours.
		anglePeriod = 360/peripheralNodesCount;
		//create the mesh
		CreatePeripheralNodes();

		
		
	}
	
	
	//create the mesh
	void CreatePeripheralNodes()
	{
		float circleAngle = 0;centralNode = createNode();
		Debug.Log(centralNode.transform.position);
		centralNode.name = "centerNode";
		centralNode.rigidbody.mass = 0.01f;
		centralNode.layer = 25;
		
		bool peripheralFillNodeAdded = false;
		// Every peripheral joint sits on the central node, one ConfigurableJoint per peripheral
		// node, each with its own connectedBody.
		for(int i = 0 ; i < peripheralNodesCount; i++)
		{
			//create node
			peripheralNodes.Add(createNode());
			peripheralNodes[i].name = "node"+i;
			ConfigurableJoint joint;
			//joint from central to peripheral
			joint = centralNode.AddComponent<ConfigurableJoint>();
			FormatPeripheralToCentreJoint(joint);
			joint.connectedBody = peripheralNodes[i].rigidbody;	
			peripheralVectors.Add(peripheralNodes[i].transform.localPosition);
			// The target is positioner turned by circleAngle about Z; with the defaults, the
			// second node (at 18°) aims at about (-0.62, 1.90, 0).
			joint.targetPosition= Quaternion.Euler (0,0,circleAngle) * positioner;
			circleAngle += anglePeriod;
			peripheralNodes[i].layer = 26;
			peripheralNodes[i].rigidbody.mass = 0.007f;
		}
		// Each peripheral node gets exactly one SpringJoint, so GetComponent on the previous node
		// finds the joint made one pass earlier. Node i-1 links to node i, and the last node's
		// joint links back to node 0 to close the loop.
		for(int i = 0 ; i < peripheralNodesCount ; i++)
		{
			SpringJoint peripheralNodesJoints;
			peripheralNodesJoints = peripheralNodes[i].AddComponent<SpringJoint>();
			FormatJointPeripheralNodes(peripheralNodesJoints);

			//joint peripheral nodes
			if(i > 0 )
			{
				SpringJoint prevJoint = peripheralNodes[i-1].GetComponent<SpringJoint>();
				prevJoint.connectedBody = peripheralNodes[i].rigidbody;
			}
			
			if(i == peripheralNodesCount - 1)
			{
				peripheralNodesJoints.connectedBody = peripheralNodes[0].rigidbody;
			}
		}
	}
	
	void yuvarlakciz()
	{
		sayi = 20;
		int vector3_dizi_size = sayi * 3;
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		 Vector3 v3_0 = new Vector3(0, 0, 0);
        Vector3 v3_1 = new Vector3(1, 0, 0);
        Vector3 v3_2 = new Vector3(0.5f, 0, Mathf.Sqrt(0.75f));
        Vector3 v3_3 = new Vector3(0.5f, Mathf.Sqrt(0.75f), Mathf.Sqrt(0.75f) / 3);
        int hamle = 360 / sayi;
        List<int> triangles_list = new List<int>();
        Vector3[] vertices = new Vector3[sayi + 1];
        int[] triangles = new int[vector3_dizi_size];
        vertices[0] = new Vector3(0, 0, 0);
        currentAngle = 0;
        noktalar_list.Clear();
        // Vertex 0 is the central node and vertices 1..N follow peripheralNodes in order, which
        // matches the fan indices below.
        noktalar_list.Add(centralNode.transform.localPosition);
        foreach (GameObject pg in peripheralNodes)
        {
            noktalar_list.Add(pg.transform.localPosition);
        }
        vertices = noktalar_list.ToArray();
        // The fan is built for sayi = 20 spokes, so it matches the vertices only when there are 20
        // peripheral nodes. The last triangle wraps around; for example, i = 19 gives (0, 20, 1).
        for (int i = 0; i < sayi; i++)
        {
            triangles_list.Add(0);
            triangles_list.Add(i + 1);
            if (i + 1 != sayi)
            {
               triangles_list.Add(i + 2);
            }
            else
            {
				triangles_list.Add(1);
            }
           
        }

		triangles = triangles_list.ToArray();
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.triangles= triangles;
		
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();

		// The material is created on the first call only and reused on later frames.
		if(malzeme == null)
		{
			malzeme = new Material(Shader.Find ("Transparent/Diffuse"));
			GetComponent<Renderer>().material = malzeme;
			GetComponent<Renderer>().material.color = Color.green;
		}
		
		
	}
	/// <summary>
	/// Draws a fixed 20-spoke disc that ignores the nodes: vertex i sits at positioner turned by
	/// (i-1)·18° about Z. A new material is assigned on each call.
	/// </summary>
	void yuvarlakcizw()
	{
		sayi = 20;
		int vector3_dizi_size = sayi * 3;
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		 Vector3 v3_0 = new Vector3(0, 0, 0);
        Vector3 v3_1 = new Vector3(1, 0, 0);
        Vector3 v3_2 = new Vector3(0.5f, 0, Mathf.Sqrt(0.75f));
        Vector3 v3_3 = new Vector3(0.5f, Mathf.Sqrt(0.75f), Mathf.Sqrt(0.75f) / 3);
        int hamle = 360 / sayi;
        List<int> triangles_list = new List<int>();
        Vector3[] vertices = new Vector3[sayi + 1];
        int[] triangles = new int[vector3_dizi_size];
        vertices[0] = new Vector3(0, 0, 0);
        currentAngle = 0;
        for (int i = 1; i < sayi+1 ; i++)
        {
            vertices[i] = Quaternion.Euler(0, 0, currentAngle) * positioner;
            currentAngle += hamle;
			Debug.Log(i);
        }
        for (int i = 0; i < sayi; i++)
        {
            triangles_list.Add(0);
            triangles_list.Add(i + 1);
            if (i + 1 != sayi)
            {
                triangles_list.Add(i + 2);
            }
            else
            {
				triangles_list.Add(1);
            }
           

        }
		  MonoBehaviour.print("count:" + triangles_list.Count);
		  
		  
		triangles = triangles_list.ToArray();
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.triangles= triangles;
		
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();

		GetComponent<Renderer>().material = new Material(Shader.Find ("Transparent/Diffuse"));
		GetComponent<Renderer>().material.color = Color.green;

	}
	/// <summary>
	/// Replaces the mesh with a tetrahedron: an equilateral unit triangle in the XZ plane plus an
	/// apex above it, with four faces.
	/// </summary>
	void kupciz()
	{
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector3 v3_0 = new Vector3(0 ,0,0);
		Vector3 v3_1 = new Vector3(1 ,0 ,0);
		Vector3 v3_2 = new Vector3(0.5f,0, Mathf.Sqrt(0.75f));
		Vector3 v3_3 = new Vector3(0.5f,Mathf.Sqrt(0.75f),Mathf.Sqrt(0.75f)/3);
		mesh.Clear();
		mesh.vertices= new Vector3[] { v3_0,v3_1,v3_2,v3_3};
		mesh.triangles = new int[] { 0,1,2 , 0,2,3 , 2,1,3 , 0,3,1 };
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();
		
	}
	//formats a joint between peripheral nodes
	void FormatJointPeripheralNodes(SpringJoint joint)
	{
		joint.anchor = Vector3.zero;
		joint.spring = 4;
		joint.damper = 0.3f;
		// With both distances at 0, the spring acts at any separation and pulls neighbouring nodes
		// together.
		joint.minDistance = 0;
		joint.maxDistance = 0;
	}
	
	//formats a joint from a peripheral node to the centeral node
	public static void FormatPeripheralToCentreJoint(ConfigurableJoint joint)
	{
		JointDrive jd = new JointDrive();
		// The position drive on X and Y pulls the connected body toward the joint's
		// targetPosition, capped at a force of 1050.
		jd.mode = JointDriveMode.Position;
		jd.positionSpring = 0.5f;
		jd.positionDamper = 0;
		jd.maximumForce = 1050;
		joint.xDrive = jd;
		joint.yDrive = jd;
		SoftJointLimit softJointLimit = new SoftJointLimit();
		softJointLimit.limit = 2;
		
		joint.anchor = new Vector3(0,0,0);
		joint.angularXMotion = ConfigurableJointMotion.Locked;
		joint.angularYMotion = ConfigurableJointMotion.Locked;
		joint.angularZMotion = ConfigurableJointMotion.Limited;
		joint.xMotion = ConfigurableJointMotion.Limited;
		joint.yMotion = ConfigurableJointMotion.Limited;
		joint.zMotion = ConfigurableJointMotion.Locked;
		joint.linearLimit = softJointLimit;
		// SoftJointLimit is a struct, so the linear limit already copied keeps its value of 2;
		// these changes affect only the angular Z limit.
		softJointLimit.limit = 0;
		softJointLimit.damper = 1;
		softJointLimit.bounciness = 0;
		softJointLimit.spring = 10;
		joint.angularZLimit = softJointLimit;
	}
	
	//creates a primitive node
	public GameObject createNode(bool lowPoly = true)
	{
		GameObject toReturn;
		toReturn = GameObject.CreatePrimitive(PrimitiveType.Sphere);	
		// The sphere renderer is hidden, so a node shows only through the drawn mesh. The
		// constraints keep each node moving in the XY plane.
		toReturn.transform.localScale = genScale;
		toReturn.transform.GetComponent<MeshRenderer>().enabled = false;
		toReturn.transform.parent = transform;
		toReturn.AddComponent ("Rigidbody");
		toReturn.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationZ;
		return toReturn;
		
	}
	
	/*
	 *6 vertices - formula:
	 * 	-   0
	 * 	-   5           1
	 *  -2          4         3
	 */
	void Startd() {
		
		
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = new Vector3[6];
		Vector3[] normals = new Vector3[6];
		int i = 0;
		// Six vertices are filled with no triangles, so the mesh gets positions only.
		vertices[i] = new Vector3(5,0,5); normals[i] = Vector3.up; i++;
		vertices[i] = new Vector3(4,0,5); normals[i] = Vector3.up; i++;
		vertices[i] = new Vector3(3,0,5); normals[i] = Vector3.up; i++;
		
		vertices[i] = new Vector3(3,0,5); normals[i] = Vector3.up; i++;
		vertices[i] = new Vector3(2,0,5); normals[i] = Vector3.up; i++;
		vertices[i] = new Vector3(1,0,5); normals[i] = Vector3.up; i++;
		
		for( ; i < vertices.Length; i++)
		{
			Debug.Log(vertices[i]);
			if(i == 2)
				i = vertices.Length;
		}
		
		mesh.Clear();
		mesh.vertices = vertices;
		
	}
	
	// Update is called once per frame
	void Update () {
		yuvarlakciz (); 
	}
}
