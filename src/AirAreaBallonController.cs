/*
 * Drives the balloon top's scale and constant force toward targets set by air-area trigger
 * messages. Entering an area picks the max or min size and gravity by area type. Leaving either
 * stops the change, or shows a seconds countdown and, after waitTime, lets Update ease back to
 * default size and force. Update moves both values with MoveTowards at speeds chosen so they
 * arrive in affectTime seconds, and clears airActive once the scale hits its target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AirAreaBallonController : MonoBehaviour
{

	private delegate void DelayedMethod();


	public BallonController ballonController;

	/// <summary>
	/// Constant force read when an area is entered; its x and z are kept in targetForce while y is
	/// replaced.
	/// </summary>
	private Vector3 ballonStartupCF;

	private Vector3 targetSize;
	
	private Vector3 targetForce;
	
	/// <summary>
	/// While true, Update steps scale and force toward their targets; toDefault sets it again to
	/// start the return to default.
	/// </summary>
	public bool airActive = false;
	private float _changeAmount;
	private float affectTime;

	private float changeSpeed;
	private float forceChangeSpeed;
	
	
	private float targetGravity;

	public GameObject countDownTimer;
	public UILabel countDownclock;
	private bool isCountDownActive = false;
	
	
	private GUIText debug;
	private GUIText debug2;

	public void AirAreaControllerDeactive()
	{
		airActive = false;
	}

	
	public void AirAreaControllerActive(Dictionary<string, object> mes)
	{
		// Re-entering during the countdown hides it and cancels the pending return to default, so
		// the new area takes over.
		if (isCountDownActive)
		{
			countDownTimer.transform.animation.Play("count_down_container_out");
			isCountDownActive = false;
		    CancelInvoke("toDefault");
		}
		// If a change is already under way, its targets and speeds are kept.
		if (!airActive)
		{
			ballonStartupCF = ballonController.BallonTop.transform.rigidbody.constantForce.force;
			
			targetSize = ((int)mes["type"] == (int)Constants.airAreaType.cold) ? Constants.ballonMaxSizeVector : Constants.ballonMinSizeVector;
			targetGravity = ((int)mes["type"] == (int)Constants.airAreaType.cold) ? Constants.ballonMaxGravity : Constants.ballonMinGravity;
			
			airActive = true;
			// Units per second, so the scale reaches its target in affectTime; e.g. distance 1.5
			// over 2 seconds gives 0.75, and Update moves 0.75 * deltaTime per frame.
			changeSpeed = Vector3.Distance(targetSize, ballonController.BallonTop.transform.localScale) / (float)mes["affectTime"];
		    targetForce = new Vector3(ballonStartupCF.x,targetGravity,ballonStartupCF.z);
            forceChangeSpeed = Vector3.Distance(ballonController.BallonTop.rigidbody.constantForce.force, targetForce) / (float)mes["affectTime"];
        }
	}

	public void AirAreaControllerWaitAndDeactive(Dictionary<string, object> mes)
	{
		// Motion pauses here; toDefault turns it back on after waitTime, so the speeds computed
		// below apply from then.
		airActive = false;
		
		Invoke("toDefault", (int)mes["waitTime"]);
		
		targetSize = Constants.ballonDefaultSize;
		targetForce = Constants.ballonDefaultCF;
		
		changeSpeed = Vector3.Distance(targetSize, ballonController.BallonTop.transform.localScale) / (float)mes["affectTime"];
		forceChangeSpeed = Vector3.Distance(ballonController.BallonTop.rigidbody.constantForce.force, targetForce) / (float)mes["affectTime"];
		
		CountDownActive((int)mes["waitTime"]);
	}

	public void CountDownActive(int _downTime)
	{
		downTime = _downTime;

		// Pads to two digits: 5 shows as 00:05, 12 as 00:12.
		if (downTime < 10)
		{
			secondText = "0" + downTime.ToString();
		}
		else
		{
			secondText = downTime.ToString();
		}

		countDownclock.text = "00:"+secondText;

		countDownTimer.transform.animation.Play("count_down_container_in");
		isCountDownActive = true;

		// Ends a tick chain still pending from an earlier countdown, then starts the one-second
		// tick chain that counts downTime down.
		StopAllCoroutines();
		StartCoroutine(WaitAndDo(1f, decrease));
	}

	private int second;
	private int minute;
	private int downTime;
	private string secondText;
	private string minuteText;




	private void toDefault()
	{
		isCountDownActive = false;
		airActive = true;
		countDownTimer.transform.animation.Play("count_down_container_out");
	}

	void Start ()
	{
		ballonController = transform.GetComponent<BallonController>();
		
		ballonStartupCF = ballonController.BallonTop.transform.rigidbody.constantForce.force;

		debug = GameObject.Find("debug").GetComponent<GUIText>();
		debug2 = GameObject.Find("debug2").GetComponent<GUIText>();

	}
	// Update is called once per frame

	void Update()
	{

		debug.text = ballonController.BallonTop.transform.localScale.x.ToString();
		debug2.text = ballonController.BallonTop.transform.rigidbody.constantForce.force.y.ToString();

		if (airActive)
		{
			ballonController.BallonTop.transform.localScale = Vector3.MoveTowards( ballonController.BallonTop.transform.localScale , targetSize, changeSpeed * Time.deltaTime);
			ballonController.BallonTop.transform.rigidbody.constantForce.force = Vector3.MoveTowards(ballonController.BallonTop.transform.rigidbody.constantForce.force,targetForce,forceChangeSpeed * Time.deltaTime);

			// MoveTowards returns the target exactly once it is within one step, so this equality
			// ends the change.
			if(ballonController.BallonTop.transform.localScale - targetSize == Vector3.zero)
			{
				airActive = false;
			}
		}

	}

	IEnumerator WaitAndDo(float time, DelayedMethod method)
	{
		yield return new WaitForSeconds(time);
		method();
	}

	void decrease()
	{
		if (isCountDownActive)
		{
			downTime--;

			if (downTime < 10)
			{
				secondText = "0" + downTime.ToString();
			}
			else
			{
				secondText = downTime.ToString();
			}
				
				
			
			minuteText = "00";
			
			countDownclock.text = minuteText + ":" + secondText;
			
			// Schedules the next tick; the chain ends once toDefault or a re-entry clears
			// isCountDownActive.
			StartCoroutine(WaitAndDo(1f, decrease));
		}
	}
	
}
