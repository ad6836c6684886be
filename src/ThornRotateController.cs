/*
 * Loops a thorn turn clip, left or right, whenever nothing is playing while turn is set. Clearing
 * turn stops playback the next frame.
 */
using UnityEngine;

public class ThornRotateController : MonoBehaviour {
	public bool turn;
	public EturnWay turnWay;
	public enum EturnWay { left, right }
	public GameObject outline ;
	
	
	
	float lastEffectActionTime;
	public float animationSpeed;
	
	
	void Update () {
		
	
		//turn kontrol
		if(turn == true && !transform.animation.isPlaying){
			if(turnWay == EturnWay.left) {
				transform.animation.Play("thorn_turn_left");
			} else {
				transform.animation.Play("thorn_turn_right");
			}
		}	
		if(turn == false && transform.animation.isPlaying){
			transform.animation.Stop();
		}
	}
}
