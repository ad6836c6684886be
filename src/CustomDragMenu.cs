/*
 * Runs a horizontal paging menu built from three world panels (World_1 to World_3), three NGUI
 * UIDragObject objects and the child buttons of this object, animated with HOTween. Start lays the
 * children out in a row. While a drag object is pressed, Update keeps the other two rigidly spaced
 * from it. On release, it snaps the button nearest the world origin to x=0. mainContainerDragStart
 * and mainContainerDragStop switch Update to a second mode, in which buttons follow the pointer's
 * offset from where the drag began. ortala and ortalasin centre one chosen world after a 0.15s
 * delay.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class CustomDragMenu : MonoBehaviour 
{
	/// <summary>
	/// Filled in Start in World_1, World_2, World_3 order; Iortalasin relies on this order to pair
	/// each world with a row entry.
	/// </summary>
	List<GameObject> objeler = new List<GameObject>();
	
	/// <summary>
	/// Gap between neighbouring panels, used for layout, for the follow offsets in Update and for
	/// the snap targets.
	/// </summary>
	public float offsetW = 560f;
	public UILabel debug;
	
	public Camera mainCamera;
	public GameObject dragableObj1;
	public GameObject dragableObj2;
	public GameObject dragableObj3;
	public List<GameObject> buttons;
	public GameObject eleman1;
	public bool specialmode;
	
	/// <summary>
	/// Carries the target from ortalasin to Iortalasin, because Invoke by name cannot pass
	/// arguments.
	/// </summary>
	private GameObject centerTarget;

	/// <summary>
	/// Record which drag object is leading. Each pressed branch in Update sets its own flag and
	/// clears the other two. A set flag while nothing is pressed is what triggers the snap.
	/// </summary>
	public bool isDragControlEnabled1 = false;
	public bool isDragControlEnabled2 = false;
	public bool isDragControlEnabled3 = false;
	
	public GameObject eleman;
	
	
	/// <summary>
	/// Positions of the three drag objects captured at the start of a drag; Update reads them in
	/// step with the buttons list.
	/// </summary>
	public List<Vector3> allDragStartPoses;
	/// <summary>
	/// Pointer position in world space when the drag began. During the drag, Update subtracts the
	/// current pointer from it.
	/// </summary>
	Vector3 dragStartPos;
	/// <summary>
	/// Keeps its value between snaps, so if no button lies within 110 units of the origin, the
	/// previous choice is used again.
	/// </summary>
	int elemanIndex = 0;
	
	/// <summary>
	/// Shared scratch counter, used both as the pressed index and as the loop counter in the snap
	/// searches.
	/// </summary>
	int indexicin;
	
	/// <summary>
	/// Reused vector whose x alone is written, so followers get a local y and z of 0.
	/// </summary>
	Vector3 bosV = Vector3.zero;
	
	/// <summary>
	/// True from mainContainerDragStart until mainContainerDragStop; it selects which of Update's
	/// two modes runs.
	/// </summary>
	bool classicDraging;

	void Start ()
	{ 
		Holoville.HOTween.HOTween.Init(false, true, true);		
		// GameObject.Find returns null if no active object has the name, and the transform access
		// just below would then throw, so all three worlds must exist when Start runs.
		GameObject world1 = GameObject.Find("World_1");
		GameObject world2 = GameObject.Find("World_2");
		GameObject world3 = GameObject.Find("World_3");
		
		objeler.Add(world1.transform.gameObject);
		objeler.Add(world2.transform.gameObject);
		objeler.Add(world3.transform.gameObject);
		
		bosV = Vector3.zero;
		
		// Children are appended in sibling order after any entries already in the list.
		for(int i =0; i < this.transform.childCount ; i++)
		{
			buttons.Add( this.transform.GetChild(i).gameObject );
		}
		
		float currentXpos = 0f;
		
		// With offsetW 560, the buttons are placed at local x 0, 560, 1120 and so on.
		foreach(GameObject g in buttons)
		{
			if(specialmode)
			{
				g.transform.localPosition = new Vector3(currentXpos , 0f , 0f);
				currentXpos += 1520.784f;
			}
			else
			{			
				g.transform.localPosition = new Vector3(currentXpos , 0f , 0f);
				currentXpos += offsetW;
			}
		}
	}
	
	public void dragDisable()
	{
		print("dragDisable");
		
		dragableObj1.GetComponent<UIDragObject>().enabled = false;
		dragableObj2.GetComponent<UIDragObject>().enabled = false;
		dragableObj3.GetComponent<UIDragObject>().enabled = false;
	}
	
	public void dragEnable()
	{
		dragableObj1.GetComponent<UIDragObject>().enabled = true;
		dragableObj2.GetComponent<UIDragObject>().enabled = true;
		dragableObj3.GetComponent<UIDragObject>().enabled = true;		
	}
	
	public void dragit()
	{
		Debug.Log("drag it");	
	}
	
	
	/// <summary>
	/// Runs 0.15s after ortalasin and reads its target from centerTarget. Each row lists where World_1,
	/// World_2 and World_3 must go so the chosen world sits at x=0.
	/// </summary>
	void Iortalasin()
	{
		print("Iortalasin");
		
		GameObject e = centerTarget;
		print("ortalasin :" +e.gameObject.name);

		// Keyed by the target's name, so any name other than World_1 to World_3 throws.
		Dictionary<string,List<Vector3>> hareketYon = new Dictionary<string, List<Vector3>>();
		
		hareketYon.Add("World_1", 						new List<Vector3>{	new Vector3(0f,0f,0f),
																			new Vector3(offsetW,0f,0f),
																			new Vector3(offsetW*2,0f,0f)});
																		
		hareketYon.Add("World_2",					new List<Vector3>{	new Vector3(-offsetW,0f,0f),
																			new Vector3(0f,0f,0f),
																			new Vector3(offsetW,0f,0f)});
		
		hareketYon.Add("World_3", 					new List<Vector3>{	new Vector3(-offsetW*2,0f,0f),
																			new Vector3(-offsetW,0f,0f),
																			new Vector3(0f,0f,0f)});
		
		// i walks objeler in step with the chosen row. For World_2 with offsetW 560, the worlds
		// tween to x -560, 0 and 560.
		int i = 0;
		foreach(GameObject g in objeler)
		{
			HOTween.To(g.transform,0.5f, new TweenParms()
				.Prop("localPosition", hareketYon[e.transform.name][i]));
			
			i++;
		}
		
		// Re-enables the drag objects at once, while the 0.5s tweens are still running.
		dragEnable();
	}
	
	/// <summary>
	/// Indices other than 0, 1 or 2 do nothing.
	/// </summary>
	public void ortala(int i)
	{
		if(i == 0)
		{
			ortalasin(dragableObj1);
		}
		if(i == 1)
		{
			ortalasin(dragableObj2);
		}
		if(i == 2)
		{
			ortalasin(dragableObj3);
		}		
	}
	
	
	/// <summary>
	/// Stops dragging on all worlds before the delayed centering. A second call within 0.15s
	/// overwrites centerTarget and schedules another run.
	/// </summary>
	public void ortalasin(GameObject target)
	{
		print( this.transform.name);
		print("ortalasin :" +target.gameObject.name);
		
		centerTarget = target;
		
		foreach(GameObject g in objeler)
		{
			g.transform.GetComponent<UIDragObject>().enabled = false;
		}
		
		// The name must match the Iortalasin method exactly for Invoke to find it.
		Invoke("Iortalasin",0.15f);
	}
	
	/// <summary>
	/// Moves the target's world position to the origin in 0.5s, with dragging blocked until the
	/// tween completes.
	/// </summary>
	public void gitsin(GameObject target)
	{
		dragDisable();

		HOTween.To(target.transform,0.5f, new TweenParms()
			.Prop("position", Vector3.zero)
			.OnComplete(dragEnable));			
	}
	
	public void kaydir()
	{
	}
	
	public void mainContainerDragStart(GameObject dragged)
	{
		// Drags on any object other than the three worlds are ignored.
		if(dragged.transform.name == "World_1" || dragged.transform.name == "World_2" || dragged.transform.name == "World_3")
		{
			Debug.Log("drag start "+dragged.transform.name);
			dragDisable();			
			dragStartPos = mainCamera.ScreenToWorldPoint(Input.mousePosition);
			
			// Cleared first so that the list holds exactly this drag's three positions, in
			// drag-object order.
			allDragStartPoses.Clear();
			allDragStartPoses.Add(dragableObj1.transform.position);
			allDragStartPoses.Add(dragableObj2.transform.position);
			allDragStartPoses.Add(dragableObj3.transform.position);
			
			classicDraging = true;

		}
	}
	
	public void mainContainerDragStop(GameObject dragged)
	{
		if(dragged.transform.name == "World_1" || dragged.transform.name == "World_2" || dragged.transform.name == "World_3")
		{
		    Debug.Log("drag stop");
		
			// A button counts for snapping only if it is closer than 110 world units to the
			// origin; the nearest such button wins.
			float distance = 110 ;
			indexicin = 0;
			foreach(GameObject g in buttons)
			{
				float tempDist = Vector3.Distance(g.transform.position , Vector3.zero);
				
				if(tempDist < distance)
				{
					distance = tempDist;
					elemanIndex = indexicin;
				}
				indexicin++;
			}
			
			// With offsetW 560 and elemanIndex 2, the buttons tween to local x -1120, -560 and 0,
			// so the chosen one lands at 0.
			float xPoss = elemanIndex*-offsetW;
			Vector3 pos = Vector3.zero;
			foreach(GameObject g in buttons)
			{
				pos.x = xPoss;
				
				// Each button's tween calls dragEnable on completion, so it runs once per button.
				HOTween.To(g.transform,0.5f, new TweenParms()
					.Prop("localPosition", pos)
					.OnComplete(dragEnable));
				
				xPoss+=offsetW;
			}
			
			isDragControlEnabled1 = false;
			isDragControlEnabled2 = false;
			isDragControlEnabled3 = false;
			
			classicDraging = false;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

		if(Input.GetMouseButtonDown(0))
		{
		}
		
		// Follow-and-snap mode runs only when no classic drag is active.
		if(!classicDraging)
		{
		
		if(dragableObj1.GetComponent<UIDragObject>().mPressed || dragableObj2.GetComponent<UIDragObject>().mPressed || dragableObj3.GetComponent<UIDragObject>().mPressed)
		{
			// Later checks overwrite earlier ones, so if several are pressed the highest index
			// wins.
			if(dragableObj1.GetComponent<UIDragObject>().mPressed)
			{
				indexicin = 0;
			}
			
			if(dragableObj2.GetComponent<UIDragObject>().mPressed)
			{
				indexicin = 1;
			}
			
			if(dragableObj3.GetComponent<UIDragObject>().mPressed)
			{
				indexicin = 2;
			}
			
			// The first pressed frame makes this object the leader and clears the other flags.
			if(dragableObj1.GetComponent<UIDragObject>().mPressed && !isDragControlEnabled1)
			{
				isDragControlEnabled1 = true;
				isDragControlEnabled2 = false;
				isDragControlEnabled3 = false;
			}
			
			// Object 1 leads, so objects 2 and 3 are held at +offsetW and +2*offsetW from its
			// local x.
			if(dragableObj1.GetComponent<UIDragObject>().mPressed && isDragControlEnabled1)
			{
				bosV.x = dragableObj1.transform.localPosition.x + offsetW;
				dragableObj2.transform.localPosition = bosV;
		
				bosV.x = dragableObj1.transform.localPosition.x + offsetW*2;
				dragableObj3.transform.localPosition = bosV;
			}
			
			
			if(dragableObj2.GetComponent<UIDragObject>().mPressed && !isDragControlEnabled2)
			{
				isDragControlEnabled2 = true;
				isDragControlEnabled1 = false;
				isDragControlEnabled3 = false;
			}
			
			if(dragableObj2.GetComponent<UIDragObject>().mPressed && isDragControlEnabled2)
			{
				// Object 2 leads, so it sits between the others at -offsetW and +offsetW.
				bosV.x = dragableObj2.transform.localPosition.x - offsetW;
				dragableObj1.transform.localPosition = bosV;
		
				bosV.x = dragableObj2.transform.localPosition.x + offsetW;
				dragableObj3.transform.localPosition = bosV;
			}
			
			
			if(dragableObj3.GetComponent<UIDragObject>().mPressed && !isDragControlEnabled3)
			{
				isDragControlEnabled3 = true;
				isDragControlEnabled1 = false;
				isDragControlEnabled2 = false;
			}
			
			if(dragableObj3.GetComponent<UIDragObject>().mPressed && isDragControlEnabled3)
			{
				// Object 3 leads, so objects 2 and 1 trail at -offsetW and -2*offsetW.
				bosV.x = dragableObj3.transform.localPosition.x - offsetW;
				dragableObj2.transform.localPosition = bosV;
		
				bosV.x = dragableObj3.transform.localPosition.x - offsetW*2;
				dragableObj1.transform.localPosition = bosV;
			}
			
		}
		
		// A leader flag with no object pressed means the finger was just released; the same
		// nearest-button snap as mainContainerDragStop follows.
		if(isDragControlEnabled1 || isDragControlEnabled2 || isDragControlEnabled3) 
		{
			float distance = 110 ;
			
			if(!dragableObj1.GetComponent<UIDragObject>().mPressed && !dragableObj2.GetComponent<UIDragObject>().mPressed && !dragableObj3.GetComponent<UIDragObject>().mPressed )
			{
				indexicin = 0;
				foreach(GameObject g in buttons)
				{
					float tempDist = Vector3.Distance(g.transform.position , Vector3.zero);
					
					if(tempDist < distance)
					{
						distance = tempDist;
						elemanIndex = indexicin;
					}
					indexicin++;
				}

				float xPoss = elemanIndex*-offsetW;
				Vector3 pos = Vector3.zero;
				foreach(GameObject g in buttons)
				{
					pos.x = xPoss;
					
					
					HOTween.To(g.transform,0.5f, new TweenParms()
						.Prop("localPosition", pos)
						.OnComplete(dragEnable));	
					xPoss+=offsetW;
				}

				// Clearing the flags makes the snap run once per release rather than every frame.
				isDragControlEnabled1 = false;
				isDragControlEnabled2 = false;
				isDragControlEnabled3 = false;
			}

		}
		
}		
		
		if(classicDraging)
		{
			Vector3 pos = Vector3.zero;
			
			Vector3 pointerPos = mainCamera.ScreenToWorldPoint(Input.mousePosition);
			
			// How far the pointer moved left since the drag began. For example, a start x of 2 and
			// a current x of 1.5 give 0.5.
			float kacSektiren = dragStartPos.x - pointerPos.x;
			
			pos.x = pointerPos.x - kacSektiren;
			
			
			bosV.x = dragableObj1.transform.localPosition.x + kacSektiren;
			dragableObj1.transform.localPosition = bosV;
			
			int c = 0;
			Vector3 tpos;
			// Button c goes to its stored start position shifted left by the pointer travel. This
			// sets its world position, not its local one.
			foreach(GameObject g in buttons)
			{
				tpos = allDragStartPoses[c];
				tpos.x = tpos.x - kacSektiren;
				g.transform.position = tpos;
				c++;
			}
		}
		
		
		// Debug lines drawn every frame, each lasting 1s, visible in the editor's scene view.
		Vector3 fLOWER	= new Vector3(0, -10, 0);
        Vector3 fUPPER	= new Vector3( 0, 10, 6.8065f);
		Debug.DrawLine(fLOWER, fUPPER, Color.red, 1f);
		
		// Screen corners mapped into world space through mainCamera, then drawn as the left and
		// right screen edges.
		Vector3 LT = mainCamera.ScreenToWorldPoint(new Vector3(0,			Screen.height, 0));
		Vector3 LB = mainCamera.ScreenToWorldPoint(new Vector3(0,			0, 0));
		Vector3 RT = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height, 0));
		Vector3 RB = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width,0, 0));

		Debug.DrawLine(LT, LB, Color.red, 1f);				
		Debug.DrawLine(RT, RB, Color.red, 1f);				
		
	}
}
