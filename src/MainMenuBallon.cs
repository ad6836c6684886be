/*
 * Drives the menu balloon's visuals every frame. It turns balloon_bottom toward the balloon top,
 * redraws each rope between matching top and bottom points, and prints the device accelerometer to
 * two labels. balonOrtayaGeldi hands the top over to physics 2.6 seconds after it is called, by
 * making its rigidbody non-kinematic.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuBallon : MonoBehaviour {



	public Transform[] top_ropes;
    public Transform[] bottom_ropes;
    public Transform balloon_bottom_rb;
    public Transform balloon_bottom;
    public LineRenderer[] line_renderers;
    public Rigidbody balloon_top;
    public GameObject balloon_top_go;
	public List<Transform> points;

	private int pointOrder;

	private bool bounce;

	public GameObject borders;
    private bool gitbakalim;

    public float speed = 3;
    Vector3 targetVector = new  Vector3();

    public UILabel hor;
    public UILabel vert;

	void Start () {

	}

	public void balonOrtayaGeldi () {
		Invoke("IbalonOrtayaGeldi",2.6f);
	}
	
	void IbalonOrtayaGeldi () {
			balloon_top_go.rigidbody.isKinematic = false;
	}
	
	
    void Update() {
		// bounce kontrol
		if(balloon_top_go.transform.localPosition.y < - 1.0f && bounce){
		}
		
		if(Input.GetMouseButtonDown(0)){
		}
		
        if (Input.GetMouseButtonDown(0)) {
        }

        // Vector2.Angle gives an unsigned 0 to 180 angle from the left axis. With the top straight
        // above the bottom, the vector is (0,1), the angle is 90 and the rotation is 0. With the
        // top to the right, the angle is 180 and the rotation is -90.
        float angle = Vector2.Angle(new Vector2(-1f, 0f),
        new Vector2(balloon_top.transform.position.x - balloon_bottom.position.x,
                                   balloon_top.transform.position.y - balloon_bottom.position.y));
        balloon_bottom.localEulerAngles = new Vector3(0f, 0f, -angle + 90f);
        // top_ropes and bottom_ropes need at least as many entries as line_renderers. Both rope
        // ends are shifted 0.1 along z.
        for (int i = 0; i < line_renderers.Length; i++) {
            line_renderers[i].SetPosition(0, top_ropes[i].position + new Vector3(0,0,0.1f));
            line_renderers[i].SetPosition(1, bottom_ropes[i].position + new Vector3(0, 0, 0.1f));
        }

        if (gitbakalim) {
        }
		// The hor label shows the y axis and the vert label shows the x axis.
		hor.text = Input.acceleration.y.ToString("n2");
		vert.text = Input.acceleration.x.ToString("n2");
        
    }

    void Gitsin() {
        
    }

}
