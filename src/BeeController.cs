/*
 * Drives a bee sprite that stays hidden until woken, then flies through the points list in order
 * and vanishes after the last one. WakeUp shows the bee and plays the fly clip. When the sprite
 * reaches id 16, spriteChanged sets the bee flying toward point 0. Update moves it toward
 * points[pindex] and turns it to face the target. BeeWayPointController triggers report each point
 * reached through updatePIndex, which advances pindex or ends the flight. While enableDistanceCalc
 * is set, each frame passes the balloon-top distance to SoundManager. ResetComponent restores the
 * starting position and rotation, hides the bee and clears the activator's latch.
 */
using System.Collections.Generic;
using UnityEngine;

public class BeeController : MonoBehaviour
{
    public tk2dSpriteAnimator beeBodyAnimation;
    public tk2dSprite beeBodySprite;
    public List<Transform> points = new List<Transform>();
    /// <summary>
    /// Gates the movement and rotation in Update; set by WakeUp and spriteChanged, cleared at the
    /// end of the path and on reset.
    /// </summary>
    private bool beeIsFlying;
    public int a;
    /// <summary>
    /// Index that nextPointIsLast compares against; it is set separately from points.Count.
    /// </summary>
    public int lastPoint;
    public BeeActivator activator;
    public bool beeType;
    public GameObject BeeDestPoint;
    public float speed = 2;
    private Vector3 beeStartPos;
    private Quaternion beeStartRot;
    private Transform ballonTop;
    private SoundManager soundManager;
    private bool lastPosActivated;
    private Vector3 lastPos;
    /// <summary>
    /// Balloon-top distance captured at WakeUp, passed to SoundManager as the reference for the
    /// live distance.
    /// </summary>
    private float wakeupDistance;
    private float currentPointX;
    private float nextPointX;
    private float angle;

    public EbeeRotation beeFaceRotation;
    /// <summary>
    /// Index in points of the current flight target.
    /// </summary>
    public int pindex = 0;
    // Use this for initialization


    void Start()
    {
		beeBodySprite.SpriteChanged += spriteChanged;
        beeStartPos = beeBodySprite.transform.position;
        beeStartRot = beeBodySprite.transform.localRotation;
        // Needs scene objects named "__ballon_top" and "SoundManager" to exist when Start runs.
        ballonTop = GameObject.Find("__ballon_top").transform;
        soundManager = GameObject.Find("SoundManager").transform.GetComponent<SoundManager>();
		
		// The bee is inactive until WakeUp shows it again.
		beeBodySprite.transform.gameObject.SetActiveRecursively(false);
    }
    void spriteChanged(tk2dBaseSprite spr)
    {
        if (spr.spriteId == 16)
        {
            beeBodyAnimation.Stop();
            // CalculateAngle returns the negated Atan2(dx, dy) in degrees, so a target to the
            // right gives a negative value. For example, dx = 3 and dy = 0 gives atan2 = 90°, so
            // the angle is -90 and the right-facing clip plays.
            float AngleDeg = CalculateAngle(points[0], beeBodySprite.transform);
            if (AngleDeg > 0)
            {
                beeBodyAnimation.Play("bee_1_fly_left");
            }
            else
            {
                beeBodyAnimation.Play("bee_1_fly_right");
            }
            beeIsFlying = true;
            // Every flight starts at the first waypoint.
            pindex = 0;
        }


    }
    public void removeColliders()
    {
        lastPosActivated = true;
        // Stores the current target position with z fixed at 10, then stops the distance-driven
        // bee sound.
        lastPos = new Vector3(points[pindex].position.x, points[pindex].position.y, 10);
        enableDistanceCalc = false;
        soundManager.disableBeeEffect();
    }

    public bool nextPointIsLast(int ii)
    {
        // Compares only against lastPoint, not against the list length.
        return ii == lastPoint;
        
    }

