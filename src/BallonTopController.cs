/*
 * Runs the balloon top: its face animation and mimic state, an eye that eases away from a held
 * pointer, a ring of radar trigger spheres, timed changes to its constant force, and the death
 * sequence. Start wires it up by finding the game controller and scene objects, building the
 * radar, adding ropePointsDieFix to both ropes and hooking two handlers to one sprite's change
 * event. Force changes save the current force in forceBeforeChocolate and schedule a restore.
 * ballonDie stops the game before reporting failure to the controller.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class BallonTopController : MonoBehaviour {

    public  GameController gameController;
    public  tk2dSpriteAnimator faceAnimation;
    public  tk2dSprite BallonTopSprite;
    bool isActiveMimic = false;
    public  GameObject eye;
    public  GameObject eyeCenter;
    /// <summary>
    /// The eye offset radius is affect / 2, so pointer tracking moves the eye at most 0.15 units
    /// from the centre.
    /// </summary>
    float affect = 0.3f;
    float angleForEye = 0f;
    /// <summary>
    /// These lerp rates are multiplied by Time.deltaTime, so higher values ease the eye faster.
    /// </summary>
    float eyeGoingSpeed = 3f;
    float eyeComingSpeed = 5f;
    Vector3 eyeStartPos = new Vector3();
    public  bool radarsIsActive = false;
    bool eyeMovingPending = false;
    public  bool eyeMoving = false;
    Vector3 eyeEnemyPosition;
    public  GameObject radarContainer;
    public  Vector3 eyeCustomMoveVector = new Vector3();
    /// <summary>
    /// Shared by setStartupConstantForce and setChocolated, so each restore brings back whatever
    /// the most recent of the two saved.
    /// </summary>
    private Vector3 forceBeforeChocolate;
    private bool chocolated;
    Vector3 eyeStartupPos = new Vector3();
    private bool itsCollisioned = false;
    GameObject starsEndPoint;
    tk2dSprite sprite;
    GameObject gizmoo;
    bool testbo;
    public GameObject chick;
    public GameObject star;
    public void setStartupConstantForce()
    {
        forceBeforeChocolate = transform.rigidbody.constantForce.force;
        // Keeps x and z but sets y to -1, then restores the saved force after 4 seconds.
        transform.rigidbody.constantForce.force = new Vector3(forceBeforeChocolate.x, -1f, forceBeforeChocolate.z);
        Invoke("setDefaultConstantForce", 4f);
    }
    public void setDefaultConstantForce()
    {
        transform.rigidbody.constantForce.force = forceBeforeChocolate;
    }
    public void setChocolated()
    {
        print("setChocolated");
        // The guard keeps a repeat call within the 4 seconds from saving the already changed force
        // as the one to restore.
        if (!chocolated)
        {
            transform.GetComponent<tk2dSprite>().SetSprite("base_chocolatte");
            forceBeforeChocolate = transform.rigidbody.constantForce.force;
            // Y is doubled and its sign flipped, so a saved y of 0.5 becomes -1.
            transform.rigidbody.constantForce.force = new Vector3(forceBeforeChocolate.x, forceBeforeChocolate.y * 2f * -1, forceBeforeChocolate.z);
            Invoke("setUnChocolated", 4f);
            chocolated = true;
        }
    }
    public void setUnChocolated()
    {
        print("setUnChocolated");
        transform.rigidbody.constantForce.force = forceBeforeChocolate;
        transform.GetComponent<tk2dSprite>().SetSprite("base");
        chocolated = false;
    }
    public void createRad()
    {
        if (radarsIsActive)
        {
            // Steps of 20 degrees give 18 points, named point_0 to point_340.
            for (int i = 0; i < 360; i += 20)
            {
                RadarCreate(i, radarContainer.transform, 1.5f);
            }
            // The container is rotated after the points are parented to it, so they turn with it.
            radarContainer.transform.localEulerAngles = new Vector3(270, 0,0);
            
        }
        else
        {
            radarContainer.transform.gameObject.SetActiveRecursively(false);
        }
        radarContainer.transform.localScale = new Vector3(1, 1, 1);
        // Parenting comes last, so the radar is attached to the balloon top whether it was built
        // or deactivated.
        radarContainer.transform.parent = transform;
    }
    public void playFaceAnimation(string ani)
    {
        faceAnimation.Play(ani);
    }
    public void ortaBul()
    {
        GameObject point1 = GameObject.Find("point_0");
        GameObject point2 = GameObject.Find("point_40");

        List<Transform> points = new List<Transform>();

        points.Add(point1.transform);
        points.Add(point2.transform);

        int found = 0;
        Vector3 avg;

        avg = new Vector3();

        // After the loop found is 2, so avg is the mean of the two normalized local positions.
        for (found = 0; found < points.Count; found++)
        {
            avg += Vector3.Normalize(points[found].localPosition);
        }

        avg /= found;

        GameObject gizmoo = GameObject.Find("gizmo2");
        // The average's z goes into y. For example, normalized (1,0,0) and (0,0,1) give avg
        // (0.5,0,0.5) and put gizmo2 at (0.5,0.5,-2).
        gizmoo.transform.localPosition = new Vector3(avg.x, avg.z, -2);
        

    }
    void Start()
    {
        eyeStartPos = eye.transform.localPosition;
        chick = GameObject.Find("baloon_eye");
        gameController = GameObject.Find("GameController").GetComponent<GameController>();
        BallonTopSprite = transform.GetComponent<tk2dSprite>();
        // The sprite hooked further down is this same tk2dSprite, so both handlers run on every
        // sprite change.
        BallonTopSprite.SpriteChanged += BallonTopspriteChangeTrigger;

        HOTween.Init(false, false, true);
        // createRad needs radarsIsActive and radarContainer set beforehand, and setMimic("idle")
        // only plays while gameStatus is true.
        createRad();
        setMimic("idle");

        starsEndPoint = GameObject.Find("starsEndPoint");
        star = GameObject.Find("star_1");

        // Both ropes get ropePointsDieFix with references to this controller and to the game
        // controller.
        ropePointsDieFix r1 = (ropePointsDieFix) GameObject.Find("right_rope").transform.gameObject.AddComponent("ropePointsDieFix");
        ropePointsDieFix r2 = (ropePointsDieFix)GameObject.Find("left_rope").transform.gameObject.AddComponent("ropePointsDieFix");
        r2.ballonTopController = this;
        r2.gameController = gameController;
        r1.ballonTopController = this;
        r1.gameController = gameController;

        sprite = transform.GetComponent<tk2dSprite>();
        sprite.SpriteChanged += spriteChangeTrigger;
        
        
    }
    private void spriteChangeTrigger(tk2dBaseSprite spr)
    {
        // On this explosion frame the eye, the body renderer and the chick are hidden, and the eye
        // is recentred.
        if (sprite.CurrentSprite.name == "explosion_0000_balon_10")
        {
            eye.transform.gameObject.SetActiveRecursively(false);
            transform.renderer.enabled = false;
            chick.SetActiveRecursively(false);
            eye.transform.localPosition = new Vector3(0, 0, 0);
        }
    }
    public void test()
    {

    }
    void cleanStar(TweenEvent e)
    {
        // The tween's parms must be an object array whose first item is the GameObject to destroy.
        GameObject s = (GameObject)((object[])e.parms)[0];
        Destroy(s);
    }
    void createRadar(float angle, Transform par, float distance)
    {
        // Places a cube at distance along the top's forward, turned by angle about y, and
        // stretches it three times on y.
        Vector3 direction = transform.forward * distance;
        Quaternion q = Quaternion.Euler(0f, angle, 0f);
        direction = q * direction;
        direction = direction + transform.position;

        GameObject point = GameObject.CreatePrimitive(PrimitiveType.Cube);
        point.transform.position = direction;
        point.transform.name = "point";
        point.transform.gameObject.AddComponent("BallonRadarPointController");
        point.transform.renderer.material = Resources.Load("point_deactived", typeof (Material)) as Material;
        point.transform.GetComponent<BoxCollider>().isTrigger = true;
        point.transform.parent = par;
        point.transform.localScale = new Vector3(point.transform.localScale.x, point.transform.localScale.y*3 ,point.transform.localScale.z);
    }
    // Update is called once per frame
    void Update()
    {
        // specialEyeMove overrides pointer tracking and moves the eye in world space toward
        // eyeCustomMoveVector's x and y.
        if (!specialEyeMove)
        {
            if (Input.GetMouseButton(0) && gameController.gameStatus && !gameController.tutorialMode)
            {
                if (eyeMoving)
                {
                    // A press during an obstacle eye move is remembered, so the move is set again
                    // on release.
                    eyeMovingPending = true;
                }
                Vector3 worldPos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
                // Atan2 of balloon minus pointer makes the eye point away from the pointer. A
                // pointer straight above gives angle pi and the target (0,-0.15).
                angleForEye = Mathf.Atan2(transform.position.x - worldPos.x, transform.position.y - worldPos.y);

                eye.transform.localPosition = Vector3.Lerp(eye.transform.localPosition, new Vector3(Mathf.Sin(angleForEye) * affect / 2, Mathf.Cos(angleForEye) * affect / 2, eyeCenter.transform.localPosition.z), Time.deltaTime * eyeGoingSpeed);
            }
            else
            {
                if (eyeMovingPending)
                {
                    eyeMoving = true;
                    eyeMovingPending = false;
                }
                // While eyeMoving is set, the eye isn't pulled back to the centre.
                if (!eyeMoving)
                {
                    eye.transform.localPosition = Vector3.Lerp(eye.transform.localPosition, new Vector3(0, 0, 0), Time.deltaTime * eyeComingSpeed);
                }
            }
        }
        else
        {
            eye.transform.position = Vector3.Lerp(eye.transform.position, new Vector3(eyeCustomMoveVector.x, eyeCustomMoveVector.y, eye.transform.position.z), Time.deltaTime * eyeGoingSpeed);
        }

        if (isActiveMimic)
        {

        }
    }
    private void BallonTopspriteChangeTrigger(tk2dBaseSprite spr)
    {
        if (!dying)
        {
            // Outside a death, sprite id 14 marks the scare animation done; during a death, the
            // explosion frame resets the mimic.
            if (spr.spriteId == 14)
            {
                scareAnimationDone = true;
            }   
        }
        else
        {
            if (spr.CurrentSprite.name.Equals("explosion_0000_balon_10"))
            {
                mimicReset();
            }
        }
    }

    public void waitAndDie()
    {
        // Runs without any delay, reporting failure and then killing the balloon through its
        // controller. Clearing dying here ends the flag that setMimic set earlier in ballonDie.
        invokedFinish();
        gameController.ballonController.BallonDie();
        dying = false;
    }



    public void mimicDeactive()
    {
        // mimicReset runs after 0.5 seconds, clearing the scare state and asking for idle.
        Invoke("mimicReset", 0.5f);
    }
    void mimicReset()
    {
        isActiveMimic = false;
        scareAnimationDone = false;
        setMimic("idle");
    }
    public bool specialEyeMove = false;
    public bool scareAnimationDone = false;
    bool dying = false;
    public void setMimic(string ani)
    {
        if (ani == "die")
        {
            // The die request runs whatever the state: it turns off the theme2 lamp, plays the die
            // animation and its sound, and clears isActiveMimic.
            if (gameController.ballonController.theme2mode)
            {
                gameController.ballonController.ballonLamp.SetActiveRecursively(false);
            }
            dying = true;
            faceAnimation.Play("die");
            gameController.PlaySfx("die");
            isActiveMimic = false;
        }
        // While a scare is active, idle and scare requests are ignored until mimicReset clears
        // isActiveMimic.
        if (!isActiveMimic && (gameController != null) && gameController.gameStatus)
        {
            if (ani == "idle")
            {
                faceAnimation.Play("idle");
            }
            if (ani == "die")
            {
                faceAnimation.Play("die");
            }
            if (ani == "scare")
            {

                faceAnimation.Play("scare");
                isActiveMimic = true;

            }
        }

    }
    private void d_OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.layer != LayerMask.NameToLayer("killer"))
        {
            gameController.soundManager.ballonCollisionDeActive();
        }
    }
	void OnCollisionEnter(Collision collision){
		gameController.onCollision(collision);
	}
     private void q_OnCollisionEnter(Collision collision)
    {
        if (!itsCollisioned)
        {
         print("balon top die");
         // Only these layers kill, and only while the game is running; any other layer starts the
         // collision sound.
         if (collision.gameObject.layer == LayerMask.NameToLayer("picklayer") || collision.gameObject.layer == LayerMask.NameToLayer("Pick") || collision.gameObject.layer == LayerMask.NameToLayer("killer") || collision.gameObject.layer == LayerMask.NameToLayer("killer_bee"))
         {
             if (gameController.gameStatus)
             {
                 print(collision.gameObject.name);
                 ballonDie();
             }
         }
         else
         {
             gameController.soundManager.ballonCollisionActive();
         }
         // itsCollisioned is cleared 0.4 seconds later either way.
         Invoke("reset_itsCollisioned", 0.4f);
        }
    }
    private void reset_itsCollisioned() {
        itsCollisioned = false;
    }
    public void ballonDie() {
        // gameStatus goes false first, so setMimic plays die without its second branch, and
        // pointer eye tracking stops.
        gameController.gameStatus = false;
        gameController.ballonController.ropesDisable();
        setMimic("die");
        // Both balloon halves become kinematic so physics stops moving them, and the bottom's mesh
        // is hidden.
        gameController.ballonTop.transform.rigidbody.isKinematic = true;
        gameController.ballonBottom.transform.rigidbody.isKinematic = true;
        gameController.ballonBottom.transform.GetComponent<
        MeshRenderer>().enabled = false;

        waitAndDie();
        if (gameController.gameStatus) {
        }
        
    }
    void invokedFinish() {
        gameController.FinishFail();
    }
    
	public void CollectThisStar(GameObject star){
	}
    public void ObstacleMoveReset() {
        eyeMoving = false;
        eyeMovingPending = false;
        // Sends the eye target back to the eye centre's local position.
        eyeEnemyPosition = eyeCenter.transform.localPosition;
    }
    
    public void ObstacleMoveCalculate(Vector3 v1, Vector3 v2) {
        // Takes the midpoint of the two points, so (0,0,0) and (2,4,0) give (1,2,0).
        Vector3 pos = (v2 - v1) * 0.5f + v1;
        eyeEnemyPosition = pos;
        eyeMoving = true;
    }
    public void ObstacleMoveCalculate(Vector3 v1) {
        eyeEnemyPosition = v1;
        eyeMoving = true;
    }
    void RadarCreate(float angle, Transform par,float distance){
        Vector3 direction = transform.forward * distance;
        // The offset is the top's forward times distance, turned by this rotation and added to the
        // top's world position.
        Quaternion q = Quaternion.Euler(0f, angle, -90f);
        direction = q * direction;
        direction = direction + transform.position;

        GameObject point = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        point.transform.position = direction;
        // Whole-number angles format without decimals, giving names like point_40, which ortaBul
        // looks up.
        point.name = "point_" + angle;
        point.transform.localScale = new Vector3(1, 1, 1);
        point.gameObject.AddComponent("BallonRadarPointController");
        // The container passed as par must carry a BallonRadarPointMasterController.
        point.GetComponent<BallonRadarPointController>().master  = par.transform.GetComponent<BallonRadarPointMasterController>();
        point.renderer.material = Resources.Load("point_deactived", typeof(Material)) as Material;
        point.transform.GetComponent<SphereCollider>().isTrigger = true;
        // Setting the parent keeps the world position set above.
        point.transform.parent = par;
        
    }
    void levelFinished()
    {
        gameController.FinishSuccess();
    }
	public void ResetComponent ()
	{
		eye.transform.localPosition = new Vector3(0, 0, 0);
        // Only the eye position and the chick are restored; the body renderer and the eye object
        // stay as they are.
        chick.SetActive(true);
	}
}
