using UnityEngine;


public class EndPointController : MonoBehaviour {

	/// <summary>
	/// Public, so Unity serializes it for the Inspector; this class never assigns it.
	/// </summary>
	public GameController gameController;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
