/*
 * After startWait, rotates the body to z -135 and then swings it between -45 and -135 forever,
 * each tween's OnComplete starting the next leg. speed is the duration of each leg in seconds, so
 * a larger value swings more slowly.
 */
using UnityEngine;
using Holoville.HOTween;

public class LiveChocolateRodController : MonoBehaviour
{
    public float startWait;
    public GameObject startPoint;
    public GameObject endPoint;
    public GameObject body;
    public float speed = 12.0f;

    void Start()
    {
        HOTween.Init(true, true, true);

        Invoke("WakeUp", startWait);
    }

    public void startRotation()
    {
        HOTween.To(body.transform, speed, new TweenParms().Prop("rotation", new Vector3(0, 0, -135)).OnComplete(soladon));
    }


    public void soladon()
    {
        HOTween.To(body.transform, speed, new TweenParms().Prop("rotation", new Vector3(0, 0, -45)).OnComplete(sagadon)  );
    }

    public void sagadon()
    {
        HOTween.To(body.transform, speed, new TweenParms().Prop("rotation", new Vector3(0, 0, -135)).OnComplete(soladon));
    }

    public void WakeUp()
    {
        HOTween.To(body.transform, speed, new TweenParms().Prop("rotation", new Vector3(0, 0, -135)).OnComplete(soladon));
    }

}
