using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Slides the body sprite to stopPoint when woken and puts it back on reset.
/// </summary>
public class ChocolateRodsController : MonoBehaviour
{
	public Transform stopPoint;
	public tk2dSprite body;

    private Vector3 bodyStartPoint;
	    // Use this for initialization
	void Start ()
	{
	    // Saved world position that ResetComponent restores.
	    bodyStartPoint = body.transform.position;


	    HOTween.Init(true,true,true);
	}

    public void WakeUp()
    {
        // Duration 1 with TimeScale 4, so the slide should take about a quarter second.
        HOTween.To(body.transform, 1, new TweenParms().Prop("position",stopPoint.position).TimeScale(   4   ) );
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(body.transform.position,stopPoint.position);
        Gizmos.DrawSphere(stopPoint.position, 0.6f);
    }

    public void ResetComponent()
    {
        print("ResetComponent chocolate rods controller");
        // A slide still running is stopped first, so it cannot carry the body on to the stop point.
        HOTween.Kill(body.transform);
        body.transform.position = bodyStartPoint;
    }
}
