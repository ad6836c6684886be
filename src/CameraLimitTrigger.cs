/*
 * Marks a level limit of type left, right, top or bottom. When its renderer becomes visible, it
 * compares its position with the CameraController's last border on that side. If the border is
 * already past it, it calls the matching lock method with its position moved inward by distance.
 */
using UnityEngine;

public class CameraLimitTrigger : MonoBehaviour {
	public Etype triggerType;
	public CameraController camController;
	private BallonController ballonController;
	
	
	private float startDrag;
	public  float distance=1;
	


	// Use this for initialization
	void Start () {
		camController=GameObject.Find("Main Camera").transform.GetComponent<CameraController>();

		ballonController=GameObject.Find("Ballon").transform.GetComponent<BallonController>();
		// Records the drag of the balloon's bottom rigidbody at startup into startDrag.
		startDrag=ballonController.balloon_bottom_rb.rigidbody.drag;
	}
	
	void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position,"stopgizmo.png",true);
	}
	
	
	public enum Etype
	{
	   left,
       right,
       top,
       bottom
	}
	
	
	
	/// <summary>
	/// Unity calls this when the renderer enters any camera's view, editor scene view included, and
	/// again only after the object has left view.
	/// </summary>
	void OnBecameVisible()
	{
		if(triggerType==Etype.right)
		{
			print("borderRight:"+camController.borderXRight+":"+transform.position.x);

		}

		if(triggerType==Etype.bottom)
		{
			if(camController.borderYBottom > transform.position.y)
		{
			camController.lockBottomY(transform.position.y+distance);
		}
		}
		
		if(triggerType==Etype.top)
		{
			if(camController.borderYTop < transform.position.y)
		{
			camController.lockTopY(transform.position.y-distance);
		}
		}
		
		if(triggerType==Etype.left)
		{
			if(camController.borderXLeft > transform.position.x)
		{
			camController.lockLeftX(transform.position.x+distance);
		}
		}
		
		// Right limits split on the border's sign: a positive border uses lockRightX, while a
		// negative one clears the drag-change permit and uses lockRightXPatch. A border of exactly
		// 0 triggers neither.
		if(triggerType==Etype.right)
		{
			if(camController.borderXRight < transform.position.x && camController.borderXRight>0)
		{
			camController.lockRightX(transform.position.x-distance);
		}
		}
		if(triggerType==Etype.right)
		{
			if(camController.borderXRight < transform.position.x && camController.borderXRight<0)
		{
        	Constants.ballonBottomRBDragChangePermit=false;
			camController.lockRightXPatch(transform.position.x-distance);
		}
		}
	}
}
