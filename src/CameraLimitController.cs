/*
 * Holds four corner objects that mark a limit rectangle and tracks the main camera's visible
 * borders. FixedUpdate recomputes the borders from orthographic size and screen aspect. When
 * showGizmo is set, it also moves four scene markers found in Start to the camera's corners.
 * OnDrawGizmos draws the limit rectangle in red and, with showGizmo, the camera rectangle in
 * green. CameraIsMovable, which CameraController calls, returns a fresh CameraLockVO;
 * oldCameraIsMovable checks the camera borders against the corner x positions.
 */
using UnityEngine;

public class CameraLimitController : MonoBehaviour {
	public GameObject leftUp;
	public GameObject leftDown;
	public GameObject rightUp;
	public GameObject rightDown;
	
	public float borderXLeft;
	public float borderXRight;
	public float borderYTop;
	public float borderYBottom;
	public bool showGizmo;
	
	private float camsize;
	private GameObject Point;
	private GameObject camSolUst;
	private GameObject camSolAlt;
	private GameObject camSagUst;
	private GameObject camSagAlt;
	private float ortsize;
	private float ratio;
	private bool locked;
	private Constants.CameraLockVO ret=new Constants.CameraLockVO();
	private Vector3 pos=new Vector3();

	void Start()
	{
		camsize=Camera.main.orthographicSize;
		camSolUst=GameObject.Find("camSolUst");
		camSolAlt=GameObject.Find("camSolAlt");
		camSagUst=GameObject.Find("camSagUst");
		camSagAlt=GameObject.Find("camSagAlt");
		// Start also creates a cube primitive named _point. The four cam markers must exist by
		// name, or FixedUpdate and OnDrawGizmos dereference null once showGizmo is on.
		Point=GameObject.CreatePrimitive(PrimitiveType.Cube);
		Point.transform.name="_point";
	}

	public Constants.CameraLockVO CameraIsMovable(Vector3 dpos)
	{
		// Returns a new CameraLockVO on each call, so its flags are whatever its constructor sets.
		// CameraController reads locked, xlocked and ylocked from it.
		Constants.CameraLockVO vo=new Constants.CameraLockVO();
		return vo;
	}

	/// <summary>
	/// Writes into the shared ret and pos fields, so every call returns the same instance. The left
	/// check runs after the right one and decides xlocked, and locked is false on return.
	/// </summary>
	public Constants.CameraLockVO oldCameraIsMovable(Vector3 dpos)
	{
		pos=dpos;
		ortsize=Camera.main.orthographicSize;
		ratio=(float)Screen.width/(float)Screen.height;
		float xpos=pos.x;
		float ypos=pos.y;
		borderXLeft=xpos-ratio*ortsize;
		borderXRight=xpos+ratio*ortsize;
		borderYTop=ypos+ortsize;
		borderYBottom=ypos-ortsize;
		if(borderXRight<rightUp.transform.position.x)
		{
			ret.xlocked=true;
			ret.x=borderXRight;
			ret.locked=true;
		}
		else
		{
			ret.xlocked=false;
		}
		if(borderXLeft<leftUp.transform.position.x)
		{
			ret.xlocked=true;
			ret.x=borderXLeft;
			ret.locked=true;
		}
		else
		{
			ret.xlocked=false;
		}
		ret.locked=false;
		return ret;
	}

	void FixedUpdate ()
	{
		float size=Camera.main.orthographicSize;
		float aspect=(float)Screen.width/(float)Screen.height;
		float camX=Camera.main.transform.position.x;
		float camY=Camera.main.transform.position.y;
		borderXLeft=camX-aspect*size;
		borderXRight=camX+aspect*size;
		// Here bottom gets camY+size and top gets camY-size, e.g. camY 0 and size 5 give
		// borderYBottom 5 and borderYTop -5.
		borderYBottom=camY+size;
		borderYTop=camY-size;
		if(showGizmo)
		{
			camSolUst.transform.position=new Vector3(camX-aspect*size,camY+size,0);
			camSolAlt.transform.position=new Vector3(camX-aspect*size,camY-size,0);
			camSagUst.transform.position=new Vector3(camX+aspect*size,camY+size,0);
			camSagAlt.transform.position=new Vector3(camX+aspect*size,camY-size,0);
		}
	}

	/// <summary>
	/// Reads all four corner references, so each must be assigned for the editor gizmos to draw.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.color=Color.red;
		Gizmos.DrawSphere(leftUp.transform.position,0.3f);
		Gizmos.DrawSphere(leftDown.transform.position,0.3f);
		Gizmos.DrawSphere(rightUp.transform.position,0.3f);
		Gizmos.DrawSphere(rightDown.transform.position,0.3f);
		Gizmos.DrawLine(leftUp.transform.position,rightUp.transform.position);
		Gizmos.DrawLine(leftDown.transform.position,rightDown.transform.position);
		Gizmos.DrawLine(leftUp.transform.position,leftDown.transform.position);
		Gizmos.DrawLine(rightUp.transform.position,rightDown.transform.position);
		if(showGizmo)
		{
			Gizmos.color=Color.green;
			Gizmos.DrawSphere(camSolUst.transform.position,0.3f);
			Gizmos.DrawSphere(camSolAlt.transform.position,0.3f);
			Gizmos.DrawSphere(camSagUst.transform.position,0.3f);
			Gizmos.DrawSphere(camSagAlt.transform.position,0.3f);
			Gizmos.DrawLine(camSolUst.transform.position,camSagUst.transform.position);
			Gizmos.DrawLine(camSolAlt.transform.position,camSagAlt.transform.position);
			Gizmos.DrawLine(camSolUst.transform.position,camSolAlt.transform.position);
			Gizmos.DrawLine(camSagUst.transform.position,camSagAlt.transform.position);
		}
	}
}
