/*
 * Once SetAction activates it, moves this object toward a destination's local position, at once or
 * after a wait for WaitAndMove. If the first child is named "candy", Start makes it pulse between
 * scale 1 and 1.2 with HOTween, and each one-second tween starts the other when it completes.
 */
using UnityEngine;

public class ThornSlaveController : MonoBehaviour {
	Constants.thornActionType action;
	public bool isActive=false;
	GameObject destination;
	float waittime;
	bool scaleAnimation;
	GameObject candy;
	float speed=1;
	// Use this for initialization
	void Start () {
		if(transform.GetChildCount()>0 && transform.GetChild(0).transform.name=="candy"){
			candy=transform.GetChild(0).transform.gameObject;
			print("bu candy");
			scaleAnimation=true;
			Holoville.HOTween.HOTween.Init (true, true, true);
			buyul();
		}
	}
	public void kucul(){
		Holoville.HOTween.HOTween.To(candy.transform, 1, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1f,1f,1f)).OnComplete(buyul));
	}
	public void buyul(){
		Holoville.HOTween.HOTween.To(candy.transform, 1, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1.2f,1.2f,1.2f)).OnComplete(kucul));
	}
	public void SetAction(GameObject _dest, float _wait, Constants.thornActionType _act,float _speed){
		isActive=false;
		speed=_speed;
		action=_act;
		destination=_dest;
		waittime=_wait;
		
		if(action==Constants.thornActionType.WaitAndMove){
			// SetAction first clears isActive, so movement pauses until Invoke sets it after
			// waittime seconds.
			Invoke("_isActive",waittime);
		}
		else
		{
			isActive=true;
		}
	}
	void _isActive(){
		isActive=true;
	}
	void FixedUpdate(){
		if(isActive){
			// Each physics step moves at most speed times the fixed step, comparing local
			// positions.
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, destination.transform.localPosition, Time.deltaTime*speed);

		}

	}
}
