/*
 * Shows sparks when its activator fires, then hides sparks and wick and plays the "Explosion"
 * clip. On the "dynamite_explosion_4" frame it hides the body, shakes the camera and pushes the
 * balloon top away from the barrel. ResetComponent restores the body, wick, sprite and the
 * activator's latch.
 */
using UnityEngine;


public class BarrelController : MonoBehaviour {
	public  tk2dSpriteAnimator barrelBodyAnimation;
	public  tk2dSprite barrelBodySprite;
	public  GameObject barrelBody;
	public  GameObject sparks;
	public  GameObject wick;
	public GameObject BallonTop;
	public BarrelActivator activator;
	public ExplosionShake shaker;
	
	public  float windMagnitude=100;
	// Use this for initialization
	void Start () {
		// The handler runs on every sprite change, so the frame check in spriteChange sees each
		// frame of the body animation.
		barrelBodySprite.SpriteChanged+=spriteChange;
		BallonTop=GameObject.Find("__ballon_top");
	}
	public void HideSparks(){
		sparks.SetActiveRecursively(false);
		wick.SetActiveRecursively(false);

	}
	public  void BarrelExplotion () {
		barrelBodyAnimation.Play("Explosion");
	}
	void Update () {
	
	}
	void spriteChange(tk2dBaseSprite spr){
		if(barrelBodySprite.GetSpriteIdByName("dynamite_explosion_4") == barrelBodySprite.spriteId)
		{
			barrelBodyAnimation.Stop();
			barrelBody.SetActiveRecursively(false);
			shaker.Shake();
			patla();
		}
	}
	public void ToGetBurnSparks()
	{
		sparks.transform.gameObject.SetActiveRecursively(true);
	}
	void patla(){
		Vector3 triggerDirection = new Vector3();
		// The target point takes the balloon's z, so the push has no z part. For example, a barrel
		// at (0,0) and a balloon at (3,4) give a direction of (-0.6,-0.8), negated to (0.6,0.8)
		// times windMagnitude.
		Vector3 ballondirection=new Vector3(transform.position.x,transform.position.y,BallonTop.transform.position.z);
		triggerDirection =  Vector3.Normalize(ballondirection- BallonTop.transform.position);
		// One impulse of windMagnitude, whatever the frame rate.
		BallonTop.rigidbody.AddForce(-(triggerDirection*windMagnitude), ForceMode.Impulse);

	}
	public void ResetComponent(){
		print("ResetComponent barrel");
		barrelBody.SetActiveRecursively(true);
		activator.status=false;
		barrelBodySprite.SetSprite("barrel");
		wick.SetActiveRecursively(true);
		sparks.SetActiveRecursively(false);
	}
}
