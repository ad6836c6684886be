/*
 * Drives a bat that, once woken, plays its wake-up animation, then flies along the points list
 * with its sprite turned toward the current target. Waypoint triggers call updatePIndex to move
 * pindex forward and pick the left or right flying clip. The final index stops flight and plays
 * the sleep clip. While the distance check is on, each frame passes the balloon top's distance and
 * the wake-up distance to SoundManager. ResetComponent returns the sprite to its start pose and
 * re-arms the sleep collider and the activator.
 */
using UnityEngine;
using System.Collections.Generic;

public class BatController : MonoBehaviour {
	public  tk2dSpriteAnimator batBodyAnimation;
	public  tk2dSprite batBodySprite;
	bool batIsFlying=false;
	public int a;
	public List<Transform> points=new List<Transform>();
	public float speed=2;
	public int lastPoint;
	public BatActivator activator;
	public EbatRotation batFaceRotation;
	public GameObject BatDestPoint;
	Vector3 batStartPos;
	Quaternion batStartRot;
	public GameController gameController;
	public float curtainScale=1;
	private Transform ballonTop;
	private SoundManager soundManager;
	public GameObject batSleepCollider;
	bool lastPosActivated;
	Vector3 lastPos;
	public enum EbatRotation{
		left,
		right
	};
	// Use this for initialization
	void Start () {
		batBodySprite.SpriteChanged+=spriteChanged;
		batStartPos=batBodySprite.transform.position;
		batStartRot=batBodySprite.transform.localRotation;
		gameController=GameObject.Find("GameController").GetComponent<GameController>();
		ballonTop=GameObject.Find("__ballon_top").transform;
		soundManager=GameObject.Find("SoundManager").transform.GetComponent<SoundManager>();
		batBodySprite.transform.name="batBody";
		// The sleep collider is loaded from Resources and placed at a fixed local offset under
		// this object. WakeUp deactivates it and ResetComponent turns it back on.
		batSleepCollider=Instantiate(Resources.Load("BatSleepCollider"),new Vector3(0,0,0),Quaternion.identity) as GameObject;
		batSleepCollider.transform.parent=transform;
		batSleepCollider.transform.localPosition=new Vector3(-0.1931458f,0.4544449f,0);
	}
	void spriteChanged(tk2dBaseSprite spr){
		// The fourth wake-up frame ends the wake clip, and points must hold at least one entry
		// here. A positive angle to points[0] means the point lies to the left. For example, a
		// point 2 units left gives 90, so "bat_fly_left" plays.
		if(batBodySprite.GetSpriteIdByName("bat_awake_4") == batBodySprite.spriteId)
		{
			batBodyAnimation.Stop();
			print(points.Count.ToString());
			float ang=CalculateAngle(points[0],batBodySprite.transform);
			if(ang>0){
				batBodyAnimation.Play("bat_fly_left");
			}else
			{
				batBodyAnimation.Play("bat_fly_right");
			}
			batIsFlying=true;
			pindex=0;
		}
	}
	
	public void removeColliders(){
		// From here on, Update steers toward the current waypoint's x and y at z 10 instead of its
		// own z.
		lastPosActivated=true;
		lastPos=new Vector3(points[pindex].position.x,points[pindex].position.y,10);
	}
	public void removeMesh(){
		batBodySprite.GetComponent<MeshRenderer>().enabled=false;
	}
	public bool nextPointIsLast(int ii){
		return ii==lastPoint;
	}
	public int pindex=0;
	float currentPointX;
	float nextPointX;
	/// <summary>
	/// The ben argument is the index of the waypoint just reached. With 5 points, ben 4 ends flight
	/// and the distance sound. With ben 2, pindex becomes 3 and the local x of points 2 and 3 are
	/// compared.
	/// </summary>
	public void updatePIndex(int ben){
		if(ben==points.Count-1){
			batIsFlying=false;
			BatInvisible();
			enableDistanceCalc=false;
		}
		else
		{
			pindex=ben+1;
			currentPointX=points[ben].localPosition.x;
			nextPointX=points[pindex].localPosition.x;
			// The clip changes only when both local x values are positive. A larger current x
			// plays the left clip.
			if(currentPointX>0 && nextPointX>0){
			if(currentPointX>nextPointX)
			{
				batBodyAnimation.Play("bat_fly_left");
				print(currentPointX.ToString()+":bat_fly_left:"+nextPointX.ToString());
			}
			else
			{
				batBodyAnimation.Play("bat_fly_right");
					print(currentPointX.ToString()+":bat_fly_right:"+nextPointX.ToString());
			}
			}
		}
	}

