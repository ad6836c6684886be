/*
 * Shows a tip balloon once: Start shrinks the balloon to zero scale, hides the label and
 * deactivates the object if PlayerPrefs already marks this label's localization key as shown.
 * startAttraction, called by ObjectTipTrigger or TutorialController, tweens the balloon open over
 * 0.5 s, reveals the label when the tween completes and stores the shown flag. It can also start a
 * flash on every object in layer 8, which Update steps on a timer, and Update shrinks the balloon
 * once the balloon-top object is more than 17 units away.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectTipController : MonoBehaviour {
	
    /// <summary>
    /// When set, startAttraction collects the layer 8 objects and turns on obstacleAlertActive,
    /// which lets Update run the flash sequence.
    /// </summary>
    public bool obstacleAlert = false;
    private bool obstacleAlertActive = false;

    public ObjectTipTrigger Ttrigger;
    public string text;

	/// <summary>
	/// Each member's declared position is its index into scales, so reordering the members changes
	/// which scale a tutorial tip opens to.
	/// </summary>
	public enum EType{
		sol_ust,
		sol_alt,
		sag_alt,
		sag_ust
	}
	
	public ObjectTipBallonController tipBallon;
	public	Transform ballonGO;
	public UILabel label;
	private bool showing;
	public Transform ballonObject;
	public ObjectTipController.EType ObjectType;
	private bool obstacleAttentionAnim = false;
    public bool tutorialTip = false;

	/// <summary>
	/// Target scales for tutorial tips, indexed by ObjectType: sol_ust opens to (-x,-y), sol_alt to
	/// (-x,+y), sag_alt to (+x,+y) and sag_ust to (+x,-y). A negative component mirrors the balloon
	/// on that axis.
	/// </summary>
	private List<Vector3> scales = new List<Vector3>(){new Vector3(-9.738544f,-7.082577f,24.32275f),
														new Vector3(-9.738544f,7.082577f,24.32275f),
														new Vector3(9.738544f,7.082577f,24.32275f),
														new Vector3(9.738544f,-7.082577f,24.32275f)};
    
    private List<GameObject> alertableSprites = new List<GameObject>();
    /// <summary>
    /// colorChangeVal counts flash steps from 0 to colorChangeCount, one step per
    /// colorChangeDuration seconds, so these values give six steps over about 2.5 s.
    /// </summary>
    float colorChangeDuration = 0.5f;
    float colorChangeLastTime = 0f;
    int colorChangeCount = 5;
    int colorChangeVal = 0;
    
	// Use this for initialization
	void Start () {

        Holoville.HOTween.HOTween.Init(true,true,true);

		// The balloon and label start hidden and appear only through a tween started by
		// startAttraction or startSpecialAttraction.
		tipBallon.setStartupScale();
		label.enabled = false;
        // The key matches the one startAttraction writes, so a tip shown in an earlier session is
        // deactivated at once.
        if (PlayerPrefs.GetInt("showed_" + label.GetComponent<UILocalize>().key,0) == 1)
            transform.gameObject.SetActiveRecursively(false);

        

        ballonObject = GameObject.Find("__ballon_top").transform;
    }

    /// <summary>
    /// Returns an empty list when nothing is on the layer, so callers can loop over the result.
    /// </summary>
    private List<GameObject> FindGameObjectsWithLayer(int layer)
    {
        GameObject[] goArray = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        var goList = new List<GameObject>();
        for (int i = 0; i < goArray.Length; i++)
        {
            if (goArray[i].layer == layer)
            {
                goList.Add(goArray[i]);
            }
        }
        return goList;
    }

	void enableLabel()
	{
		label.enabled = true;
		// Reparenting makes the label follow the balloon's later position and scale tweens.
		label.transform.parent = ballonGO.transform;
	}
	
	public void startSpecialAttraction(Vector3 targetScale)
	{
		// Unlike startAttraction, this writes no shown flag to PlayerPrefs and starts no obstacle
		// flash.
		Holoville.HOTween.HOTween.To (ballonGO.transform, .5f, 
		                              new Holoville.HOTween.TweenParms ().Prop ("localScale", 
		                                                                        targetScale).
		                              Ease (Holoville.HOTween.EaseType.EaseOutSine).
		                              OnComplete(enableLabel));
		
		showing = true;
	}
	
	public void startAttraction()
	{
        if (obstacleAlert)
        {
            alertableSprites = FindGameObjectsWithLayer(8);
        }

        if (obstacleAlert)
        {
            obstacleAlertActive = true;
        }

        // Non-tutorial tips open to the same scale as the sag_alt entry of scales; tutorial tips
        // take their entry by ObjectType.
        if (!tutorialTip)
        {
            print("################## Object startAttraction ##################");
            Holoville.HOTween.HOTween.To(ballonGO.transform, .5f,
                                          new Holoville.HOTween.TweenParms().Prop("localScale",
                                                                                    new Vector3(9.738544f,7.082577f,24.32275f)).
                                          Ease(Holoville.HOTween.EaseType.EaseOutSine).
                                          OnComplete(enableLabel));

            showing = true;

            PlayerPrefs.SetInt("showed_" + label.GetComponent<UILocalize>().key, 1);
        }
        else
        {
            print("################## Object startAttraction ##################");
            Debug.Log(scales[(int)ObjectType]);
            Holoville.HOTween.HOTween.To(ballonGO.transform, .5f,
                                          new Holoville.HOTween.TweenParms().Prop("localScale",
                                                                                    scales[(int)ObjectType]).
                                          Ease(Holoville.HOTween.EaseType.EaseOutSine).
                                          OnComplete(enableLabel));
            showing = true;
            PlayerPrefs.SetInt("showed_" + label.GetComponent<UILocalize>().key, 1);
        }
	}
	
	public void stopAttraction()
	{
		Holoville.HOTween.HOTween.To (ballonGO.transform, .5f, 
		                              new Holoville.HOTween.TweenParms ().Prop ("localScale", 
		                                                                        new Vector3 (0f,0f,0f)).
		                              Ease (Holoville.HOTween.EaseType.EaseOutSine).OnComplete(enableLabel));
		showing = true;
		                              
	}
	
	void  OnBecameInvisible () {
		Destroy(transform);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(showing)
		{
			// showing is not cleared here, so after the first show this shrink tween starts again
			// on each frame the balloon top is more than 17 units away.
			if(Vector3.Distance(ballonObject.transform.position,transform.position) > 17f)
			{
				Holoville.HOTween.HOTween.To (ballonGO.transform, .5f, 
			                              new Holoville.HOTween.TweenParms ().Prop ("localScale", 
			                                                                        new Vector3 (0f,0f,0f)).
			                              Ease (Holoville.HOTween.EaseType.EaseOutSine));
			}
		}
        
        
        if (obstacleAlertActive)
		{
			if(colorChangeLastTime < Time.time && colorChangeVal <= colorChangeCount) 
			{
                foreach (GameObject mObject in alertableSprites)
                {
                    // Even steps tint red and odd steps restore white, so the steps 0 to 5 end on
                    // white.
                    if (colorChangeVal % 2 == 0)
                    {
                        mObject.GetComponent<tk2dSprite>().color = new Color(1f, 109f / 255f, 109f / 255f, 1f);
                    }
                    else
                    {
                        mObject.GetComponent<tk2dSprite>().color = Color.white;

                    }
                }

				colorChangeVal ++;
				colorChangeLastTime = Time.time + colorChangeDuration;
			}

			if(colorChangeVal > colorChangeCount)
			{
				obstacleAlertActive = false;	
			}
		}



	}
    void ResetComponent()
    {
        print("ResetComponent Tip");
        // Clearing the flag lets ObjectTipTrigger.OnTriggerEnter call startAttraction again on the
        // next contact with the balloon layer.
        Ttrigger.isTrigged = false;
    }
}
