/*
 * Once woken, moves and turns the body to endPoint, either at once or after wait seconds;
 * ResetComponent puts it back. Start records the body's local Euler angles and world position for
 * that reset.
 */
using UnityEngine;
using Holoville.HOTween;

public class liveSugarRodController : MonoBehaviour
{
	public GameObject body;
	public float speed = 1.0f;
	public Transform endPoint;
	public Etype objectType;
	public float wait = 2.0f;
	public EStarttype startType;
	private Vector3 bodyStartupRotation;
	private Vector3 bodyStartupPosition;

	public enum Etype
	{
		left,
		right
	}
	
	public enum EStarttype
	{
		immediate,
		waintandrun
	}
	// Use this for initialization

	void Start ()
	{
		bodyStartupRotation = body.transform.localEulerAngles;
		bodyStartupPosition = body.transform.position;

	}

    
	
	void Update ()
	{

	}
	
	public void WakeUp(){
	    if (startType == EStarttype.immediate)
	    {
	        run();
	    }else
	    {
	        Invoke("run", wait);
	    }
    }

	private void run()
	{
		print("Run");
		// Left bodies turn to z 180 and right ones to -180.
		float rot = 0;
	    if (objectType == Etype.left)
	    {
	        rot = 180;
	    }else
	    {
	        rot = - 180;
	    }
	    print("WakeUp");
	    TweenParms parms = new TweenParms();
	    // Both properties go into one tween lasting one second divided by speed; e.g. speed 2
	    // finishes in half a second, with a bouncing ease.
	    parms.Prop("position", endPoint.position).TimeScale(speed);
	    parms.Prop("rotation", new Vector3(0, 0, rot)).TimeScale(speed);
        parms.Ease(EaseType.EaseInOutBounce);
	    
	    HOTween.To(body.transform, 1, parms);
	}

    void OnDrawGizmos()
    {
        Gizmos.DrawSphere(endPoint.position, 0.5f);
    }

    public void ResetComponent()
    {
        print("ResetComponent liveSugarRodController");
        // A swing still running is stopped first, so it cannot carry the body on to the end point.
        HOTween.Kill(body.transform);
        body.transform.localRotation = Quaternion.Euler(bodyStartupRotation);
        body.transform.position = bodyStartupPosition;
    }
}
