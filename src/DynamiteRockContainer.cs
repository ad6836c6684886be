using UnityEngine;

/// <summary>
/// Placeholder with empty callbacks.
/// </summary>
public class DynamiteRockContainer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
