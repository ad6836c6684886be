/*
 * Turns a set of sphere nodes into a jelly body and draws a skin over it every frame. In
 * meshToJelly mode, Start spawns one hidden node per vertex of meshObject's mesh, treats the last
 * vertex as the centre and joints them; updateMesh then writes the nodes' positions back into that
 * mesh each frame, keeping its original triangles. Otherwise the hand-assigned points are jointed
 * to centerObj directly. With drawMesh set, DrawMesh fans triangles from the centre to the rim on
 * this object's own mesh. printMesh, cloneMesh and saveMesh are one-shot flags cleared by the code
 * that checks them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SeedO : MonoBehaviour {

	public GameObject centerObj;
	public List<GameObject> points = new List<GameObject>();
	public bool drawMesh = true;
	public bool calculateDistance = false;
	
	public bool saveMesh = false;
	public bool printMesh = false;
	public GameObject meshObject;
	public bool meshToJelly =false;
	
	Mesh m;
	List<Vector3> noktalar_list = new List<Vector3>();
	Material malzeme;
	public bool cloneMesh = false;
	bool umesh = true;
	int[] backupucgenler;
	GameObject body; 
	public Vector3 positioner = new Vector3(0,1,0);




	// Use this for initialization
	void Start ()
	{
		m = meshObject.transform.gameObject.GetComponent<MeshFilter>().mesh;

		// The source triangle list is saved before any mesh edits; updateMesh reuses it after each
		// Clear.
		backupucgenler = m.triangles;
		if(meshToJelly)
		{
			ProcessFromMesh();
		}
		else
		{
			CreateAllJoints();
			// Hand-placed points are not the source mesh's vertices, so updateMesh must not
			// rewrite that mesh from them.
			umesh = false;
		}
		
	}
	/// <summary>
	/// Node i's localPosition becomes vertex i. This only lines up with the source mesh because
	/// ProcessFromMesh made node i from vertex i, in order, under one parent.
	/// </summary>
	private void updateMesh()  // updates nodes position
	{
		int nodeCount =points.Count;
		int ucgenSayisi=nodeCount*3;
		//Ver ler Oluþturuluyor
		Vector3 [] Noktalar= new Vector3 [nodeCount+1];// center nodeyi de hesapla birtaneyi
		
		List<int>Ucgenler_List=new List <int>();// ncgend eki sayýyý yazarken kullanýlýr
		
		int [] ucgenler =new int[ucgenSayisi];//ucgenleri burada tutuyoruz	
		noktalar_list.Clear();
		Ucgenler_List.Clear();
		
		for(int i=0; i<nodeCount-1; i++)
		{				
			Ucgenler_List.Add(  0);
			Ucgenler_List.Add(  i+1);
			if ( i+1 != nodeCount)Ucgenler_List.Add(  i+2);
			else Ucgenler_List.Add(  1);
		}
		foreach(GameObject p in points ){
			noktalar_list.Add(  p.transform.localPosition );
			
		}
		Noktalar = noktalar_list.ToArray();
		
		ucgenler = Ucgenler_List.ToArray();
		
		debugd = "ucgneler:";
		foreach(int tmp in Ucgenler_List){
			debugd +=  tmp.ToString() + "#";
		}
		// Clear comes first so the new vertex array is not checked against the old triangles, and
		// vertices must be set before the triangles that index them.
		m.Clear();
		m.vertices = Noktalar;
		
		// The saved source triangles are used, not the fan list built above; that list only ends
		// up in debugd.
		m.triangles = backupucgenler;
		
		m.RecalculateNormals();
		
		m.RecalculateBounds();
		m.Optimize();
	}
	
	
	private void ProcessFromMesh()
	{


		points.Clear();//remove old children or points

		body = new GameObject();//bodybonesiniz tasiyan gameobject
		body.transform.localPosition =new Vector3(0,0,0);
		body.transform.parent=this.transform;
		body.name = "objectBody";
		foreach(int f in m.triangles)
		{
			debugd +=  f.ToString() + "#";
		}
		 MonoBehaviour.print(debugd);
		
		
		
		centerObj.name = "centerNode";		
		centerObj.rigidbody.mass = 0.01f;
		centerObj.layer = 25;
		
		int li = 0;
		points.Clear();
		foreach(Vector3 v in m.vertices)
		{
			GameObject node = GameObject.CreatePrimitive(PrimitiveType.Sphere);			
			node.transform.parent= body.transform;
			// Local positions equal the vertex coordinates. Scaling body afterwards moves all
			// nodes together while those local values stay the same, and those values are what
			// updateMesh reads back.
			node.transform.localPosition =v;		
			node.name = li.ToString();
			node.transform.localScale = new Vector3(15, 15, 15);
			node.transform.GetComponent<SphereCollider>().radius=0.5f;
			
			node.transform.gameObject.AddComponent(typeof(Rigidbody));
			node.transform.renderer.enabled = false;
			node.transform.rigidbody.constraints = RigidbodyConstraints.FreezeRotationZ|RigidbodyConstraints.FreezePositionZ;
			node.transform.rigidbody.mass =0.05f;
			node.transform.rigidbody.drag =23f;
			node.transform.rigidbody.angularDrag =23f;
			points.Add(node);
			li++;
		}
		// The nodes' local scale of 15 under this body scale gives spheres about 0.141 units
		// across when this object has unit scale.
		body.transform.localScale= new Vector3(0.009414284f,0.009414284f,0.009414284f);
		body.transform.localPosition =new Vector3(0,0,0);
		
		Debug.Log(points[points.Count-1]);
		// The mesh's last vertex becomes the centre, so meshToJelly expects the centre point to be
		// stored last; the earlier setup of the inspector centerObj is replaced here.
		centerObj =points[points.Count-1];
		centerObj.name = "centerNode";		
		centerObj.rigidbody.mass = 0.01f;
		centerObj.layer = 25;
		joints();
		
	}
	private void joints()
	{
		// The centre is the last entry of points, so it is skipped here and in the ring loop.
		for( int i = 0; i < points.Count-1; i++)
		{
			// Atan2(dx, dy) times -180/pi gives the angle that rotates (0,1,0) toward the node. A
			// node straight right of the centre gives Atan2(1,0) = pi/2, so -90 degrees, and the
			// target becomes (1,0,0).
			currentAngle =Mathf.Atan2(points[i].transform.position.x - centerObj.transform.position.x, points[i].transform.position.y - centerObj.transform.position.y) * -180 / Mathf.PI;
			ConfigurableJoint tmpJoint = centerObj.AddComponent<ConfigurableJoint>();
			
			
			FormatPeripheralToCentreJoint(tmpJoint);
			tmpJoint.connectedBody = points[i].rigidbody;

			if (calculateDistance == true)
			{
				tmpJoint.targetPosition =  Quaternion.Euler(0,0,currentAngle)*(positioner);
			}
			else
			{
				tmpJoint.targetPosition =  Quaternion.Euler(0,0,currentAngle)*(positioner);
			}
			
			points[i].layer = 26;
			points[i].rigidbody.mass = 0.003f;

		}
		for (int i = 0; i < points.Count-1; i++)
		{		
			SpringJoint tmpSpring = points[i].AddComponent<SpringJoint>();
			FormatJointPeripheralNodes(tmpSpring);
			if (i > 0)
			{
				SpringJoint prevSpring = points[i-1].GetComponent<SpringJoint>();
				prevSpring.connectedBody = points[i].rigidbody;
				
			}
			// Count-2 is the last rim node, so its spring closes the ring to node 0.
			if ( i == points.Count-2)
			{
				tmpSpring.connectedBody = points[0].rigidbody;

			}
			
		}
		
		
		
		
	}
	
	float currentAngle;
	
	private void CloneMesh()
	{
		
		GameObject fm = GameObject.CreatePrimitive(PrimitiveType.Plane);
		fm.transform.position =new Vector3(0f,0f,0f);
		fm.transform.name = "clonedMesh";
		// The plane's mesh is replaced by m, the meshObject mesh, and shown with the jelly_ucgen
		// material from Resources.
		fm.transform.gameObject.GetComponent<MeshFilter>().mesh = m;
		fm.transform.gameObject.GetComponent<MeshFilter>().mesh.RecalculateNormals();
		Material mat = Resources.Load("jelly_ucgen") as Material;
		fm.transform.renderer.material = mat;
		fm.transform.localScale = new Vector3(0.015f,0.015f,0.015f);
		cloneMesh = false;
	}
	
	
	private  void PrintMesh()
	{
		printMesh = false;
	}
	
	private string debugd;
	
	private void DrawMesh()
	{
		// This local m is this object's own mesh, not the meshObject mesh held in the field.
		Mesh m = GetComponent<MeshFilter>().mesh;
		
		
		int nodeCount =points.Count;
		int ucgenSayisi=nodeCount*3;
		//Ver ler Oluþturuluyor
		Vector3 [] Noktalar= new Vector3 [nodeCount+1];// center nodeyi de hesapla birtaneyi
		
		List<int>Ucgenler_List=new List <int>();// ncgend eki sayýyý yazarken kullanýlýr
		
		int [] ucgenler =new int[ucgenSayisi];//ucgenleri burada tutuyoruz	
		noktalar_list.Clear();
		Ucgenler_List.Clear();
		
		// Vertex 0 is the centre and rim vertices follow in the order of points, so rim node k is
		// vertex k+1.
		noktalar_list.Add(centerObj.transform.localPosition);//listeye centerý ekliyoruz
		
		
		for(int i=0; i<nodeCount; i++)
		{				
			// One triangle per rim node, the last wrapping to vertex 1; with 3 nodes the indices
			// are 0,1,2, 0,2,3 and 0,3,1.
			Ucgenler_List.Add(  0);
			Ucgenler_List.Add(  i+1);
			if ( i+1 != nodeCount)Ucgenler_List.Add(  i+2);
			else Ucgenler_List.Add(  1);
		}
		foreach(GameObject p in points ){
			Vector3 cc = p.transform.localPosition - centerObj.transform.localPosition;
			// Each rim vertex is pushed 10% further from the centre: centre (0,0,0) and node
			// (2,0,0) give (2.2,0,0).
			noktalar_list.Add(  (cc*1.1f) + centerObj.transform.localPosition  );
		}
		Noktalar = noktalar_list.ToArray();
		
		ucgenler = Ucgenler_List.ToArray();
		
		m.Clear();
		m.vertices = Noktalar;
		m.triangles = ucgenler;
		m.RecalculateNormals();
		m.RecalculateBounds();
		m.Optimize();
		// The material is made once, on the first call; a new one each frame would never be freed.
		if (malzeme == null)
		{
			malzeme = new Material(Shader.Find("Unlit/Colored 2Sides"));
			transform.renderer.material = malzeme;
			transform.renderer.material.color = Color.green;
		}
		
		if (saveMesh) 
		{
			saveMesh= false;
		}
	}

	private void CreateAllJoints()
	{
		

		centerObj.name = "centerNode";		
		centerObj.rigidbody.mass = 0.01f;
		centerObj.layer = 25;
		
		// Here the centre is a separate object, so every entry of points is a rim node that gets
		// jointed and ringed.
		for( int i = 0; i < points.Count; i++)
		{
			currentAngle =Mathf.Atan2(points[i].transform.position.x - centerObj.transform.position.x, points[i].transform.position.y - centerObj.transform.position.y) * -180 / Mathf.PI;
			ConfigurableJoint tmpJoint = centerObj.AddComponent<ConfigurableJoint>();
			
			
			FormatPeripheralToCentreJoint(tmpJoint);
			tmpJoint.connectedBody = points[i].rigidbody;

			if (calculateDistance == true)
			{
				tmpJoint.targetPosition =  Quaternion.Euler(0,0,currentAngle)*(positioner);
			}
			else
			{
				tmpJoint.targetPosition =  Quaternion.Euler(0,0,currentAngle)*(positioner);
			}
			
			points[i].layer = 26;
			points[i].rigidbody.mass = 0.003f;
			
		}
		
		//now do between
		for (int i = 0; i < points.Count; i++)
		{		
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
		// Because the struct is copied on assignment, both limits here keep a limit of 2. The
		// angular z limit gets damper 2 and spring 40, where the other classes use 0, 1 and 10.
		softJointLimit.limit = 2f;
		
		softJointLimit.damper = 2f;
		
		softJointLimit.bounciness = 0f;
		softJointLimit.spring = 40f;
		
	    joint.angularZLimit = softJointLimit;		
		
	}
	

	
	void Update()
	{
		if (drawMesh)
		{
			DrawMesh();
		}
		if (printMesh)
		{
			PrintMesh();
		}
		if (cloneMesh)
		{
			CloneMesh();
		}
		if (umesh)
		{
			updateMesh();
		}
		
	}
	

}
