/*
 * Turns a mesh into a soft body: each vertex becomes an invisible sphere rigidbody, the last
 * vertex acts as the centre, and joints hold the spheres together. Start caches the mesh object's
 * rotation, mesh, triangles and uv before ProcessFromMesh builds the spheres under a new
 * "objectBody" child and calls joints(). Afterwards, Update can shake the spheres once when runit
 * is set. While umesh is true, it also rewrites the mesh vertices from the sphere positions each
 * frame.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class MeshToJelly : MonoBehaviour {
	public GameObject centerObj ;
	public EObjectType objectType;
	public List<GameObject> points = new  List<GameObject>();
    public bool drawMesh=true;
    public bool calculateDistance = false;
    public float collidersRadius = 2.0f;
    public float sphereColliderSize = 8.0f;
	public bool saveMesh=false;
	public bool printMesh=false;
	public GameObject meshObject;
	List<Vector3> noktalar_list= new List<Vector3>();
	public bool meshToJelly=false;
	Mesh m;
	public float p1 = 0.95f;
	public float p2 = 1.1f;
	public bool cloneMesh=false;
	public List<GameObject> ust;
	public List<GameObject> orta;
	public List<GameObject> alt= new List<GameObject>();
	public Vector3 positioner= new Vector3(0,1,0);
	public GameObject root;
	public GameObject yapiskan;
	public bool yapisti = false;
	Quaternion objectRotation ;
	/// <summary>
	/// Saved in Start because updateMesh clears the mesh and restores these, which stays valid only
	/// while the vertex count matches the point count.
	/// </summary>
	int[] backupucgenler;
	Vector2[] backupuv;
	public int yapiskanlar;
	GameObject collidersContainer;
	// Use this for initialization
	void Start () {
		objectRotation=meshObject.transform.localRotation;
		m = meshObject.transform.gameObject.GetComponent<MeshFilter>().mesh;
		backupucgenler=m.triangles;
		backupuv=m.uv;
		ProcessFromMesh();
	}
	public bool runit=false;
	public bool umesh = false;
	public float objectradius;
	public void breakBallon(){
		print("breakBallon");
		// collidersContainer is the objectBody created in ProcessFromMesh, so this reaches each
		// sphere's JellyColliders and needs Start to have run.
		collidersContainer.BroadcastMessage("breakBallon");
	}
	void typeSpeAnim(){
	}
	private void enableMeshUpdate(){
		this.umesh=true;
	}
	private void updateMesh(){
		int pointCount=points.Count;
		int faces=pointCount*3;
		Vector3[] meshVertices = new Vector3[pointCount+1];
		List<int> kaydedilecek = new List<int>();
		int[] triangles = new int[faces];
		noktalar_list.Clear();
		kaydedilecek.Clear();
		for(int i=0;i<pointCount-1;i++){
			kaydedilecek.Add(0);
			kaydedilecek.Add(i+1);
			if(i+1!=pointCount){
				kaydedilecek.Add(i+2);
			}else{
				kaydedilecek.Add(1);
			}
		}
		Vector3 nokta;
		nokta=new Vector3();
		foreach (GameObject point in this.points) {
			// Each vertex is pushed out from the centre by p2; since ProcessFromMesh pulled the
			// spheres in by p1, a resting vertex lands at 0.95 × 1.1 = 1.045 of its original
			// distance.
			Vector3 dongunun=point.transform.localPosition-this.centerObj.transform.localPosition;
			nokta=dongunun*p2+this.centerObj.transform.localPosition;
			if(body.transform.name.StartsWith("8")){
				noktalar_list.Add(new Vector3(nokta.x,nokta.y,-1));
			}
			else{ 
				noktalar_list.Add(dongunun*p2+this.centerObj.transform.localPosition);
			}
		}
		meshVertices=noktalar_list.ToArray();
		triangles = kaydedilecek.ToArray();
		debugd="ucgneler:";
		foreach (int item in kaydedilecek) {
			debugd+=item.ToString()+"#";
		}
		// Clearing first and setting vertices before triangles keeps Unity from checking old
		// triangle indices against a different vertex array; the counts agree because there is one
		// point per original vertex.
		m.Clear();
		m.vertices = meshVertices;
		m.triangles = backupucgenler;
		m.uv = backupuv;
		m.RecalculateNormals();
		m.RecalculateBounds();
		m.Optimize();
		
	}
	
	
	void ProcessFromMesh(){
		bool makekinematic=false;
		bool updateObjectMesh=true;
		points.Clear();
		body = new GameObject();
		body.transform.localPosition = new Vector3(0,0,0);
		body.transform.parent=transform;
		body.transform.name="objectBody";
		collidersContainer=body;
		foreach (int item in m.triangles) {
			debugd+=item.ToString()+"#";
		}
		int indexer = 0;
		points.Clear();
		foreach(Vector3 pointa in m.vertices)
		{
			// A sphere primitive comes with a SphereCollider, which the radius line below relies
			// on.
			GameObject objectCollider  = GameObject.CreatePrimitive(PrimitiveType.Sphere);
			objectCollider.transform.parent = body.transform;
			if( body.transform.name.StartsWith("8")){
			objectCollider.transform.localPosition=new Vector3(pointa.x,pointa.y,-1);
			}else{
			objectCollider.transform.localPosition=pointa;
			}
			objectCollider.transform.name=indexer.ToString()  ;
			objectCollider.transform.localScale = new Vector3(sphereColliderSize,sphereColliderSize,sphereColliderSize);
			objectCollider.transform.GetComponent<SphereCollider>().radius=collidersRadius;
			objectCollider.transform.gameObject.AddComponent(typeof(Rigidbody));
			objectCollider.transform.rigidbody.useGravity=false;
			objectCollider.transform.renderer.enabled = false;
			if(makekinematic){
				objectCollider.transform.rigidbody.isKinematic = true;
			}
			objectCollider.transform.rigidbody.constraints = RigidbodyConstraints.FreezeRotationZ;
			objectCollider.transform.rigidbody.mass = 0.07f;
			objectCollider.transform.rigidbody.drag = 1;
			objectCollider.transform.rigidbody.angularDrag = 1;
			objectCollider.transform.gameObject.AddComponent("JellyColliders");
			objectCollider.transform.gameObject.GetComponent<JellyColliders>().controller=this;
			objectCollider.transform.gameObject.GetComponent<JellyColliders>().index=indexer;
			
			points.Add(objectCollider);
			indexer++;
		}
		// Set after the spheres are parented, so they take on the mesh object's rotation and
		// scale.
		body.transform.localRotation=objectRotation;
		body.transform.localScale = new Vector3(meshObject.transform.localScale.x,meshObject.transform.localScale.y,meshObject.transform.localScale.z);
		body.transform.localPosition = new Vector3(0,0,0);
		// The mesh's last vertex must be its centre, since it becomes the heavier hub (mass 1
		// against 0.07) that every outer sphere is jointed to.
		centerObj = points[points.Count-1];
		centerObj.transform.name="centerNode";
		centerObj.transform.rigidbody.mass=1;
		centerObj.layer=25;
		print("joints count:"+points.Count.ToString());
		fark = new Vector3();
		fark2 = new Vector3();
		// simdi merkezi centerObj i ortalayarak noktalari merkeze getiriyoruz, ayni scale ta
		foreach (GameObject point in points) {
			if(point==centerObj){
			}else{
				// Pulls each outer sphere toward the centre by p1: one 2 units away ends 1.9 units
				// away.
				fark=point.transform.position-centerObj.transform.position;
				point.transform.position=centerObj.transform.position+fark*p1;
			}
		}
		// simdi raglarini bagliyoruz
		root.transform.GetComponent<FixedJoint>().connectedBody=centerObj.rigidbody;
      if(updateObjectMesh){
		joints();
	  }
	}
	
	void joints(){
	
		// Runs over the outer points only, adding one ConfigurableJoint to the centre per point
		// and chaining SpringJoints into a ring; with outer points 0 to 3, the links go 0→1, 1→2,
		// 2→3, 3→0.
		for (int i = 0; i < points.Count-1; i++) {
				// Angle of the point around the centre: a point straight right gives atan2(1,0) =
				// 90°, times -1 = -90°, and rotating positioner (0,1,0) by that yields (1,0,0), so
				// the target points from the centre toward the sphere.
				currentAngle= Mathf.Atan2(points[i].transform.position.x - centerObj.transform.position.x,
				                                           points[i].transform.position.y - centerObj.transform.position.y) * -180/Mathf.PI;
				//Create the CJs and hook them up
				ConfigurableJoint cjOut = centerObj.AddComponent<ConfigurableJoint>();
				FormatPeripheralToCentreJoint(cjOut);
				cjOut.connectedBody = points[i].rigidbody;
				if(calculateDistance){
				cjOut.targetPosition = Quaternion.Euler(0, 0,currentAngle) * positioner;

				}else{
				cjOut.targetPosition = Quaternion.Euler(0, 0,currentAngle) * positioner;
				}
				
				points[i].layer = 26;
				points [i].rigidbody.mass = 0.07f;
				SpringJoint front = points[i].AddComponent<SpringJoint>();
				
				FormatJointPeripheralNodes(front);
				if(i > 0)
				{
					SpringJoint prev ;
					// The previous point's spring, created unconnected in the previous pass, is
					// linked to this one here.
					prev = points[i-1].GetComponent<SpringJoint>();
					prev.connectedBody = points[i].rigidbody;
				}
				if (i == points.Count-2)
				{
					front.connectedBody = points[0].rigidbody;
				} 
			}
	}
	private void FormatJointPeripheralNodes(SpringJoint joint)
	{
		joint.anchor = Vector3.zero;
		joint.spring = 9;
		joint.damper = 0.5f;
		joint.minDistance = 0;
		joint.maxDistance = .01f;
	}
    public static void  FormatPeripheralToCentreJoint(ConfigurableJoint joint)
	{
	    // A weak position drive on x and y pulls the sphere toward targetPosition, capped at 1050
	    // force.
	    JointDrive drive = new JointDrive();
	    drive.mode = JointDriveMode.Position;
	    drive.positionSpring =0.1f;
	    drive.positionDamper = 0.1f;
	    drive.maximumForce = 1050.0f;
	    joint.xDrive = drive;
	    joint.yDrive = drive;
 
	    SoftJointLimit linearSoft = new SoftJointLimit();
	    linearSoft.limit = 0.1f;
	
	    joint.anchor = new Vector3(0,0,0);
	    joint.angularXMotion = ConfigurableJointMotion.Locked;
	    joint.angularYMotion = ConfigurableJointMotion.Locked;
	    joint.angularZMotion = ConfigurableJointMotion.Limited;
		joint.angularZMotion = ConfigurableJointMotion.Locked;
	    joint.xMotion = ConfigurableJointMotion.Limited;
	    joint.yMotion = ConfigurableJointMotion.Limited;
	    joint.zMotion = ConfigurableJointMotion.Locked;
	
	    // SoftJointLimit is a struct, so this assignment copies it; the values set afterwards
	    // reach only angularZLimit.
	    joint.linearLimit = linearSoft;
	
	    linearSoft.limit   = 5f;
	    linearSoft.damper  = 1f;
	    linearSoft.bounciness =0;
	    linearSoft.spring  = 1;
		
	    joint.angularZLimit =   linearSoft;
	}
	private float currentAngle;
	
    // Update is called once per frame
    private string debugd;
	void Update () {
		if(runit){
			runit=false;
			shake ();
		}
		if(umesh){
			updateMesh();
		}
	}
	void shake(){
		print ("shaked");
		foreach (GameObject point in points) {
			float power=.2f;
			// Range with int arguments excludes 4, so each point gets one of four velocity kicks
			// of 0.2 along its own right or up axis.
			int rastgele=UnityEngine.Random.Range(0,4);
			if(rastgele==0){
				point.rigidbody.AddForce(-point.transform.right*power,ForceMode.VelocityChange);
			}
			if(rastgele==1){
				point.rigidbody.AddForce(point.transform.right*power,ForceMode.VelocityChange);
			}
			if(rastgele==2){
				point.rigidbody.AddForce(point.transform.up*power,ForceMode.VelocityChange);
			}
			if(rastgele==3){
				point.rigidbody.AddForce(-point.transform.up*power,ForceMode.VelocityChange);
			}
		}
	}
	private GameObject body;
	private Vector3 fark;
	private Vector3 fark2;

}
