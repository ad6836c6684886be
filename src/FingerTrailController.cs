/*
 * Hides izMesh at start and records its starting x scale and tint; scaleFactor becomes a multiple
 * of that scale, e.g. the default 3 with a scale of 0.5 gives 1.5.
 */
using UnityEngine;

public class FingerTrailController : MonoBehaviour {

	public bool izMeshactive=false;
	public MeshRenderer izMesh;
	private Color startupColor;
	
	public float scaleFactor=3;
	public float startupScaleFactor=3;
	
	public SoundManager soundManager;
	// Use this for initialization
	void Start () {
		soundManager=GameObject.Find("SoundManager").GetComponent<SoundManager>();
		izMeshactive=false;
		
		izMesh.enabled=false;
		
		scaleFactor*=izMesh.transform.localScale.x;
		startupScaleFactor=izMesh.transform.localScale.x;
		
		startupColor=izMesh.renderer.material.GetColor("_TintColor");
	}
	
	// Update is called once per frame
	void Update () {
	}
}
