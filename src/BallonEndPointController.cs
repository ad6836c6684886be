/*
 * Lights an end pad and reports level success to the game controller the first time the balloon's
 * bottom collides with it. objectactivated blocks repeat reports. spriteChange toggles between the
 * stored default sprite and its "_on" form, and the reset methods decide which of the two the next
 * report shows.
 */
using UnityEngine;

public class BallonEndPointController : MonoBehaviour {
    GameController gameController;
    bool ballonOnPad = true;
    bool ballonFlying = false;
    bool checkOnStatus = false;
    public float activationWaitTime = 0.3f;
    
    float keyTime =0;
    bool objectactivated = false;
    tk2dSprite objectSprite;
    bool spritePhase = false;
    string defSpriteName;
	// Use this for initialization
    void Start()
    {
        gameController = GameObject.Find("GameController").transform.GetComponent<GameController>();
        objectSprite = transform.GetComponent<tk2dSprite>();
        // Overrides any Inspector value, so the wait is 0.3 seconds.
        activationWaitTime = 0.3f;
    }
    void OnTriggerStay(Collider c){
    }
    void activateSpriteChangerAgain()
    {
        ballonOnPad = true;
        ballonFlying = false;
        checkOnStatus = false;
        objectactivated = false;
        keyTime = 0;
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.transform.name == "_ballon_bottom" && !objectactivated)
        {
            objectactivated = true;
            spriteChange();
            gameController.FinishSuccess();
        }
    }
        
	// Update is called once per frame
    void Update()
    { 
        // When checkOnStatus is set, the check waits until activationWaitTime has passed since
        // keyTime, runs once, then clears the flag.
        if (checkOnStatus && ((Time.time) > (keyTime + activationWaitTime)))
        {
            if (ballonOnPad && !objectactivated)
            {
                objectactivated = true;
                spriteChange();
                gameController.FinishSuccess();
            }
            if (ballonFlying && !objectactivated)
            {
                print("Ballon uctu gitti");
            }
            checkOnStatus = false;
        }
    }
    void spriteChange()
    {
        // The first call saves the current name, so "pad" becomes "pad_on". Later calls set "pad"
        // back until ReactivateSpriteAnimation clears spritePhase.
        if (!spritePhase)
        {
            defSpriteName = objectSprite.CurrentSprite.name;
            objectSprite.SetSprite(defSpriteName + "_on");
            spritePhase = true;
        }
        else
        {
            objectSprite.SetSprite(defSpriteName);
        }
    }
    public void ReactivateSpriteAnimation()
    {
        spritePhase = false;
        ballonOnPad = true;
        ballonFlying = false;
        checkOnStatus = false;
        objectactivated = false;
    }
	public void ResetComponent ()
	{
		// spritePhase stays set, so the next collision reverts the pad to its default sprite
		// instead of lighting it.
		objectactivated=false;
	}
}
