using UnityEngine;

/// <summary>
/// Holds no logic; adding it to an object has no effect.
/// </summary>
public class CheckPointFix : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
