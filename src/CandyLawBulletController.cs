using UnityEngine;

/// <summary>
/// Destroys the candy shot 4 seconds after its first collision; later collisions do not restart the
/// timer.
/// </summary>
public class CandyLawBulletController : MonoBehaviour
{
    bool countDown;
    float cTime;

    void OnCollisionEnter(Collision co)
    {
        if (!countDown)
        {
            countDown = true;
            cTime = Time.time;
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (countDown && Time.time > cTime + 4f)
        {
            Destroy(transform.gameObject);
        }
    }

}
