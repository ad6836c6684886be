using UnityEngine;

public class jellyMeshNode : MonoBehaviour {

	bool isSticking;
	Rigidbody stickedObjectRB;
	public GameObject centralNode;
	float force;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


		// While stuck and the button is held, force grows by 0.09 each frame and is clamped at 2.
		if (isSticking) {
				if (Input.GetMouseButton(0)) {
										Vector3 direction = centralNode.transform.position - (this.transform.position);
					force+= 0.09f;
					if(force > 2)
						force = 2;
										this.transform.rigidbody.AddForce (-direction * force); 
					print("fdfd "+ force.ToString());
					// force only equals 2 through the clamp above, after about 23 held frames (23
					// × 0.09 = 2.07, clamped to 2); then the joint is destroyed (one left with no
					// connected body would pin the node to the world) and the node may stick again.
					if(force == 2)
					{
						this.transform.gameObject.GetComponent<FixedJoint>().connectedBody = null;
						Destroy(this.transform.gameObject.GetComponent<FixedJoint>());
						isSticking = false;
						force = 0;
						stickedObjectRB.AddForce(Vector3.up*0.1f);
					}


				}
			// Letting go resets the build-up, so the next hold starts from zero.
			if(Input.GetMouseButtonUp(0))
				force = 0;
						
		}
	}

	void OnCollisionEnter (Collision collision)
	{
		//yapıştı
		if (LayerMask.NameToLayer ("ballon") == collision.collider.transform.gameObject.layer && !isSticking)
		{


			// The !isSticking check keeps each node to one FixedJoint; a held pull that removes the
			// joint clears the flag.
			isSticking = true;
			this.transform.gameObject.AddComponent("FixedJoint");
			this.transform.GetComponent<FixedJoint>().connectedBody = collision.rigidbody;	
			stickedObjectRB = collision.rigidbody;
		}
	}

}
