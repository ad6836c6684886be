using UnityEngine;

/// <summary>
/// Empty component; Start and Update do nothing, so it carries no behaviour yet.
/// </summary>
public class ThemeButtonController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
