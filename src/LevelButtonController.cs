/*
 * Sets up one level-select button from a VO_LevelObject. LevelButtonActive fills the number label,
 * lock state and stars, and for unlocked levels it points the Gui's UIButtonMessage at the
 * MainMenuController object found by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelButtonController : MonoBehaviour {

	VO_LevelObject vo;
	public MainMenuController menuController;
	public GameObject Gui;
	public UISprite lockImage;
	public UILabel label;
	public UIButton button;
	public bool levelStatus;
	public List<UISprite> stars = new List<UISprite> ();
	public List<UISprite> starsBallons = new List<UISprite> ();

	
	public void LevelButtonActive(VO_LevelObject _vo){

		menuController = GameObject.Find ("MainMenuController").transform.GetComponent<MainMenuController> ();

		vo = _vo;
		// levelId is zero-based, so id 0 is shown as "1".
		label.text =(vo.levelId + 1).ToString();
		levelStatus = vo.unlocked;
		lockImage.enabled = !vo.unlocked;
		button.enabled = vo.unlocked;
		
		transform.name = "level_button_" + vo.levelId;
		button.transform.name = "level_button_" + vo.levelId;
		
		// Every star is reset to off first, so stars from an earlier call don't persist. Then the
		// first activeStar stars are lit: activeStar 2 lights stars[0] and stars[1].
		foreach (UISprite s in stars){
			s.spriteName = "ui_star_off";
		}
		
		for(var i = 0; i <= vo.activeStar - 1 ; i++){
			stars[i].spriteName = "ui_star_on";
		}
		
		if (vo.unlocked) {
			Gui.transform.GetComponent<UIButtonMessage>().target = menuController.transform.gameObject;
		}
		else{
			// Locked levels hide their stars and balloons entirely and dim the label to a
			// translucent grey.
			foreach(UISprite s in stars) {s.transform.gameObject.SetActiveRecursively(false);}
			foreach(UISprite s in starsBallons) {s.transform.gameObject.SetActiveRecursively(false);}
			label.color = new Color(232f/255f,232f/255f,232f/255f,100f/255f);
		}
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
