/*
 * Moves the camera each frame toward a rigidbody's position, pulled back two units in z, and drags
 * a background transform along with it. CameraLimitTrigger calls the lock methods when a limit
 * comes into view. Each lock pauses play through gameController.gameStatus, sets the "scare"
 * mimic, clears fingers and stores a coordinate for one axis. LateUpdate then holds the camera on
 * that coordinate, pushes the rigidbody back with velocity-change forces and, once it crosses the
 * value, clears the lock, restores gameStatus and sets the "idle" mimic. The lock methods read
 * ortsize and ratio, which LateUpdate fills, so a LateUpdate must run before a lock gets a correct
 * value.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {


    public Rigidbody balonUst;
	public Transform bgTransform;
	public Transform bgTransform2;
	private bool bg2move;
	public CameraLimitController camLimitController;
	private GameController gameController;
	private Constants.CameraLockVO result;
	public float borderXLeft;
	public float borderXRight;
	public float borderYTop;
	public float borderYBottom;
	private float ortsize;
	private float ratio;
	private bool moveStatus;
	private bool isLockedBottomY;
	private bool isLockedTopY;
	private bool isLockedRightX;
	private bool isLockedLeftX;
	private float lockedY;
	private float lockedX;
	private bool isLockedX;
	private Vector3 tmpBallonPos=new Vector3();
	private Vector3 newPos=new Vector3();
	// Use this for initialization
	void Start () {
		// Start needs a scene object named GameController that carries a GameController component;
		// everything else in this class reads it.
		gameController=GameObject.Find("GameController").GetComponent<GameController>();
		if(bgTransform2==null)
		{
			bg2move=false;
		}
		bg2move=false;
		// Theme 2 points bgTransform at bgTransform2, so the background moves below act on the
		// second background.
		if(gameController.currentTheme==2)
		{
			bgTransform=bgTransform2;
			bg2move=true;
	}
	}
	/// <summary>
	/// Follow logic driven by CameraLimitController.CameraIsMovable: on each axis the result marks
	/// as locked, the target takes the result's coordinate instead of the rigidbody's. The second
	/// background gets 0.9 of the target, so it moves less than the first layer.
	/// </summary>
	void ffLateUpdate () {

		result=camLimitController.CameraIsMovable(balonUst.position);

		if(result.locked)
		{

			if(result.xlocked)
			{
				tmpBallonPos=new Vector3(result.x,balonUst.position.y,balonUst.position.z);
			}
			if(result.ylocked)
			{

			    tmpBallonPos=new Vector3(tmpBallonPos.x,result.y,tmpBallonPos.z);
			    
			}




			// A Lerp factor of Time.deltaTime*4 closes about 4*deltaTime of the remaining gap per
			// frame, e.g. roughly 6.7 percent at 60 fps, so the camera trails and settles instead
			// of snapping.
			camera.transform.position=Vector3.Lerp(camera.transform.position,tmpBallonPos+new Vector3(0,0,-2),Time.deltaTime*4);
			bgTransform.position=Vector3.Lerp(bgTransform.position,tmpBallonPos*1+new Vector3(0,0,5),Time.deltaTime*4);
                    if(bg2move)
                    {
			        bgTransform2.position=Vector3.Lerp(bgTransform2.position,tmpBallonPos*0.9f+new Vector3(0,0,4),Time.deltaTime*4);
                    }
		}
		else
		{
		
		    camera.transform.position=Vector3.Lerp(camera.transform.position,balonUst.position+new Vector3(0,0,-2),Time.deltaTime*4);
			bgTransform.position=Vector3.Lerp(bgTransform.position,balonUst.position*1+new Vector3(0,0,5),Time.deltaTime*4);
                    if(bg2move)
                    {
			        bgTransform2.position=Vector3.Lerp(bgTransform2.position,balonUst.position*0.9f+new Vector3(0,0,4),Time.deltaTime*4);
                    }
		}
	}

	/// <summary>
	/// Runs in the editor too, finding backGround_1 and __ballon_top by name on every gizmo pass
	/// and overwriting the inspector references while those objects exist.
	/// </summary>
	void OnDrawGizmos()
	{
		if(GameObject.Find("backGround_1")!=null)
		{
			bgTransform=GameObject.Find("backGround_1").transform;
		}

		if(GameObject.Find("__ballon_top")!=null)
		{
			balonUst=GameObject.Find("__ballon_top").transform.rigidbody;
		}
	}
	void LateUpdate () {

		// The visible half-height is orthographicSize and the half-width is that times the aspect
		// ratio. E.g. size 5 on 1920x1080 gives a ratio of about 1.78 and a half-width of about
		// 8.9, so the borders are camera x ± 8.9 and y ± 5.
		ortsize=Camera.main.orthographicSize;
		ratio=(float)Screen.width/(float)Screen.height;
		
		float xpos=transform.position.x;
		float ypos=transform.position.y;
		
		// Draws with the borders from the previous frame, since they are recomputed just below.
		Debug.DrawLine(new Vector3(borderXLeft,borderYTop,0),new Vector3(borderXLeft,borderYBottom,0));
		
		// CameraLimitTrigger reads these public borders when it becomes visible, to decide whether
		// a lock is needed.
		borderXLeft=xpos-ratio*ortsize;
		borderXRight=xpos+ratio*ortsize;
		borderYTop=ypos+ortsize;
		borderYBottom=ypos-ortsize;
		

		// The default target is the rigidbody position with z minus 2. Each active lock below
		// replaces one axis with the stored locked coordinate.
		newPos=new Vector3(balonUst.position.x,balonUst.position.y,balonUst.position.z-2);
		if(isLockedBottomY)
		{
			newPos=new Vector3(balonUst.position.x,lockedY,balonUst.position.z-2);
			
		}
		if(isLockedBottomY)
		{
			if(balonUst.position.y>lockedY)
			{
				isLockedBottomY = false;
				gameController.gameStatus=true;
				gameController.setMimic("idle");
			}
		}
		if(isLockedBottomY)
		{
			// The release check above runs first in the same frame, so this upward push of 1 only
			// applies while the rigidbody is still at or below lockedY.
			if(balonUst.transform.position.y-0.1<lockedY)
			{
				balonUst.AddForce(Vector3.up*1,ForceMode.VelocityChange);
			}
		}
		
		if(isLockedTopY)
		{
			newPos=new Vector3(balonUst.position.x,lockedY,balonUst.position.z-2);
			
		}
		if(isLockedTopY)
		{
			if(balonUst.position.y<lockedY)
			{
				isLockedTopY = false;
				gameController.gameStatus=true;
				gameController.setMimic("idle");
			}
		}
		if(isLockedTopY)
		{
			// The top lock pushes down only above lockedY + 0.1 and releases below lockedY, so
			// there is a 0.1 band where neither happens.
			if(balonUst.transform.position.y-0.1f > lockedY)
			{
				balonUst.AddForce(-Vector3.up*0.4f,ForceMode.VelocityChange);
			}
		}
		
		if(isLockedLeftX)
		{
			newPos=new Vector3(lockedX,balonUst.position.y,balonUst.position.z-2);
			
		}
		if(isLockedLeftX)
		{
			if(balonUst.position.x>lockedX)
			{
				isLockedLeftX = false;
				gameController.gameStatus=true;
				gameController.setMimic("idle");
			}
		}
		if(isLockedLeftX)
		{
			// The push compares against half of lockedX while release needs x above lockedX. E.g.
			// lockedX 10 pushes only while x is under 5.1.
			if(balonUst.transform.position.x-0.1f  < lockedX/2)
			{
				balonUst.AddForce(Vector3.right*0.4f,ForceMode.VelocityChange);
			}
		}
		
		if(isLockedRightX)
		{
			newPos=new Vector3(lockedX,balonUst.position.y,balonUst.position.z-2);
			
		}
		if(isLockedRightX)
		{

			// Together with the next block, this ends the right lock once x is below lockedX at
			// any nonzero x. It also sets the drag-change permit that CameraLimitTrigger clears
			// before calling lockRightXPatch.
			if(balonUst.position.x<lockedX)
			{
				if(balonUst.position.x>0)
				{
					Constants.ballonBottomRBDragChangePermit=true;
					isLockedRightX = false;
				gameController.gameStatus=true;
				gameController.setMimic("idle");
				}
			}
		}

		if(isLockedRightX)
		{
			
			if(balonUst.position.x<lockedX)
			{
				if(balonUst.position.x<0)
				{
					Constants.ballonBottomRBDragChangePermit=true;
					isLockedRightX = false;
				gameController.gameStatus=true;
				gameController.setMimic("idle");
				}
			}
		}


		
		if(isLockedRightX)
		{
            if(balonUst.transform.position.x-0.1f  > lockedX/2)
            {
                if(balonUst.position.x>0)
                {
                    balonUst.AddForce(-Vector3.right*0.4f,ForceMode.VelocityChange);
                }
            }
            if(balonUst.transform.position.x+0.1f  < lockedX/2)
            {
                if(balonUst.position.x<0)
                {
                    balonUst.AddForce(-Vector3.right*0.4f,ForceMode.VelocityChange);
                }
            }
        
		}
		moveStatus=true;
		if(moveStatus)
		{
			camera.transform.position=Vector3.Lerp(camera.transform.position,newPos,Time.deltaTime*4);
		}
		else
		{
			if(balonUst.position.x > transform.position.x)
			{
				moveStatus=true;
				
			}
		}
		
		bg2move=true;
		
		// Themes 0 and 2 offset the background by minus a tenth of the rigidbody's x, e.g. x 20
		// puts it 2 units left of the camera target. Other themes keep it aligned; z ends 3 in
		// front of the rigidbody's z.
		if(gameController.currentTheme==0 || gameController.currentTheme==2)
		{
		    bgTransform.position=Vector3.Lerp(bgTransform.position,newPos*1+new Vector3(-balonUst.position.x/10,0,5),Time.deltaTime*4);
		}
		else
		{
		    bgTransform.position=Vector3.Lerp(bgTransform.position,newPos*1+new Vector3(0,0,5),Time.deltaTime*4);
		}
	}
	
	/// <summary>
	/// lockedY is y plus half-height, so a centred camera has its bottom edge at y, e.g. y -3 with
	/// size 5 gives 2. Unlike lockTopY, this also halves the rigidbody velocity.
	/// </summary>
	public void lockBottomY(float y)
	{
		gameController.gameStatus=false;

		gameController.setMimic("scare");
		lockedY = y+ortsize;
		isLockedBottomY = true;
		balonUst.velocity = balonUst.velocity/2;
		gameController.ballonController.clearFingers();
	}
	
	/// <summary>
	/// Mirrors lockBottomY: the centre is placed half a height below y, so the top edge sits at y.
	/// </summary>
	public void lockTopY(float y)
	{
		gameController.gameStatus=false;
		lockedY = y-ortsize;
		gameController.setMimic("scare");
		isLockedTopY = true;
		gameController.ballonController.clearFingers();
	}
	
	/// <summary>
	/// lockedX is x plus half-width, so a centred camera has its left edge at x.
	/// </summary>
	public void lockLeftX(float x)
	{
		gameController.setMimic("scare");
		lockedX = x+ratio*ortsize;
		isLockedLeftX = true;
		gameController.gameStatus=false;
		gameController.ballonController.clearFingers();
	}
	/// <summary>
	/// Same as lockRightX apart from the print; CameraLimitTrigger uses it when the right border is
	/// negative.
	/// </summary>
	public void lockRightXPatch(float x)
	{
		gameController.setMimic("scare");
		lockedX = x-ratio*ortsize;
		print("-"+lockedX.ToString());
		isLockedRightX = true;
		gameController.gameStatus=false;
		gameController.ballonController.clearFingers();
	}
	public void lockRightX(float x)
	{
		gameController.setMimic("scare");
		lockedX = x-ratio*ortsize;
		isLockedRightX = true;
		gameController.gameStatus=false;
		gameController.ballonController.clearFingers();
	}
	
	
}
