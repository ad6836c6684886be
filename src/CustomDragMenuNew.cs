/*
 * Holds a menu container whose NGUI UIDragPanelContents component can be switched off and on, and
 * logs press and release events. Start walks the theme buttons and accumulates an x offset of
 * objectDistance per button.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class CustomDragMenuNew : MonoBehaviour 
{
	public GameObject menuItemsContainer;
	
	public List<GameObject> ThemeSelectionButtons = new List<GameObject>();
	
	float objectDistance = 700;
	
	// Use this for initialization
	void Start ()
	{
		
		int i = 0;
		
		float currentXpos = i * -objectDistance;
		
		foreach(GameObject g in ThemeSelectionButtons)
		{
			currentXpos += objectDistance;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void onPress()
	{
		print("onPress");
	}
	
	public void onRelease()
	{
		print("onRelease");
	}
	
	void dragDisable()
	{
		print("dragDisable");
		// Throws if menuItemsContainer has no UIDragPanelContents component.
		menuItemsContainer.GetComponent<UIDragPanelContents>().enabled = false;
	}
	
	void dragEnable()
	{
		print("dragEnable");
		
		menuItemsContainer.GetComponent<UIDragPanelContents>().enabled = true;
	}
	

}
