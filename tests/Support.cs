using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game afresh for a test: a new player, prefs in memory, the given scene loaded.</summary>
public static class Play
{
	public static void Fresh()
	{
		Scenes.Install(null);
		PlayerPrefs.DeleteAll();
		Application.systemLanguage = SystemLanguage.English;
	}

	public static MainMenuController Menu()
	{
		Application.LoadLevel("MainMenu");
		Player.Run(0.1f);
		return GameObject.Find("MainMenuController").GetComponent<MainMenuController>();
	}

	public static GameController Level(string scene)
	{
		Application.LoadLevel(scene);
		Player.Run(0.1f);
		return GameObject.Find("GameController").GetComponent<GameController>();
	}
}
