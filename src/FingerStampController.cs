/*
 * Aims a stamp at the object named __ballon_top and plays a repeating pulse on izMesh. Start sets
 * the rotation and stores the material's _TintColor, then enableGizmo turns the effect on. While
 * enabled, each Update grows the mesh toward scaleFactor, fades the tint toward alpha 0.1 and
 * re-aims. Scale and tint reset to startupScaleFactor and the stored color once the x scale is
 * within 0.1 of scaleFactor.
 */
using UnityEngine;

public class FingerStampController : MonoBehaviour {

	public bool izMeshactive=false;
	public MeshRenderer izMesh;
	private Color startupColor;
	public float scaleFactor=1.05f;
	public float startupScaleFactor=1.3f;
	
	public SoundManager soundManager;
	
	private bool effectEnable;
	private GameObject balonObject;
	
	// Use this for initialization
	void Start () {
		soundManager=GameObject.Find("SoundManager").GetComponent<SoundManager>();
		
		balonObject=GameObject.Find("__ballon_top").transform.gameObject;
		
		// Atan2(dx, dy) gives the angle from +y toward the target, and multiplying by -180/π turns
		// it into z degrees. E.g. a target straight to the right gives dx 1 and dy 0, an angle of
		// π/2, so a z rotation of -90.
		transform.eulerAngles=new Vector3(0,0,((Mathf.Atan2(balonObject.transform.position.x - transform.position.x, balonObject.transform.position.y - transform.position.y))*-180)/Mathf.PI);
		
	
		startupColor=izMesh.renderer.material.GetColor("_TintColor");
		enableGizmo();
	}
	
   /// <summary>
   /// Plays the deactivation sound only when izMeshactive is true, and leaves effectEnable
   /// unchanged.
   /// </summary>
   public void disableGizmo()
   {
       if(izMeshactive)
       {
           print("disableGizmo");
           soundManager.soundFingerEffectDeActive();
       }
   }
   public void enableGizmo()
   {
       if(!izMeshactive)
       {
           effectEnable=true;
       }
   }
	
	// Update is called once per frame
	void Update () {
		if(effectEnable)
		{
			izMesh.transform.localScale=Vector3.Lerp(izMesh.transform.localScale,new Vector3(scaleFactor,izMesh.transform.localScale.y,scaleFactor),3.1f*Time.deltaTime);
			izMesh.renderer.material.SetColor("_TintColor",Color.Lerp(izMesh.renderer.material.GetColor("_TintColor"),new Color(0,0,0,0.1f),Time.deltaTime*3.1f));
			
			// The reset fires whenever the x scale is at or above scaleFactor - 0.1, e.g. 0.95 for
			// the default 1.05.
			if(izMesh.transform.localScale.x >= scaleFactor-0.1)
			{
				izMesh.transform.localScale=new Vector3(startupScaleFactor,startupScaleFactor,startupScaleFactor);
				izMesh.renderer.material.SetColor("_TintColor",startupColor);
			}
			
			transform.eulerAngles=new Vector3(0,0,((Mathf.Atan2(balonObject.transform.position.x - transform.position.x, balonObject.transform.position.y - transform.position.y))*-180)/Mathf.PI);
			
		}
	}
}
