/*
 * Start-pad behaviour. While ballonIsComing is set and the balloon bottom touches the pad, the
 * balloon top's constant force is held at y = -2, and ballonOnPad fires after more than a second
 * of contact. On exit the captured force is restored, and Update switches the sprite once the
 * balloon is more than a unit away.
 */
using UnityEngine;

public class StartPointController : BallonPointBaseObject
{
    UISprite sprite;

    bool spriteChangerStatus = false;

    Transform __ballon_top;

    Transform other;

    float sec;

    float collisionStartTime;

    Vector3 orgForce;

    bool inhouseevent;

    void Start()
    {
        sprite = transform.GetComponent<UISprite>();
        __ballon_top = GameObject.Find("__ballon_top").transform;
    }

    void Update()
    {
        if (spriteChangerStatus)
        {
            if (Vector3.Distance(transform.position, other.transform.position) > 1f)
            {
                spriteChange("up");
                spriteChangerStatus = false;
                other = null;
            }
        }
    }

    void OnCollisionStay(Collision col)
    {
        // The first contact captures the force before it is altered, so that exit can restore it.
        if(orgForce == Vector3.zero){
            orgForce = __ballon_top.transform.rigidbody.constantForce.force;
        }

        if (ballonIsComing && col.transform.name == "_ballon_bottom")
        {
            if (__ballon_top.transform.rigidbody.constantForce.force.y != -2f)
            {
                __ballon_top.transform.rigidbody.constantForce.force = new Vector3(orgForce.x,-2f,0);
            }

            // A value of 0 means no contact timing is in progress. For example, contact starting
            // at 3.0 triggers ballonOnPad on the first stay after 4.0.
            if (collisionStartTime == 0)
            {
                collisionStartTime = Time.time;
            }
            else
            {
                if ((Time.time - collisionStartTime) > 1f)
                {
                    ballonOnPad();
                }
            }
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (col.transform.name == "_ballon_bottom")
        {
            spriteChangerStatus = true;
            other = col.transform;
            collisionStartTime = 0;
            __ballon_top.transform.rigidbody.constantForce.force = orgForce;
            inhouseevent = false;
        }
    }

    void ballonOnPad()
    {
        // inhouseevent limits the pad event to one call per landing, and OnCollisionExit clears
        // it.
        if (!inhouseevent)
        {
            print("balon geldi");
            inhouseevent = true;
         
        }
    }

    void ballonOutPad()
    {
        print("ballon out pad ");
    }
}
