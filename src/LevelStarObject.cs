/*
 * Handles a collectible star that a balloon part touches. On contact it plays a sound when sfx is
 * on, reports itself to the GameController and flies its parent toward a target, then deactivates
 * the parent once it arrives. Start must run first, because it looks up the controller and the
 * default target by scene object name.
 */
using UnityEngine;
using Holoville.HOTween;

public class LevelStarObject : MonoBehaviour
{
    public GameObject confetti;

    GameController gc;

    GameObject target;

    public bool animate = false;

    Transform starBodySprite;

    public bool moving = false;

    public Vector3 targetSize = new Vector3(1.2f, 1.2f, 1.2f);

    void Start()
    {
        HOTween.Init(true, true, true);

        gc = GameObject.Find("GameController").transform.gameObject.GetComponent<GameController>();
        target = GameObject.Find("starsEndPoint");

        // The touch sound and the pulse both use starBodySprite, so it is set whether or not
        // animate was set in the inspector.
        starBodySprite = this.transform;

        animate = false;
    }

    void OnBecameVisible()
    {
    }

    void OnBecameInvisible()
    {
    }

    public void GoTo(GameObject _target)
    {
        target = _target;
        moving = true;
    }

    void Update()
    {
        if (moving)
        {
            // Each frame the lerp covers a fixed fraction of the remaining gap, so the parent
            // slows as it nears the target and never quite reaches it. The 1-unit distance check
            // is what ends the flight.
            this.transform.parent.position = Vector3.Lerp(this.transform.parent.position, target.transform.position, 4 * Time.deltaTime);
            if (Vector3.Distance(this.transform.parent.position, target.transform.position) < 1f)
            {
                moving = false;
                cleanStar();
            }
        }

        if (animate)
        {
            starBodySprite.transform.localScale = Vector3.Lerp(starBodySprite.transform.localScale, targetSize, Time.deltaTime * 2);

            // With the default targetSize, the scale snaps back to one once x passes 1.15, so the
            // pulse repeats for as long as animate is set.
            if (starBodySprite.transform.localScale.x > targetSize.x - 0.05f)
            {
                starBodySprite.transform.localScale = Vector3.one;
            }
        }

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.transform.name == "__ballon_top" || col.gameObject.transform.name == "_ballon_bottom")
        {
            // The moving check stops a second contact, such as one from the other balloon part,
            // from reporting the same star again while it flies.
            if (!moving)
            {
                if (PlayerPrefs.GetInt("sfx", 1) == 1)
                {
                    starBodySprite.GetComponent<AudioSource>().Play();
                }

                gc.StarCollected(transform.name, transform.gameObject);
                moving = true;
            }
        }
    }

    public void cleanStar()
    {
        transform.parent.gameObject.SetActiveRecursively(false);
    }

    public void starsLerpReset()
    {
        // Only stops the flight; the parent stays wherever the lerp left it.
        moving = false;
    }
}
