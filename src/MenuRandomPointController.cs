using UnityEngine;

public class MenuRandomPointController : MonoBehaviour {
	public bool actived;
	public MenuRandomPointsController controller;
	// Use this for initialization
	void Start () {
		// The controller must exist and be assigned before Start runs, or registering this point
		// fails.
		controller.addClient(this.transform.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider c){
		// Only the balloon top ends a move; it then stops lerping and picks a new target.
		if(c.collider.transform.name == "__ballon_top"){
			// balon vardı
			controller.isGoing = false;
			controller.getNewMision(this.transform.gameObject);
		}
	}
}
