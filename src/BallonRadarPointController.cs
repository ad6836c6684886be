/*
 * Radar point that switches to the point_actived material and reports itself to its master while a
 * collider on the killer layer is inside it, then switches back to point_deactived and reports
 * again on exit; setNum only stores num.
 */
using UnityEngine;

public class BallonRadarPointController : MonoBehaviour {

    public BallonRadarPointMasterController master;
    public int num;

	void OnTriggerEnter(Collider other)
	{
        if (other.transform.gameObject.layer == LayerMask.NameToLayer("killer"))
        {
            Material mat = Resources.Load("point_actived", typeof(Material)) as Material;
            transform.renderer.material = mat;
            master.ImActivated(transform);
        }
	}
	
	void OnTriggerExit(Collider other)
	{
	    if (other.transform.gameObject.layer == LayerMask.NameToLayer("killer"))
	    {
            Material mat = Resources.Load("point_deactived", typeof(Material)) as Material;
            transform.renderer.material = mat;
            master.ImDeActivated(transform);
	    }
	}

    public void setNum(int _n)
    {
        num = _n;
    }
}
