/*
 * Collects grid objects through addObject. When a press is released, it works out which page the
 * first collected object is on and prints that page number.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelGridPositionFix : MonoBehaviour {

	public bool posFixEnable = false;
	float objectWidth = 1486.8f;
	float fixOffset= -3.718098f;
	Vector3 fixOffsetVector;
	
	public List<GameObject> objeler = new List<GameObject>();
	
	// Use this for initialization
	void Start () {
		
	}

	
	public void addObject (GameObject g) {
		
		
		objeler.Add(g);
		fixOffsetVector = g.transform.localPosition;
		
		

		
		
	}
	
	// Update is called once per frame
	void Update () {
		

	}
	
	int whichPage(){
		
		int page =1;
		
		// i starts at 0 and steps down by fixOffset, and page grows until objeler[0]'s x exceeds
		// i. For example, x = -5 gives page 3. An empty list skips the loop and returns 1.
		for(float i = 0; i < objeler.Count ; i += fixOffset){
			
			print("ii:" + i +",pos:" +objeler[0].transform.position.x );
			
			if(objeler[0].transform.position.x > i)
				break;

			page++;
		
		}
		
	return page;
	}
	
	public void FixPositions(){
		
	print (whichPage());
		
	}
	
	public void dragEnable () {
	}
	
	public void dragDisable () {
	}
	
	public void onPress(GameObject g){
		
		print("onPress");
		dragDisable();
	}
	
	
	
	public void onRelease(GameObject g){
		
		print ("onRelease");

		FixPositions();
		dragEnable ();
	}
	
	
}
