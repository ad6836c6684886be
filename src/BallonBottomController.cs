/*
 * Gives the balloon's bottom part a runtime capsule collider and relays its collisions to the
 * GameController found by name. When the Constants flag allows it and a permitted landing surface
 * is hit, it first raises the bottom rigidbody's drag to 150. The remaining methods pass success
 * or failure to GameController or clear the trigger flag.
 */
using UnityEngine;

public class BallonBottomController : MonoBehaviour
{

	private GameController gameController;
	private bool itsTriggered=false;
	private BallonTopController ballonTopController;
	private bool itsCollisioned=false;
	// Use this for initialization
	void Start ()
	{
		gameController = GameObject.Find ("GameController").GetComponent <GameController> ();
		ballonTopController= GameObject.Find ("__ballon_top").GetComponent <BallonTopController> ();
		// The collider is added here at runtime, so the GetComponent calls below depend on this
		// line running first; direction 2 aligns the capsule with the z axis.
		gameObject.AddComponent ("CapsuleCollider");
		gameObject.GetComponent <CapsuleCollider> ().direction = 2;
		gameObject.GetComponent <CapsuleCollider> ().height = 1.83f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void levelFinished(){
		gameController.FinishSuccess();
	}

	void q_OnCollisionEnter (Collision collision){
		gameController.onCollision(collision);
	}

	void OnCollisionEnter (Collision collision)
	{
		if (Constants.ballonBottomRBDragChangePermit) {
			if (collision.gameObject.name == "padTower" ||
		   collision.gameObject.layer == LayerMask.NameToLayer ("groundinair") ||
		    collision.gameObject.layer == LayerMask.NameToLayer ("mainground") ||
		   collision.gameObject.layer == LayerMask.NameToLayer ("ground") ||
		   collision.gameObject.layer == LayerMask.NameToLayer ("ballonPad") ||
		    collision.gameObject.layer == LayerMask.NameToLayer ("checkpoint")) {
					gameController.ballonController.balloon_bottom_rb.rigidbody.drag=150;
				}
		}
		
		gameController.onCollision(collision);
	}
	void reset_itsCollisioned(){
		itsCollisioned=false;
	}
	
	public void ResetComponent(){
		itsTriggered=false;
	}
	void invokedFinish(){
		gameController.FinishFail();
	}
}
