using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the level buttons for the grid; seven objects, three per row.
/// </summary>
public class LevelGrid : MonoBehaviour {

	float XSpace;
	float YSpace;
	float totalObjectCount = 7;
	float objectCountPerRow = 3;

	public List<Transform> gridContents = new List<Transform> ();

	bool make = false;


	// Update is called once per frame
	void Update () {
	}
}
