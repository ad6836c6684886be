/*
 * Lights a checkpoint and reports its number to the game controller when something enters its
 * trigger. Sprite changes stay locked for 1.5 seconds after start. Once the sprite is lit, later
 * spriteChange calls leave an "_on" sprite unchanged.
 */
using UnityEngine;

public class CheckPointController : MonoBehaviour {
    GameController gameController;
    bool ballonOnPad = true;
    bool ballonFlying = false;
    bool checkOnStatus = false;
    bool objectactivated = false;
    public float activationWaitTime = 0.01f;

    float keyTime = 0;
    bool triggerActivated = false;
    tk2dSprite objectSprite;
    bool spritePhase = false;
    string defSpriteName;
    bool spriteChangeLock = true;

	// Use this for initialization
    void Start()
    {
        gameController = GameObject.Find("GameController").transform.GetComponent<GameController>();
        objectSprite = transform.parent.GetComponent<tk2dSprite>();
        Invoke("SpriteChangerUnlock", 1.5f);
    }
    void SpriteChangerUnlock()
    {
        spriteChangeLock = false;
    }
    void OnTriggerExit(Collider c)
    {
        if (c.transform.name == "_ballon_bottom" && !objectactivated)
        {
            ballonOnPad = false;
            ballonFlying = true;
            keyTime = Time.time;
            checkOnStatus = true;
        }
    }
    void OnTriggerEnter(Collider c)
    {
        // Any collider triggers this. The object's name must be integer text: "3" reports
        // checkpoint 3, and anything else makes Convert.ToInt32 throw.
        gameController.checkPointActivated(System.Convert.ToInt32(transform.name));
        objectactivated = true;
        // During the first 1.5 seconds the report still happens, but spriteChange does nothing.
        spriteChange();
        checkOnStatus = false;
    }
    void activateSpriteChangerAgain()
    {
        spriteChangeLock = false;
        ballonOnPad = true;
        ballonFlying = false;
        checkOnStatus = false;
        objectactivated = false;
        activationWaitTime = 0.01f;
        keyTime = 0;
        triggerActivated = false;
    }
	// Update is called once per frame
    void Update()
    { 
    }
    void spriteChange()
    {
        if (!spriteChangeLock)
        {
            if (!spritePhase)
            {
                 defSpriteName = objectSprite.CurrentSprite.name;
                // A name already ending in "_on" isn't extended, so "flag_on" never becomes
                // "flag_on_on".
                if (!objectSprite.CurrentSprite.name.EndsWith("_on"))
                {
                    objectSprite.SetSprite(defSpriteName + "_on");
                }
                spritePhase = true;
            }
            else
            {
                // Reverts only a sprite not ending in "_on", so a lit checkpoint stays lit.
                if (!objectSprite.CurrentSprite.name.EndsWith("_on"))
                {
                    objectSprite.SetSprite(defSpriteName);
                }
            }
        }
    }
    public void ReactivateSpriteAnimation()
    {
        // The next unlocked spriteChange reads the current name as the default again.
        spritePhase = false;
        ballonOnPad = true;
        ballonFlying = false;
        checkOnStatus = false;
        objectactivated = false;
    }
}
