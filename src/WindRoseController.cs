/*
 * Each frame, while the balloon top is within 60 units, passes its distance and that range to the
 * SoundManager; otherwise it sets the wind-rose sound to passive.
 */
using UnityEngine;

public class WindRoseController : MonoBehaviour {

	private Transform ballonTop;

	void Start () {
		
		soundManager = GameObject.Find("SoundManager").transform.GetComponent<SoundManager>();
		ballonTop = GameObject.Find("__ballon_top").transform;

	}
	
	private SoundManager soundManager;
	public void SoundEffectsDisable()
	{
		soundManager.CandyWindRosePassive();
	}
	
	void Update () {

		float dist = Vector3.Distance(ballonTop.transform.position , transform.position);
		
		if(dist<60f){
			soundManager.CandyWindRoseActive(dist, 60f);
		}else
		{
			soundManager.CandyWindRosePassive();
		}

	}
	

}
