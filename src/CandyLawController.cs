/*
 * Fires candy bullets upward in time with its own sprite animation, alternating their sideways
 * drift left then right. Each frame it also turns a proximity sound on or off, based on the
 * distance to the balloon top.
 */
using UnityEngine;

public class CandyLawController : MonoBehaviour
{
    public tk2dSpriteAnimator bodyAnimation;
    public tk2dSprite body;
    public Transform spawnPoint;
    public float sforce = 12f;
    public float candySize = 1f;
    public float[] randomForce = new float[] { 1f, 2f, 3f };
    bool readyToShoot = true;
    private Transform ballonTop;
    private SoundManager soundManager;
    // Use this for initialization
    void Start()
    {
        // Raises any configured launch force below 18 to 18.
        if (sforce < 18)
        {
            sforce = 18;
        }
        soundManager = GameObject.Find("SoundManager").transform.GetComponent<SoundManager>();
        body.SpriteChanged += spriteChanged;
        // Forces the spawn point's z to 1.1 while keeping its x and y.
        spawnPoint.position = new Vector3(spawnPoint.position.x, spawnPoint.position.y, 1.1f);

        ballonTop = GameObject.Find("__ballon_top").transform;

    }
    void spriteChanged(tk2dBaseSprite spr)
    {
        // A shot clears readyToShoot and the next "law_4" frame only sets it again, so one shot
        // fires per two passes through that frame.
        if (spr.GetSpriteIdByName("law_4") == spr.spriteId)
        {
            if (readyToShoot)
            {
                Spout();
            }
            else
            {
                readyToShoot = true;
            }

        }

    }
    private bool sol = false;
    void Spout()
    {
        // Loads the "candy_bullet" prefab from Resources; it needs a rigidbody and a
        // CandyBulletController.
        GameObject cand = Instantiate(Resources.Load("candy_bullet"), spawnPoint.position, Quaternion.identity) as GameObject;

        // VelocityChange adds sforce upward speed at once, whatever the bullet's mass.
        cand.transform.rigidbody.AddForce(Vector3.up * sforce, ForceMode.VelocityChange);
        // sol toggles on every shot: the first shot calls setWay(true) and drifts toward -x, the
        // next drifts toward +x, and so on.
        if (!sol)
        {
            sol = true;
            cand.transform.GetComponent<CandyBulletController>().setWay(sol);
        }
        else
        {
            sol = false;
            cand.transform.GetComponent<CandyBulletController>().setWay(sol);
        }

        // Scales the bullet uniformly by candySize.
        cand.transform.localScale = new Vector3(candySize, candySize, candySize);
        readyToShoot = false;
    }
    // Update is called once per frame
    void Update()
    {
        float dis = Vector3.Distance(ballonTop.transform.position, this.transform.position);
        // Inside 40 units the sound scales against a 40-unit reference; beyond that it is disabled
        // every frame.
        if (dis < 40f)
        {
            soundManager.EnableCandyLawEffect(dis, 40f);
        }
        else
        {
            soundManager.DisableCandyLawEffect();
        }

    }


}
