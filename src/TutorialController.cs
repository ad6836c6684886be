/*
 * Runs a timed tutorial as a chain of Invoke calls: Start schedules phase_1 at 2 s and each phase
 * schedules the next, so phase_12 runs about 24.1 s in. The phases open and relabel the tip
 * balloons, tween the hand between points in listeKordinatlari and toggle forceStatus. While
 * forceStatus is on, Update passes fingerPoint's position to the balloon controller on every
 * frame. phase_12 calls LockBallon, shows the second tip and waits in Update for a mouse press to
 * resume play. ButtonsOnClickListener skips the rest by restoring game state and clearing
 * tutorialStatus.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialController : MonoBehaviour {
	
	/// <summary>
	/// Hand targets. The phases read entries 1 to 6 by index, so the list needs at least seven
	/// entries.
	/// </summary>
	public List<Transform> listeKordinatlari = new List<Transform>();
	public GameObject gesture;
	public GameObject hand;
	public GameObject fingerPoint;
	public GameObject fingerPoint2;
	public GameObject staticObjectTip;
	public GameObject staticObjectTip2;
	public GameController gamecontroller;
	
	private int eventid = 0;
	/// <summary>
	/// ButtonsOnClickListener clears this, and phase_1 to phase_12 return before acting once it is
	/// false.
	/// </summary>
	public bool tutorialStatus = true;
	GameObject gameScoreBoard;
	/// <summary>
	/// forceStatus drives the force applied each frame in Update; touchAndStopTutorial makes Update
	/// wait for the first mouse press after phase_12.
	/// </summary>
	private bool forceStatus = false;
	private bool touchAndStopTutorial = false;
	public GameObject tutorialPanel;
	// Use this for initialization
	void Start () {
        tutorialStatus = true;
        
		Holoville.HOTween.HOTween.Init(false,false,true);
		
		gamecontroller.gameStatus = true;
		print("active ");
		Invoke("phase_1",2f);
		
		// The hand starts at zero scale and appears when phase_3 tweens it to full size.
		hand.transform.localScale = new Vector3(0f,0f,0f);
		gameScoreBoard = GameObject.Find("GameScoreBoard");
		gameScoreBoard.SetActiveRecursively(false);
		tutorialPanel.SetActiveRecursively(true);
		// Marking both tips as tutorial tips makes their startAttraction open to the scales entry
		// chosen by their ObjectType.
		staticObjectTip.transform.GetComponent<ObjectTipController>().tutorialTip = true;
		staticObjectTip2.transform.GetComponent<ObjectTipController>().tutorialTip = true;
	}
	
	public void phase_1()
	{
        print("phase_1");
        if (!tutorialStatus)
            return;
		staticObjectTip.GetComponent<ObjectTipController>().startAttraction();
		// Timeline from scene start: phase_2 at 6.3 s, phase_3 at 7.3, phase_4 at 9.3, phase_5 at
		// 11.3, phase_6 at 13.3, phase_7 at 14.7, phase_8 at 15.7, phase_9 at 17.4, phase_10 at
		// 19.1, phase_11 at 21.1 and phase_12 at 24.1. Invoke counts scaled game time.
		Invoke("phase_2",4.3f);
	}
	
	public void phase_2()
	{
        print("phase_2");
        if (!tutorialStatus)
            return;
		staticObjectTip.GetComponent<ObjectTipController>().label.text = Localization.instance.Get("tutorial_text_2");
		Invoke ("phase_3",1f);
	}
	
	public void phase_3()
	{
        print("phase_3");
        if (!tutorialStatus)
            return;
		Holoville.HOTween.HOTween.To (hand.transform, .5f, 
		                              new Holoville.HOTween.TweenParms ().Prop ("localScale", 
		                                                                        Vector3.one).
		                              Ease (Holoville.HOTween.EaseType.EaseInCirc));
		Invoke("phase_4", 2f);
	}
	
	public void phase_4()
	{
        print("phase_4");
        if (!tutorialStatus)
            return;
		// The target takes x and y from the point's world position but applies them as
		// localPosition, with z taken from the hand's world position.
		Holoville.HOTween.HOTween.To(hand.transform, .5f, 
		                              new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(listeKordinatlari[1].transform.position.x,
		                                                                                                   listeKordinatlari[1].transform.position.y,
		                                                                                                   hand.transform.position.z)));
		Invoke("phase_5", 2f);
	}
	
	public void phase_5()
	{
        print("phase_5");
        if (!tutorialStatus)
            return;
		fingerPoint.transform.gameObject.SetActiveRecursively(true);
		// Force runs from here until phase_7, about 3.4 s, and again from phase_8 to phase_12.
		forceStatus = true;
		Invoke("phase_6", 2f);
	}
	
	public void phase_6()
	{
        print("phase_6");
        if (!tutorialStatus)
            return;
		staticObjectTip.GetComponent<ObjectTipController>().stopAttraction();
		
		// phase_7 is scheduled 1.4 s out, so force stops just before this 1.5 s move ends.
		Holoville.HOTween.HOTween.To (hand.transform, 1.5f, new Holoville.HOTween.TweenParms ().Prop ("localPosition", 
		                                                                                              new Vector3 (listeKordinatlari [2].transform.position.x,
		                                                                                                           listeKordinatlari [2].transform.position.y, hand.transform.position.z)));
		Invoke ("phase_7", 1.4f);
	}
	
	public void phase_7()
	{
        print("phase_7");
        if (!tutorialStatus)
            return;
		print("phase_7");
		forceStatus = false;
		Invoke("phase_8", 1f);
		
	}
	
	public void phase_8()
	{
        print("phase_8");
        if (!tutorialStatus)
            return;
		forceStatus = true;
		// phase_8 to phase_11 each move the hand to the next point over 1.2 s and turn it to a set
		// z angle.
		Holoville.HOTween.HOTween.To (hand.transform, 1.2f, new Holoville.HOTween.TweenParms ().Prop ("localPosition", 
		                                                                                              new Vector3 (listeKordinatlari [3].transform.position.x, listeKordinatlari [3].transform.position.y,
		                                                                                                           hand.transform.position.z)).Prop ("localRotation",
		                                                                                                                                             new Vector3 (0, 0, 86.46134f)));
		
		
		Invoke("phase_9", 1.7f);
	}
	
	public void phase_9()
	{
        print("phase_9");
        if (!tutorialStatus)
            return;
		Holoville.HOTween.HOTween.To (hand.transform, 1.2f, new Holoville.HOTween.TweenParms ().Prop ("localPosition", 
		                                                                                              new Vector3 (listeKordinatlari [4].transform.position.x, listeKordinatlari [4].transform.position.y,
		                                                                                                           hand.transform.position.z)).Prop ("localRotation", 
		                                                                                                                                             new Vector3 (0, 0, 22.46078f)));
		
		
		Invoke("phase_10", 1.7f);
	}
	
	public void phase_10()
	{
        print("phase_10");
        if (!tutorialStatus)
            return;
		Holoville.HOTween.HOTween.To (hand.transform, 1.2f, new Holoville.HOTween.TweenParms ().Prop ("localPosition", 
		                                                                                              new Vector3 (listeKordinatlari [5].transform.position.x, listeKordinatlari [5].transform.position.y,
		                                                                                                           hand.transform.position.z)).Prop ("localRotation", 
		                                                                                                                                             new Vector3 (0, 0, 86.67895f)));
		
		
		Invoke("phase_11", 2f);
	}
	
	public void phase_11()
	{
        print("phase_11");
        if (!tutorialStatus)
            return;
		Holoville.HOTween.HOTween.To (hand.transform, 1.2f, new Holoville.HOTween.TweenParms ().Prop ("localPosition", 
		                                                                                              new Vector3 (listeKordinatlari [6].transform.position.x, listeKordinatlari [6].transform.position.y,
		                                                                                                           hand.transform.position.z)).Prop ("localRotation", 
		                                                                                                                                             new Vector3 (0, 0, 20.6592f)));
		
		
		Invoke("phase_12", 3f);
	}
	
	public void phase_12()
	{
        print("phase_12");
        if (!tutorialStatus)
            return;
		forceStatus = false;
		gamecontroller.gameStatus = false;
		gamecontroller.LockBallon();
		// Places the second tip 4 units left of and 6 units above the balloon top: a top at (10,
		// 3, 0) gives (6, 9, 0).
		staticObjectTip2.transform.position = gamecontroller.ballonTop.transform.position + 
		                                      Vector3.left * 4f + Vector3.up * 6f;
		
		staticObjectTip2.transform.gameObject.SetActiveRecursively(true);
		staticObjectTip2.GetComponent<ObjectTipController>().startAttraction();
		// The text is set after startAttraction is called; the label shows once the open tween
		// completes.
		staticObjectTip2.GetComponent<ObjectTipController>().label.text = Localization.instance.Get("tutorial_text_3");
		hand.transform.gameObject.SetActiveRecursively(false);
		// phase_13 is called directly, not invoked, so the force and finger sound stop at once.
		phase_13();
		touchAndStopTutorial = true;
		PlayerPrefs.SetInt("tutorial_showed",1);
		tutorialPanel.SetActiveRecursively(false);
	}
	
	
	
	public void phase_13()
	{
        print("phase_13");
        // These steps run before the tutorialStatus check, so they happen even after a skip.
        gamecontroller.ballonController.cleanManForce();
		gamecontroller.soundManager.soundFingerEffectDeActive();
		forceStatus = false;
        if (!tutorialStatus)
            return;
	}
	
	void Invoked()
	{
		// Case 0 schedules phase_2 and case 1 schedules phase_3, each 2 s later; cases 2 and 3 do
		// nothing.
		switch (eventid) {
		case 0:
			Invoke("phase_2",2f);
			break;
		case 1:
			Invoke("phase_3",2f);
			break;
		case 2:

			break;
		case 3:

			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(forceStatus)
		{
			// Called on every frame while force is on; soundFingerEffectActive starts the clip
			// only on the first of these calls.
			gamecontroller.ballonController.manForceTutorial(fingerPoint.transform.position);
			gamecontroller.soundManager.soundFingerEffectActive();
		}
		
		if (touchAndStopTutorial) {
			// Only the first mouse press after phase_12 resumes play, because the flag is cleared
			// here.
			if(Input.GetMouseButtonDown(0))
            {
				gamecontroller.UnLockBallon();
				gamecontroller.gameStatus = true;
				gamecontroller.tutorialMode = false;
				staticObjectTip2.GetComponent<ObjectTipController>().stopAttraction();
				gameScoreBoard.SetActiveRecursively(true);
				touchAndStopTutorial = false;
			}
		}
	}

    public void ButtonsOnClickListener()
    {
        // Repeats the resume steps from Update along with the force cleanup from phase_13, then
        // hides both tips and the panel. Clearing tutorialStatus makes any pending phase Invoke
        // return without acting, and the PlayerPrefs flag is the same one phase_12 sets.
        gesture.SetActiveRecursively(false);      
        fingerPoint.SetActiveRecursively(false);
        gamecontroller.ballonController.cleanManForce();
        gamecontroller.soundManager.soundFingerEffectDeActive();
        forceStatus = false;
        gamecontroller.UnLockBallon();
        gamecontroller.gameStatus = true;
        gamecontroller.tutorialMode = false;
        staticObjectTip2.GetComponent<ObjectTipController>().stopAttraction();
        gameScoreBoard.SetActiveRecursively(true);
        touchAndStopTutorial = false;
       
        staticObjectTip2.SetActiveRecursively(false);
        staticObjectTip.SetActiveRecursively(false);
        tutorialPanel.SetActiveRecursively(false);
        print("Tutorial skipped");
        tutorialStatus = false;
        PlayerPrefs.SetInt("tutorial_showed", 1);
    }
}
