/*
 * The activator turns on sparks and their sound. Then sparks and wicks are hidden and the
 * "Explosion" clip plays. On the "dynamite_explosion_4" frame the body is hidden, the camera
 * shakes and the balloon top is pushed away. An object named "22_dynamite_type_b" also tracks each
 * child of its "rocks" child: it stores their start pose, plays a rock sound and puts them back on
 * reset. The stones list is released when withStones is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class DynamiteController : MonoBehaviour {
	public  tk2dSpriteAnimator dynamiteBodyAnimation;
	public  tk2dSprite dynamiteBodySprite;
	public  GameObject dynamiteBody;
	public  GameObject sparks;
	public  GameObject wicks;
	public  float windMagnitude=100;
	public ExplosionShake shaker;
	public GameObject BallonTop;
	public List<Rigidbody> stones;
	public bool withStones=false;
	private SoundManager soundManager;
	public DynamiteActivator activator;
	public float activeDelay=2;
	List<GameObject> rocks=new List<GameObject>();
	List<Vector3> rocksStartupPos=new List<Vector3>();
	List<Quaternion> rocksStartupRot=new List<Quaternion>();
	// Use this for initialization
	void Start () {
		soundManager=GameObject.Find("SoundManager").transform.GetComponent<SoundManager>();
		dynamiteBodySprite.SpriteChanged+=spriteChange;
		BallonTop=GameObject.Find("__ballon_top");
		if(transform.name=="22_dynamite_type_b"){
			// Each rock gets a DynamiteRock component, and its local pose is stored at the same
			// list index, which ResetComponent needs to match them up.
			foreach(Transform child in  transform.Find("rocks").transform){
					rocks.Add(child.gameObject);
					child.gameObject.AddComponent<DynamiteRock>();
					rocksStartupPos.Add(child.localPosition);
					rocksStartupRot.Add(child.localRotation);

			}
		}
	}
	public void DynamiteExplotion () {
		dynamiteBodyAnimation.Play("Explosion");
		soundManager.DynamiteExplosion();
		if(transform.name=="22_dynamite_type_b")
		{
			soundManager.DynamiteRocksSound();
		}
	}
	public void HideSparks(){
		sparks.SetActiveRecursively(false);
		wicks.SetActiveRecursively(false);
		soundManager.DisableDynamiteSparksEffect();

	}
	void spriteChange(tk2dBaseSprite spr){
		if(dynamiteBodySprite.GetSpriteIdByName("dynamite_explosion_4") == dynamiteBodySprite.spriteId)
		{
			dynamiteBodyAnimation.Stop();
			dynamiteBody.SetActiveRecursively(false);
			shaker.Shake();
			Explosion();
		}
	}
	public void ToGetBurnSparks()
	{
		sparks.transform.gameObject.SetActiveRecursively(true);
		soundManager.EnableDynamiteSparksEffect();
	}
	void Explosion(){
		 float magnitude=5;
		// Sin and cos of this bearing rebuild a direction of length 5, and negating it points the
		// push away from the dynamite. For example, dynamite at (0,0) and balloon at (3,4) give v
		// = (-3,-4) and an impulse of (39,52).
		float t = Mathf.Atan2(transform.position.x - BallonTop.transform.position.x, transform.position.y - BallonTop.transform.position.y);
		// The z of the vector is 0, so the push stays in the balloon's plane.
		Vector3 v = new Vector3(Mathf.Sin(t) * magnitude, Mathf.Cos(t) * magnitude, 0);
		BallonTop.rigidbody.AddForce(-v*13f,ForceMode.Impulse);
		// Released stones become dynamic with gravity and get a small torque about x.
		if(withStones){
			foreach(Rigidbody stone in stones){
				stone.isKinematic=false;
				stone.useGravity=true;
				stone.AddTorque(Vector3.right);
			}
		}
	}
	public void ResetComponent(){
		activator.status=false;
		dynamiteBody.SetActiveRecursively(true);
		sparks.SetActiveRecursively(false);
		dynamiteBodySprite.SetSprite("dynamite");
		wicks.SetActiveRecursively(true);
		print("ResetComponent dynamite "+transform.name);
		// Each rock is made kinematic again before it is moved back, so physics does not act on it
		// at its start pose.
		for(int a=0;a<rocks.Count;a++){
			if(rocks[a].transform!=null){
				rocks[a].transform.rigidbody.isKinematic=true;
				rocks[a].transform.localPosition=rocksStartupPos[a];
				rocks[a].transform.localRotation=rocksStartupRot[a];
			}
		}
	}
}
