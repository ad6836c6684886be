using UnityEngine;

public class ObjectTipBallonController : MonoBehaviour {

	public ObjectTipController controller;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Collapses the bubble to zero scale so it can grow in when it is shown.
	/// </summary>
	public void setStartupScale()
	{
		transform.localScale = new Vector3(0f,0f,0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
