using UnityEngine;

public class ObjectTipTrigger : MonoBehaviour {
	
	public ObjectTipController controller;
	public bool isTrigged = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Fires only once per trigger. ResetComponent in the controller clears isTrigged so it can
	/// fire again.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if (col.transform.gameObject.layer == LayerMask.NameToLayer("ballon") && !isTrigged) {
			controller.startAttraction();
			isTrigged = true;
		}		
	}
}