	void RotateBatFace(EbatRotation e){
		if(e==EbatRotation.left){
			batBodySprite.scale=new Vector3(1,batBodySprite.scale.y,batBodySprite.scale.z);
		}else
		{
			batBodySprite.scale=new Vector3(-1,batBodySprite.scale.y,batBodySprite.scale.z);
		}
	}
	void OnDrawGizmos() {
	}
	// Update is called once per frame
	float angle;
	float wakeupDistance;
	bool enableDistanceCalc=false;
	void Update () {
		if(batIsFlying){
			if(lastPosActivated){
				// MoveTowards moves at most speed times deltaTime per frame, so a speed of 2
				// covers 2 units a second without passing the waypoint.
				batBodySprite.transform.position=Vector3.MoveTowards(batBodySprite.transform.position,new Vector3(points[pindex].position.x,
			                                                                 points[pindex].position.y,10),speed*Time.deltaTime);
			}else{
				batBodySprite.transform.position=Vector3.MoveTowards(batBodySprite.transform.position,points[pindex].position,speed*Time.deltaTime);

			}
			
			// This uses the same formula as CalculateAngle. A target straight to the right gives
			// -90, so the right clip's rotation is 0, and the left clip subtracts 90 instead.
			angle=Mathf.Atan2(points[pindex].transform.position.x - batBodySprite.transform.position.x, points[pindex].transform.position.y - batBodySprite.transform.position.y) * -180 / Mathf.PI;
			if(batBodyAnimation.CurrentClip.name=="bat_fly_right"){
				batBodySprite.transform.eulerAngles = new Vector3(0, 0, angle+90);
			}else
			{
				batBodySprite.transform.eulerAngles = new Vector3(0, 0, angle-90);
			}
		}
		if(enableDistanceCalc){
			// The enableDistanceCalc flag is set by WakeUp and cleared at the last waypoint or on
			// reset.
			float distance=Vector3.Distance(ballonTop.transform.position,batBodySprite.transform.position);
			soundManager.enableBatEffect(distance,wakeupDistance);
		}
	}
	float CalculateAngle(Transform t1,Transform t2){
		float angle=Mathf.Atan2(t1.position.x - t2.position.x, t1.position.y - t2.position.y) * -180 / Mathf.PI;
		return angle;
	}
	public void WakeUp(){
		batSleepCollider.SetActiveRecursively(false);
		batBodyAnimation.Play("bat_awake");
		// Measured from this object's transform rather than the body sprite, and passed with each
		// later distance.
		wakeupDistance=Vector3.Distance(ballonTop.transform.position,transform.position);
		enableDistanceCalc=true;
		soundManager.batSoundStatus=true;
		
	}
	void BatInvisible(){
		print("BatInvisible");
		batBodyAnimation.Play("bat_sleep");
		soundManager.disableBatEffect();
		
	}
	/// <summary>
	/// Restores the position and local rotation recorded in Start and clears the flight flags, so
	/// Update stops moving the body. The activator's latch is cleared only if one is linked.
	/// </summary>
	public void ResetComponent(){
		print("ResetComponent bat");
		batSleepCollider.SetActiveRecursively(true);
		soundManager.disableBatEffect();
		batBodySprite.transform.position=batStartPos;
		batBodyAnimation.Play("bat_sleep");
		batIsFlying=false;
		enableDistanceCalc=false;
		lastPosActivated=false;
		batBodySprite.transform.localRotation=batStartRot;
		if(activator!=null){
			activator.status=false;
		}
		pindex=0;
		batBodySprite.GetComponent<MeshRenderer>().enabled=true;
	}
	public void ResetSounds(){
		soundManager.disableBatEffect();
	}
}
