using Holoville.HOTween;
using UnityEngine;

public class SpiderController : MonoBehaviour
{
    public Transform spiderStartPoint;
    public Transform spiderEndPoint;
    public tk2dSprite spiderBodySprite;
    public tk2dSpriteAnimator spiderBodyAnimation;
    public LineRenderer lineRenderer;
    public GameObject spiderBody;
	private Vector3 spiderBodyStartupPos;
    public float UpDelay = 2f;
    private bool toDown = true;
    public bool SpideWithTrigger;
    private bool lineRendererStatus;

    // Use this for initialization
    private void Start()
    {
        // Initialises HOTween before any tween is created in WakeUp.
        HOTween.Init(true, true, true);
		spiderBodyStartupPos = spiderBody.transform.position;
    }
    public void WakeUp()
    {
        spiderBodyAnimation.Play("spider_go");
        lineRendererStatus = true;
        toDown = true;
        // Tweens from wherever the body is now to the end point.
        HOTween.To(spiderBody.transform, 1f, new TweenParms()
        .Prop("position", spiderEndPoint.position)
        .Ease(EaseType.EaseOutSine)
        .Delay(2f)

        .OnComplete(afterAnimation));
    }
    void afterAnimation()
    {
        Invoke("StopAnimation", 2f);
    }
    void StopAnimation()
    {
        spiderBodyAnimation.Stop();
        if (toDown)
        {
            toDown = false;
            Invoke("goUp", UpDelay);
        }
        else
        {
            toDown = true;
            Invoke("WakeUp", UpDelay);
        }
    }
    void goUp()
    {
        spiderBodyAnimation.Play("spider_go");
        HOTween.To(spiderBody.transform, 1f, new TweenParms()
        .Prop("position", spiderStartPoint.position)
        .Ease(EaseType.EaseInCubic)
        .Delay(2f)
        .OnComplete(afterAnimation));

    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(spiderStartPoint.position, 0.3f);
        Gizmos.DrawSphere(spiderEndPoint.position, 0.3f);
        Gizmos.DrawLine(spiderStartPoint.position, spiderEndPoint.position);
    }
    void Update()
    {
        // Set by WakeUp, so the thread appears only after the first wake-up.
        if (lineRendererStatus)
        {
            lineRenderer.SetPosition(0, spiderStartPoint.transform.position);
            lineRenderer.SetPosition(1, spiderBody.transform.position);
        }
    }
	
	public void ResetComponent()
	{
		// Moves the body back to the position recorded at Start and stops the animation.
		spiderBody.transform.position = spiderBodyStartupPos;
		spiderBodyAnimation.Stop();
	}
}
