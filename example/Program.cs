// The start: plays the menu and the first level through the game's scripts, as Unity would, and
// prints what the scripts computed. Progress is kept in balloon.prefs in the working folder.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Install must come before the first LoadLevel, because it sets the scene loader that
		// turns a scene name into objects and the file that PlayerPrefs reads and writes.
		Scenes.Install(Path.Combine(Directory.GetCurrentDirectory(), "balloon.prefs"));
		Application.LoadLevel("MainMenu");
		// Time is advanced after each load or click so that the scripts started by that step can
		// run before their state is read.
		Player.Run(0.5f);
		var menu = GameObject.Find("MainMenuController").GetComponent<MainMenuController>();
		Say("Menu started: screen " + menu.screenState + ", launch " + PlayerPrefs.GetInt("PlayCount") + ", language " + PlayerPrefs.GetString("Lang"));

		Scenes.Click("Button_Play");
		Player.Run(0.5f);
		Say("Play: screen " + menu.screenState);
		Scenes.Click("World_1");
		Player.Run(0.5f);
		Say("World_1: screen " + menu.screenState + ", level buttons:");
		ShowLevelButtons();

		// The click goes to the prefab's Gui child, which holds the UIButtonMessage for
		// LevelButtonsOnClickListener; the button's root object has no click receiver.
		Scenes.Click(GameObject.Find("level_button_0").GetComponent<LevelButtonController>().Gui);
		Player.Run(1f);
		var gc = GameObject.Find("GameController").GetComponent<GameController>();
		Say("Level started: scene " + Application.loadedLevelName + ", theme " + gc.currentTheme + ", level " + gc.currentLevel + ", playing " + gc.gameStatus);
		// Scenes.BuildLevel builds the tutorial only for theme01_level01, so on any other level
		// this branch finds no skip button to click.
		if (gc.tutorialMode)
		{
			Scenes.Click("Button_SkipTutorial");
			Player.Run(0.5f);
			Say("Tutorial skipped: tutorial mode " + gc.tutorialMode + ", seen " + PlayerPrefs.GetInt("tutorial_showed"));
		}

		GameObject top = GameObject.Find("__ballon_top");
		// No physics runs to bring the balloon to the star, so the touch is simulated by sending
		// OnTriggerEnter to the star's trigger body, with the balloon top's collider as the other
		// party.
		GameObject.Find("star_1").transform.Find("starBody").gameObject.SendMessage("OnTriggerEnter", top.collider);
		Player.Run(2f);
		Say("Star collected: board star 1 is " + GameObject.Find("board_star_1").GetComponent<UISprite>().spriteName + ", star_1 shown " + (GameObject.Find("star_1") != null));

		GameObject bottom = GameObject.Find("_ballon_bottom");
		// The same applies to the end pad, except that it takes a collision message, and the
		// Collision carries the balloon bottom's collider.
		GameObject.Find("endPoint").SendMessage("OnCollisionEnter", new Collision { collider = bottom.collider });
		Player.Run(2f);
		Say("End pad reached: finish panel shown " + gc.finishPanel.activeSelf + ", success title shown " + gc.successTitleLabel.activeSelf);
		// Theme and level indexes start at 0: getStar(0, 0) is the first level of the first world,
		// and GetAllLevels(0)[1] is its second level.
		Say("Saved: stars of level 1 = " + ThemeLevelManager.getStar(0, 0) + ", level 2 open = " + ThemeLevelManager.GetAllLevels(0)[1].unlocked);

		Scenes.Click("Button_MainMenu");
		Player.Run(1f);
		Say("Main Menu: scene " + Application.loadedLevelName);
		Scenes.Click("Button_Play");
		Player.Run(0.5f);
		Scenes.Click("World_1");
		Player.Run(0.5f);
		Say("World_1 again, level buttons:");
		ShowLevelButtons();
	}

	static void ShowLevelButtons()
	{
		foreach (LevelButtonController b in UnityEngine.Object.FindObjectsOfType(typeof(LevelButtonController)).Cast<LevelButtonController>().Take(4))
			Say("  " + b.label.text + (b.lockImage.enabled ? " locked" : " open") + ", stars " + b.stars.Count(s => s.spriteName == "ui_star_on"));
	}

	static void Say(string text) { Console.WriteLine(">> " + text); }
}
