using UnityEngine;

/// <summary>
/// Added at run time to each rock; once a rock moves more than 1.5 from its start it is moved to z
/// -2, once.
/// </summary>
public class DynamiteRock : MonoBehaviour {
	Vector3 StartPos;
	public bool leaved=false;
	// Use this for initialization
	void Start () {
		StartPos=transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(!leaved){
			if(Vector3.Distance(transform.localPosition,StartPos)>1.5){
				leaved=true;
				transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y,-2);
			}
		}
	}
	public void ResetComponent(){
		leaved=false;
		// This resets the flag and physics but not the position, which DynamiteController
		// restores.
		transform.rigidbody.isKinematic=true;

	}
}