    public void updatePIndex(int ben)
    {
        // ben is the index of the point just reached. Reaching the final list entry ends the
        // flight, hides the bee and stops its sound; any other index moves the target to ben + 1.
        if (ben == points.Count - 1)
        {
            beeIsFlying = false;
            BeeInvisible();
            removeColliders();
        }
        else
        {
            pindex = ben + 1;
            currentPointX = points[ben].localPosition.x;
            nextPointX = points[pindex].localPosition.x;
            // The clip changes only when both local x values are positive. For example, 5 to 3
            // plays fly_left and 3 to 5 plays fly_right; otherwise the current clip is kept.
            if (currentPointX > 0 && nextPointX > 0)
            {
                if (currentPointX > nextPointX)
                {
                    beeBodyAnimation.Play("bee_1_fly_left");
                    print(currentPointX + ":bee_fly_left:" + nextPointX);
                }
                else
                {
                    beeBodyAnimation.Play("bee_1_fly_right");
                    print(currentPointX + ":bee_fly_right:" + nextPointX);
                }
            }
        }
    }
    void RotateBeeFace(EbeeRotation e)
    {
        if (EbeeRotation.left == e)
        {
            // Facing is flipped by setting the horizontal sprite scale to +1 for left and -1 for
            // right.
            beeBodySprite.scale = new Vector3(1, beeBodySprite.scale.y, beeBodySprite.scale.z);
        }
        else
        {
            beeBodySprite.scale = new Vector3(-1, beeBodySprite.scale.y, beeBodySprite.scale.z);
        }
    }
    void OnDrawGizmos()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (beeIsFlying)
        {
            // MoveTowards caps each step at speed * deltaTime. With speed 2 at 60 fps, the bee
            // moves about 0.033 units per frame and never overshoots the point.
            beeBodySprite.transform.position = Vector3.MoveTowards(beeBodySprite.transform.position, points[pindex].position, speed * Time.deltaTime);
            float AngleRad = Mathf.Atan2(points[pindex].position.x - beeBodySprite.transform.position.x, points[pindex].position.y - beeBodySprite.transform.position.y);
            // Converts to degrees and negates, as CalculateAngle does. The z rotation is offset by
            // +90 for the right clip and -90 for the left. For a target straight above the bee the
            // angle is 0, giving z = 90 or z = -90.
            angle = (180 * AngleRad) / Mathf.PI * -1;
            if (beeBodyAnimation.CurrentClip.name == "bee_1_fly_right")
            {
                beeBodySprite.transform.eulerAngles = new Vector3(0, 0, angle + 90);
            }
            else
            {
                beeBodySprite.transform.eulerAngles = new Vector3(0, 0, angle - 90);
            }


        }
        if (enableDistanceCalc)
        {
            float dis = Vector3.Distance(ballonTop.transform.position, beeBodySprite.transform.position);
            soundManager.enableBeeEffect(dis, wakeupDistance);
        }
    }
    private float CalculateAngle(Transform t1, Transform t2)
    {
        float AngleRad = Mathf.Atan2(t1.position.x - t2.transform.position.x, t1.position.y - t2.transform.position.y);
        float angle = (180 * AngleRad) / Mathf.PI * -1;
        return angle;
    }

    /// <summary>
    /// Set only by WakeUp; removeColliders, BeeInvisible and ResetComponent clear it.
    /// </summary>
    bool enableDistanceCalc;
    public void WakeUp()
    {
        // Shows the bee and hands it to physics, then starts flying toward the current pindex,
        // which is 0 after a reset.
        beeBodySprite.transform.gameObject.SetActiveRecursively(true);
        beeBodySprite.rigidbody.isKinematic = false;
        print("bee_1_fly_left");
        beeIsFlying = true;
        print("wake up neo");
        beeBodyAnimation.Play("bee_1_fly_left");
        soundManager.beeSoundStatus = true;
        // Measured from this controller's transform, not from the bee sprite.
        wakeupDistance = Vector3.Distance(ballonTop.transform.position, transform.position);
        enableDistanceCalc = true;
    }
    public void SoundEffectsDisable()
    {
        soundManager.disableBeeEffect();
       

    }
    void BeeInvisible()
    {
        print("BatInvisible");
        beeBodyAnimation.Play("bee_1_fly_left");
        // Hides only the renderer while the object stays active; ResetComponent turns the renderer
        // back on.
        beeBodySprite.GetComponent<MeshRenderer>().enabled = false;
        enableDistanceCalc = false;
        soundManager.disableBeeEffect();
    }
    public void ResetComponent()
    {

        print("ResetComponent bee");
        beeBodySprite.transform.gameObject.SetActiveRecursively(false);
        beeBodySprite.transform.position = beeStartPos;

        pindex = 0;
        beeBodySprite.transform.localRotation = beeStartRot;
        // The rigidbody is made kinematic further down and becomes non-kinematic again one second
        // later through activeBeeRigidbody.
        Invoke("activeBeeRigidbody", 1f);

        beeIsFlying = false;
        enableDistanceCalc = false;
        soundManager.disableBeeEffect();

        beeBodyAnimation.Stop();
        beeBodySprite.rigidbody.isKinematic = true;

        lastPosActivated = false;
        // activator is only set once a BeeActivator's Start has run, hence the null check.
        if (activator != null)
        {
            activator.status = false;
        }

        pindex = 0;
        beeBodySprite.GetComponent<MeshRenderer>().enabled = true;


    }
    void activeBeeRigidbody()
    {
        beeBodySprite.rigidbody.isKinematic = false;
    }

    public enum EbeeRotation
    {
        left,
        right
    }
}
