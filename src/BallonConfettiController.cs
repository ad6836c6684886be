using UnityEngine;

/// <summary>
/// Emits confetti for three seconds, then stops emitting and destroys itself half a second later.
/// </summary>
public class BallonConfettiController : MonoBehaviour {

	private float time;
	private bool destroyed = false;

	// Use this for initialization
	void Start () {
		time = Time.time;
	}
	
	// Update is called once per frame
	void Update () {

		if (time + 3 < Time.time && !destroyed)
		{
			transform.particleSystem.enableEmission = false;
			Invoke("destroy" , 0.5f);
			// Keeps the destroy call from being scheduled again on later frames.
			destroyed = true;
		}

	}

	void destroy()
	{
		Destroy(transform.gameObject);
	}
}
