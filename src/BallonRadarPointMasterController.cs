/*
 * Keeps the set of radar points currently touched by a killer-layer collider and, on every change,
 * tells rad where the obstacle is. No points resets it, one point passes that point's local
 * position twice, and two or more pass their average, which also moves the gizmo object. Update
 * draws a red debug line from rad to each active point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BallonRadarPointMasterController : MonoBehaviour
{


    private List<Transform> points = new List<Transform>();
    public BallonTopController rad;
    public GameObject eyeCenter;
    private Vector3 centerPoint;
    private GameObject gizmo;
	
	// Update is called once per frame
	void Update ()
    {
	    if (points.Count > 0)
	    {
	        Vector3 startPoint = rad.transform.position;
	        foreach (Transform targetPoint in points)
	        {
                Debug.DrawLine(startPoint, targetPoint.position,Color.red);
	        }
	    }
	}

    public void ImActivated(Transform im)
    {
        // Contains checks keep each point in the list at most once, so repeated enter or exit
        // events do not skew the average.
        if (!points.Contains(im))
        {
            print("ImActivated " + im.name);
            points.Add(im);
            CalculateCenter();
        }
    }

    public void ImDeActivated(Transform im)
    {
        if (points.Contains(im))
        {
            print("ImDeActivated "+im.name);
            points.Remove(im);
            CalculateCenter();
        }
    }

    void Start()
    {
        gizmo = GameObject.Find("gizmo");
    }

    void CalculateCenter()
    {
        if (points.Count > 0)
        {
            if (points.Count == 1)
            {
                rad.ObstacleMoveCalculate(points[0].localPosition, points[0].localPosition);
            }
            else
            {
                Vector3 averageV;
                averageV = new Vector3();
                int i = 0;
                for (i = 0; i < points.Count; i++)
                {
                    averageV += points[i].localPosition;
                }
                // i equals points.Count here; e.g. local positions (0,2,0) and (4,0,0) average to
                // (2,1,0).
                averageV /= i;

                if (averageV.x != double.NaN && averageV.y != double.NaN)
                {
                    rad.ObstacleMoveCalculate(averageV);
                }

                
                gizmo.transform.localPosition = new Vector3(averageV.x, averageV.y, -2);
                Debug.Log(averageV);
            }
        }
        else
        {
            rad.ObstacleMoveReset();
        }

    }

}
