/*
 * Pages a container horizontally between three local positions, 0, -width and -2*width, using
 * HOTween. On a mouse release that hits anything other than the next/prev buttons, it snaps the
 * container to the nearest page; nextPage and prevPage step one page at a time. A locked flag is
 * set when a snap tween starts and cleared by its OnComplete, so snaps don't stack. refreshButtons
 * hides prev on page 0 and next on page 2.
 */
using UnityEngine;
using System.Collections.Generic;


public class DragLevel : MonoBehaviour {
	
	public GameObject dragContainer;
	public GameObject point;
	private float fark;
	private bool locked;
	private Vector2 startpos;
	public Camera UICam;
	private int pageIndex;
	public GameObject buttonNext;
	public GameObject buttonPrev;
	
	
	public List<float> poses=new List<float>();
	public List<Vector3> poseObjects=new List<Vector3>();
	public float width=1296;
	
	
	
	
	// Use this for initialization
	void Start () {
		
		refreshButtons();
		
		Holoville.HOTween.HOTween.Init (false, true, true);
		
		poses.Add(0);
		poses.Add(width*-1);
		poses.Add(width*-2);
		
		fark=dragContainer.transform.position.x;
		
		
		foreach(float a in poses)
		{
			// Adds an empty child at each page position and records the same local vector in
			// poseObjects, which the snap search compares against.
			GameObject pos=new GameObject();
			pos.transform.parent=dragContainer.transform;
			pos.transform.localPosition=new Vector3(a,45.33f,0);
			poseObjects.Add(new Vector3(a,45.33f,0));
		}
		
		locked=false;
		
		pageIndex=0;
		
		buttonPrev.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(Input.GetMouseButtonUp(0))
		{
			RaycastHit hit;
			Ray ray = UICam.ScreenPointToRay (Input.mousePosition);
			// The ray comes from UICam, so a release only counts when it hits a collider; a
			// release over empty space does nothing.
			if (Physics.Raycast (ray, out hit)) {
				print(hit.transform.name);
				if(hit.transform.name.Equals("Button_Next_Page") || hit.transform.name.Equals("Button_Prev_Page"))
				{
					print("butona tiklandi");
				}
				else
				{
					if(!locked)
					{
						
						// closest starts at the origin and a page replaces it only when strictly
						// nearer; pageIndex comes from matching that page's x in poses. E.g. at x
						// -800 with width 1296, the container is about 800 from page 0 and 496
						// from page 1, so it snaps to page 1.
						Vector3 closest=Vector3.zero;
						pageIndex=0;
						foreach(Vector3 pos in poseObjects)
						{
							if(Vector3.Distance(dragContainer.transform.localPosition, pos)<Vector3.Distance(dragContainer.transform.localPosition,closest))
							{
								closest=pos;
								int i=0;
								
								foreach(float obj in poses)
								{
									if(pos.x==obj)
									{
										pageIndex=i;
										break;
									}
									i++;
								}
								
							}
							print("page index:"+pageIndex.ToString());
						}
						
						locked=true;
						Holoville.HOTween.HOTween.To(dragContainer.transform,0.5f, 
													 new Holoville.HOTween.TweenParms().Prop("localPosition",closest)
													 .OnComplete( this.Unlock)
													);
						
						
						refreshButtons();
					}
				}
				
			}
		}
	}
	
	
	
	
	public void nextPage()
	{
		// Unlike the snap, these page steps do not check locked before starting a tween; they
		// still set it so the tween's completion clears it.
		if(pageIndex<poses.Count-1)
		{
			pageIndex++;
			locked=true;
			Holoville.HOTween.HOTween.To(dragContainer.transform,0.5f, 
													 new Holoville.HOTween.TweenParms().Prop("localPosition",new Vector3(poses[pageIndex],45.33f,0))
													 .OnComplete( this.Unlock)
													);
		}
		print(pageIndex.ToString());
		refreshButtons();
	}
	
	public void prevPage()
	{
			if(pageIndex>0)
		{
			pageIndex--;
			locked=true;
			Holoville.HOTween.HOTween.To(dragContainer.transform,0.5f, 
													 new Holoville.HOTween.TweenParms().Prop("localPosition",new Vector3(poses[pageIndex],45.33f,0))
													 .OnComplete( this.Unlock)
													);
		}

		print(pageIndex.ToString());
		
		refreshButtons();
	}
	
	private void refreshButtons()
	{
		if(pageIndex<1)
		{
			buttonPrev.SetActiveRecursively(false);
		}
		else
		{
			buttonPrev.SetActiveRecursively(true);
		}
		
		// The comparison with 2 matches the three page positions added in Start.
		if(pageIndex==2)
		{
				buttonNext.SetActiveRecursively(false);
		}
		else
		{
			buttonNext.SetActiveRecursively(true);
		}
	}
	
	private void Unlock()
	{
		locked=false;
	}
}
