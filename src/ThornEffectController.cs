/*
 * Animates a thorn. An optional outline pulse grows and shrinks on a timer, and the thorn loops a
 * left or right turn clip while turn is set. Each frame compares lastEffectActionTime with
 * Time.time to decide the next outline step.
 */
using UnityEngine;

public class ThornEffectController : MonoBehaviour {
	public bool turn;
	public EturnWay turnWay;
	public enum EturnWay { left, right }
	public EeffectType effectBehaviour;
	public enum EeffectType { continuous, once }
	public GameObject outline ;
	
	bool effectStatus;
	bool effectPhase;
	float lastEffectActionTime;
	public float animationSpeed;
	public float effectLoopWait = 2.0f;
	public float effectProcessWait = 2.0f;
	public bool effectActivedInStart;
	
	void Start () {
		// The first pulse starts effectLoopWait seconds after Start.
		lastEffectActionTime = Time.time + effectLoopWait;
	
		
		// effectStatus is set true only here in this class, so the pulse runs only when
		// effectActivedInStart is enabled.
		if(effectActivedInStart){
			effectStatus = true;
			effectPhase = false;
		}
	}
	
	
	
	void Update () {
		
	
		// outline effect kontrol
		if(effectStatus){
			// Alternates phases: grow, hold for effectProcessWait, shrink, wait for
			// effectLoopWait, then repeat. A once effect stops after its first shrink.
			if(!effectPhase){ // outline normal
				if(lastEffectActionTime < Time.time){
					
					outline.transform.animation.Play("thorn_outline_up");
					effectPhase = true;
					lastEffectActionTime = Time.time + effectProcessWait;
				}
			} else { 
				if(lastEffectActionTime < Time.time){
					// outline büyük durumda
					outline.transform.animation.Play("thorn_outline_down");
					effectPhase = false;
					lastEffectActionTime = Time.time + effectLoopWait;
					if(effectBehaviour == EeffectType.once) effectStatus = false;
				}
			}
		}
	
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
