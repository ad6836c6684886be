/*
 * Puts the body at startPoint, then after startWait moves it back and forth between endPoint and
 * startPoint forever, each leg taking speed seconds. yukari and asagi start each other from
 * OnComplete. Targets are read when each leg starts, so moving a point affects the next leg.
 */
using UnityEngine;
using Holoville.HOTween;

public class liveSugarRodControllerB : MonoBehaviour
{
    public float startWait = 0.0f;
    public GameObject startPoint;
    public GameObject endPoint;
    public GameObject body;
    public float speed = 12.0f;

    void Start()
    {
        HOTween.Init(true, true, true);
        body.transform.position = startPoint.transform.position;
        Invoke("WakeUp", startWait);
    }

    public void yukari()
    {
        HOTween.To(body.transform, speed, new TweenParms().Prop("position", endPoint.transform.position).OnComplete(asagi));
    }


    public void asagi()
    {
        HOTween.To(body.transform, speed, new TweenParms().Prop("position", startPoint.transform.position).OnComplete(yukari));
    }

    public void WakeUp()
    {
        // The first leg completes into asagi, which brings the body back to startPoint.
        HOTween.To(body.transform, speed, new TweenParms().Prop("position", endPoint.transform.position ).OnComplete(asagi));
    }

}
