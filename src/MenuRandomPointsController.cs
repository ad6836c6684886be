/*
 * Moves the menu balloon top between registered waypoints. Each waypoint joins through addClient,
 * and on arrival getNewMision picks a random waypoint, whose position goTo stores as the target.
 * While isGoing is set, Update eases the balloon toward that target.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuRandomPointsController : MonoBehaviour {
	public GameObject ballonTop;
	public GameObject targetButton;
	public MainMenuBallon balon;
	List<GameObject> clients = new List<GameObject>();
	List<float> attackForce = new List<float>(new float[]{0.4f,2.4f,3.4f,4f,4f});

	public bool isGoing;
	
	Vector3 ballonTargetPos = new Vector3();
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Lerp by 2*deltaTime covers a share of the remaining gap each frame, about 3.3% at 60
		// fps, so the balloon slows near the target.
		if(isGoing)
		ballonTop.transform.position = Vector3.Lerp(ballonTop.transform.position,ballonTargetPos,2*Time.deltaTime);
	}
	
	public void addClient (GameObject g) {
		clients.Add(g);	
	}
	/// <summary>
	/// With no clients registered, the index is 0 and the list lookup throws.
	/// </summary>
	public void getNewMision (GameObject g) {
		
		// Random.Range(0,1) yields 0, but the next line overrides it with 1, so the go branch
		// runs.
		int rand = Random.Range(0,1);
		rand = 1;
		switch(rand) {
		case 0:
			print ("attack");
			ballonTop.rigidbody.AddForce(Vector3.Normalize(new Vector3(targetButton.transform.position.x, targetButton.transform.position.y, ballonTop.transform.position.z))*3, ForceMode.Acceleration);
		break;
		case 1:
			print ("go");
			// The upper bound is exclusive, so every registered client can be chosen.
			goTo(clients[Random.Range(0,clients.Count)].transform.gameObject);
		break;
		};
	}
	public void goTo (GameObject g) {
		print ("go:"+g.transform.name);
		isGoing = true;
		ballonTargetPos = g.transform.position;
	}
}
