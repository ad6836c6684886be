/*
 * Tracks objects on the "killer" and "killer_bee" layers inside this trigger and drives the
 * balloon top's face from them. The trigged list switches the scared mimic on at its first entry
 * and off when it empties. When this radar sits under "__ballon_top", the objects list also gets a
 * bounding box, which Update turns into an eye target for topController.
 */
using UnityEngine;
using System.Collections.Generic;
public class BallonRadarController : MonoBehaviour
{
	public BallonTopController topController;
	public List<GameObject> trigged = new List<GameObject>() ;
	/// <summary>
	/// Clears both lists and stops the eye tracking so a restarted level begins with no remembered
	/// threats.
	/// </summary>
	public void ResetComponent()
	{
		calculate=false;
		objects.Clear();
		trigged.Clear();
		topController.specialEyeMove=false;
		topController.ResetComponent();
	}
	float minX;
	float minY;
	float maxX;
	float maxY;
	GameObject gizmo;
	Vector3 center= new Vector3();
	float z=4;
	public bool calculate=false;
	public List<GameObject> objects= new List<GameObject>();
	// Use this for initialization
	void Start ()
	{
	}
	void OnTriggerEnter (Collider other)
	{
		if (other.transform.gameObject.layer == LayerMask.NameToLayer ("killer") || other.gameObject.layer == LayerMask.NameToLayer ("killer_bee")) {
		if (!trigged.Contains (other.transform.gameObject))
				trigged.Add (other.transform.gameObject);

				if(trigged.Count==1)
				topController.setMimic("scare");
			
			if (transform.parent.name == "__ballon_top") {

						if (!objects.Contains (other.transform.gameObject))
								this.objects.Add (other.transform.gameObject);
						// If the box calculation throws, both lists are emptied and tracking
						// starts over.
						try {
								reCalculate ();
						} catch (System.Exception) {
								objects.Clear ();
								trigged.Clear ();
						}
				}

		}

	}

	void reCalculate()
	{
		// The box covers x and y positions only; with nothing tracked, the eye is sent back to its
		// local origin and Update stops steering it.
		if (objects.Count > 0) {
			// baslalangic degerleri.
			minX = objects [0].transform.position.x;
			maxX = objects [0].transform.position.x;
			minY = objects [0].transform.position.y;
			maxY = objects [0].transform.position.y;
			// hesaplama
			foreach (GameObject item in objects) {
					if (item.transform.position.x < minX)
							minX = item.transform.position.x;
					if (item.transform.position.x > maxX)
							maxX = item.transform.position.x;
					if (item.transform.position.y < minY)
							minY = item.transform.position.y;
					if (item.transform.position.y > maxY)
							maxY = item.transform.position.y;
			}
			calculate = true;
		} else {
			topController.specialEyeMove=false;
			calculate=false; 
			topController.eye.transform.localPosition= new Vector3(0,0,0);

		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.transform.gameObject.layer == LayerMask.NameToLayer ("killer") || other.gameObject.layer == LayerMask.NameToLayer ("killer_bee")) {

			trigged.Remove (other.transform.gameObject);

				
			if(trigged.Count==0)
				topController.mimicDeactive();
			if (transform.parent.name == "__ballon_top") {
				if(objects.Contains(other.transform.gameObject)){
					objects.Remove (other.transform.gameObject);
				}
				reCalculate ();
			}

		}
	}

	void Update()
	{
		if (calculate) {
			// Aims at the box centre: objects at (2,0) and (4,2) give halfSize (1,1,2) and a point
			// (3,1,4); subtracting eyeCenter, normalising and scaling by 0.9 puts the eye target
			// 0.9 units from eyeCenter toward that point.
			Vector3 halfSize = new Vector3 (maxX - minX, maxY - minY, z);
			halfSize *= .5f;
			Vector3 eyeOffset = new Vector3 (halfSize.x + minX, minY + halfSize.y, z);
			eyeOffset -= topController.eyeCenter.transform.position;
			eyeOffset.Normalize ();
			eyeOffset *= .9f;
			center = new Vector3 ((minX + minY) / 2, (minY + maxY) / 2, z);
			// vectorleu toplayip 2 ye bolelim anlik merkeze ait duran vektoru cikarinca hedef vektoru veriyor

			topController.eyeCustomMoveVector = topController.eyeCenter.transform.position + eyeOffset;
			topController.specialEyeMove = true;
		}
	}

}
