/*
 * Lights the launch pad and restores the balloon's normal lift a fixed time after the balloon's
 * bottom leaves the pad. Start and ReactivateSpriteAnimation both lock exit handling, then after a
 * delay run FixStartup, which puts the balloon top on its startup force and unlocks. Update
 * schedules spriteChange once for each arming through checkStatus.
 */
using UnityEngine;

public class BallonStartPointController : MonoBehaviour {
    GameController gameController;
    bool ballonOnPad = true;
    bool ballonFlying = false;
    bool checkOnStatus = false;
    bool checkStatus = true;
    public float activationWaitTime = 0.7f;

    float keyTime = 0;
    bool objectactivated = false;
    tk2dSprite objectSprite;
    bool ballonOnAir = false;
    bool spritePhase = false;
    string defSpriteName;
    bool spriteChangeStartFixed;
    bool startuplock = true;

	// Use this for initialization
    void Start()
    {
        gameController = GameObject.Find("GameController").transform.GetComponent<GameController>();
        objectSprite = transform.parent.GetComponent<tk2dSprite>();
        Invoke("FixStartup", 0.6f);
    }
    void FixStartup()
    {
        // Starts the top's 4 second startup force and only then lets exits count.
        gameController.ballonTop.GetComponent<BallonTopController>().setStartupConstantForce();
        startuplock = false;
    }
    void OnTriggerExit(Collider c)
    {
        if (c.transform.name == "_ballon_bottom" && !startuplock){
            keyTime = Time.time;
            ballonOnAir = true;
            gameController.playSound("up"); 
        }
    }
	// Update is called once per frame
    void Update()
    {
        // With the default 0.7 second wait plus the 0.7 second Invoke, the pad lights about 1.4
        // seconds after the exit.
        if (checkStatus && ballonOnAir && ((Time.time) > (keyTime + activationWaitTime)))
        {
            Invoke("spriteChange", 0.7f);
            checkStatus = false;
            
        }
    }
    void spriteChange()
    {

        // The check keeps a second call from making a "_on_on" name or taking the lit name as
        // the default.
        if (!objectSprite.CurrentSprite.name.EndsWith("_on"))
        {
            defSpriteName = objectSprite.CurrentSprite.name;
            objectSprite.SetSprite(defSpriteName + "_on");
        }
        
        spritePhase = true;
        // Restores the force saved by setStartupConstantForce before its own 4 second timer does.
        gameController.ballonTop.GetComponent<BallonTopController>().setDefaultConstantForce();
    }
    public void ReactivateSpriteAnimation()
    {
        if (defSpriteName != null)
        {
            objectSprite.SetSprite(defSpriteName);
        }
        // Cancelling a pending spriteChange keeps an earlier launch from lighting the pad or
        // resetting the force after this reset.
        CancelInvoke("spriteChange");
        checkStatus = true;
        ballonOnAir = false;
        startuplock = true;
        Invoke("FixStartup", 0.9f);
    }
}
