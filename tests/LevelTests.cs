/*
 * Drives level scenes through the entry points the engine itself uses: scene loads, touches, keys,
 * trigger and collision messages sent to named objects, and UI button clicks. After each action,
 * the tests check game state, sprite names, saved progress, ad counts and the analytics lines
 * written to the console. Each test first pushes play time forward with Player.Run or
 * Player.Frame, then sends an event, then runs time again so the scripts can react before anything
 * is asserted. The helpers (Star, Land, Hit, Push, Click, Key) all work on the same scene objects,
 * which they find by name. The fail, daily-ad, tutorial and star counts are kept in PlayerPrefs,
 * so they carry from one scene load to the next within a test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The level jobs J13 to J24, each started where Unity starts it: the scene's Start, a
/// touch, a key, a trigger or collision message, a button click.</summary>
public class LevelTests
{
	/// <summary>
	/// xUnit makes a new instance for every Fact, so this runs before each test. Clearing the touch
	/// list, releasing the mouse and lowering the banner flag keeps a held finger or a shown banner
	/// from one test out of the next.
	/// </summary>
	public LevelTests()
	{
		Play.Fresh();
		Input.touches.Clear();
		Input.SetMouseButton(0, false);
		AdMobAndroid.bannerShown = false;
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	/// <summary>
	/// GameObject.Find returns null for missing or inactive objects, so Shown means "present and
	/// active". Sprite throws instead when the object is gone.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	static string Sprite(string name) { return Find(name).GetComponent<UISprite>().spriteName; }
	static int Ads { get { return AdMobAndroid.displayed; } }
	/// <summary>
	/// PlayerPrefs key for the daily interstitial count. It is the UTC date in the current
	/// culture's short format, so the J24 tests read and write the same key the game uses only if
	/// both build it this way.
	/// </summary>
	static string Today { get { return DateTime.UtcNow.ToShortDateString(); } }

	/// <summary>A balloon part touches star N (the trigger message of the star's body).</summary>
	static void Star(int n, string part = "__ballon_top")
	{
		// The message goes to the child "starBody", not to the star root, and it carries the
		// balloon part's collider as the trigger argument. The default part is the balloon top.
		Find("star_" + n).transform.Find("starBody").gameObject.SendMessage("OnTriggerEnter", Find(part).collider);
	}
	/// <summary>The balloon bottom lands on the end pad.</summary>
	static void Land()
	{
		// The collision is delivered to the end pad, with the balloon bottom as the other
		// collider.
		Find("endPoint").SendMessage("OnCollisionEnter", new Collision { collider = Find("_ballon_bottom").collider });
	}
	/// <summary>A hazard (a sprite on the "killer" layer) at a place.</summary>
	static GameObject Spike(Vector3 position)
	{
		GameObject spike = Scenes.Obj("spike", null);
		// The hazard is recognised by its layer, looked up by name, not by its object name.
		spike.layer = LayerMask.NameToLayer("killer");
		spike.transform.position = position;
		// The BoxCollider gives Hit a collider to pass. The tk2dSprite gives J21 a colour to watch
		// while the hint flashes.
		spike.AddComponent<BoxCollider>();
		spike.AddComponent<tk2dSprite>();
		return spike;
	}
	/// <summary>A hazard touches a part of the balloon (top, bottom or a rope).</summary>
	static void Hit(string part)
	{
		// Each call makes a fresh spike at the origin. The collision is sent to the balloon part,
		// with the spike as the other side.
		Find(part).SendMessage("OnCollisionEnter", new Collision { collider = Spike(Vector3.zero).collider });
	}
	/// <summary>
	/// One frame of 1/60 s lets the scripts read the key press.
	/// </summary>
	static void Key(KeyCode key) { Input.keysDown.Add(key); Player.Frame(1f / 60); }
	static void Click(string button, float seconds) { Scenes.Click(button); Player.Run(seconds); }
	/// <summary>What the scripts write to the console meanwhile (the analytics bridge writes there).</summary>
	static string Console(Action action)
	{
		// This method is itself called Console, so the system class has to be named in full. The
		// finally block puts the old writer back even when the action throws, so a failed
		// assertion does not leave later output captured.
		TextWriter old = System.Console.Out;
		var log = new StringWriter();
		System.Console.SetOut(log);
		try { action(); } finally { System.Console.SetOut(old); }
		return log.ToString();
	}

	// J13 Level start

	[Fact]
	public void J13_StartReadsThemeAndLevelFromTheSceneNameAndPlacesTheBalloonOnTheStartPad()
	{
		Play.Menu();
		GameController gc = null;
		// gc is assigned inside the lambda so that the scene's startup output lands in the
		// captured log.
		string log = Console(() => gc = Play.Level("theme02_level05"));
		// The scene name's numbers are one-based and the controller's are zero-based:
		// "theme02_level05" gives theme 1 and level 4, and the analytics line below uses the same
		// 1_4.
		Assert.Equal(1, gc.currentTheme);
		Assert.Equal(4, gc.currentLevel);
		Assert.True(gc.gameStatus);
		Assert.False(gc.tutorialMode);
		Assert.Equal(new Vector3(0, 2, 0), Find("Ballon").transform.position);
		for (int i = 1; i <= 5; i++) Assert.Equal("ui_star_off", Sprite("board_star_" + i));
		Assert.Equal("point_finish", Find("endPoint").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.False(gc.finishPanel.activeSelf);
		Assert.True(AdMobAndroid.bannerShown);
		Assert.Contains("trackScreen(Level_Load_1_4)", log);
	}

	[Fact]
	public void J13_TheBannerStaysOffInTheFirstThreeLevelsOfTheme0()
	{
		// "theme01_level03" is theme 0, level index 2. Indices 0 to 2 keep the banner off, and
		// index 3 (level04) turns it on.
		Play.Level("theme01_level03");
		Assert.False(AdMobAndroid.bannerShown);
		Play.Level("theme01_level04");
		Assert.True(AdMobAndroid.bannerShown);
	}

	// J14 Steering

	[Fact]
	public void J14_ATouchBlowsGasAndPushesTheBalloonAwayFromTheFinger()
	{
		GameController gc = Play.Level("theme01_level05");
		// Two seconds of play pass before the touch.
		Player.Run(2);
		Transform top = Find("__ballon_top").transform;
		// Touch is a struct, so every phase change below has to be written back into
		// Input.touches[0] to be seen. The mouse position and button mirror the touch.
		var touch = new Touch { fingerId = 3, position = new Vector2(600, 240), phase = TouchPhase.Began };
		Input.touches.Add(touch);
		Input.mousePosition = new Vector3(600, 240, 0);
		Input.SetMouseButton(0, true);
		Player.Frame(1f / 60);
		GameObject gas = Find("GasLeak(Clone)");
		// The finger is at screen x 600, and the gas leak appears more than 3 units to the right
		// of the top.
		Assert.True(gas.transform.position.x > top.position.x + 3);
		Assert.True(gc.soundManager.finger.isPlaying);

		touch.phase = TouchPhase.Moved;
		Input.touches[0] = touch;
		Player.Run(0.5f);
		// Pushing away from a finger on the right gives a leftward velocity, and the eye shifts
		// left to match.
		Assert.True(top.rigidbody.velocity.x < -1);
		Assert.True(gc.ballonController.BallonTop.GetComponent<BallonTopController>().eye.transform.localPosition.x < -0.05f);

		touch.phase = TouchPhase.Ended;
		Input.touches[0] = touch;
		Player.Frame(1f / 60);
		Input.touches.Clear();
		Input.SetMouseButton(0, false);
		// Ending the touch removes the gas clone and stops the finger sound in the same frame.
		Assert.False(Shown("GasLeak(Clone)"));
		Assert.False(gc.soundManager.finger.isPlaying);

		// The top sits at z -1, but the rope line's first point is flattened to z 0.
		top.position = new Vector3(3, 4, -1);
		Player.Frame(1f / 60);
		Assert.Equal(new Vector3(3, 4, 0), gc.ballonController.line_renderers[0].positions[0]);
	}

	[Fact]
	public void J14_ATouchOnThePauseButtonGivesNoPush()
	{
		Play.Level("theme01_level05");
		Player.Run(2);
		// The point (760, 456) lies over Button_Pause. The change in velocity is zero to three
		// decimals there, while an open point gives more than 1.
		Assert.Equal(0, Push(new Vector2(760, 456)).magnitude, 3); // over Button_Pause
		Assert.True(Push(new Vector2(600, 240)).magnitude > 1);
	}

	/// <summary>How much a half-second touch at a screen point changes the balloon top's velocity.</summary>
	static Vector3 Push(Vector2 at)
	{
		// Returns the velocity after minus the velocity before, so it measures the change over the
		// whole touch, not the push force itself.
		Rigidbody top = Find("__ballon_top").rigidbody;
		Vector3 before = top.velocity;
		var touch = new Touch { fingerId = 1, position = at, phase = TouchPhase.Began };
		Input.touches.Add(touch);
		Input.mousePosition = at;
		Input.SetMouseButton(0, true);
		Player.Frame(1f / 60);
		touch.phase = TouchPhase.Moved;
		Input.touches[0] = touch;
		Player.Run(0.5f);
		touch.phase = TouchPhase.Ended;
		Input.touches[0] = touch;
		Player.Frame(1f / 60);
		// Clearing the touches and releasing the mouse lets a second Push start from no input.
		Input.touches.Clear();
		Input.SetMouseButton(0, false);
		return top.velocity - before;
	}

	// J15 Stars

	[Fact]
	public void J15_CollectedStarsLightTheBoardFromTheLeftAndFlyOff()
	{
		// The scene is loaded directly, and star 1's animate flag is turned off before the first
		// frame runs.
		Application.LoadLevel("theme01_level05");
		Find("star_1").transform.Find("starBody").GetComponent<LevelStarObject>().animate = false;
		Player.Run(0.1f);
		// Star 3 is touched by the bottom, then by the top. The bottom touch already plays the
		// star's sound, yet only one board slot is lit after both touches.
		Star(3, "_ballon_bottom");
		Assert.True(Find("star_3").GetComponentsInChildren<AudioSource>()[0].isPlaying);
		Star(3);
		// Board slots fill from the left in the order stars are taken, whatever their numbers:
		// star 3 lights slot 1, and star 1 later lights slot 2.
		Assert.Equal("ui_star_on", Sprite("board_star_1"));
		Assert.Equal("ui_star_off", Sprite("board_star_2"));
		Player.Run(1);
		Assert.False(Shown("star_3"));
		Star(1);
		Assert.Equal("ui_star_on", Sprite("board_star_2"));
		Assert.True(Find("star_1").GetComponentsInChildren<AudioSource>()[0].isPlaying);
	}

	// J16 Checkpoints and respawn

	[Fact]
	public void J16_ReplayRespawnsAtTheCheckpointWithTheStarsTakenAfterItAndResetsThePads()
	{
		Play.Level("theme01_level05");
		Player.Run(1);
		// Leaving the start trigger lights the start pad within 1.6 s. The replay in the helper
		// turns it back to "start_table".
		Find("startTrigger").SendMessage("OnTriggerExit", Find("_ballon_bottom").collider);
		Player.Run(1.6f);
		Assert.Equal("start_table_on", Find("startPoint").GetComponent<tk2dSprite>().CurrentSprite.name);
		StarsCheckpointHazardReplay();
		Assert.Equal("start_table", Find("startPoint").GetComponent<tk2dSprite>().CurrentSprite.name);
	}

	/// <summary>Star 1, checkpoint 1, star 2, a hazard, Replay: the balloon is back at checkpoint 1
	/// with star 1 kept on the board and star 2 back in its place.</summary>
	static void StarsCheckpointHazardReplay()
	{
		Star(1);
		// The checkpoint object is named "1". Its trigger takes the balloon bottom.
		Find("1").SendMessage("OnTriggerEnter", Find("_ballon_bottom").collider);
		Star(2);
		Player.Run(1);
		Hit("_ballon_bottom");
		Player.Run(1);
		Click("Button_Replay", 0.5f);

		// The checkpoint respawn point is (10, 2, 0). Star 1, taken before the checkpoint, stays
		// gone. Star 2, taken after it, goes back to (4, 3, 0) and its board slot goes dark.
		Assert.Equal(new Vector3(10, 2, 0), Find("Ballon").transform.position);
		Assert.False(Shown("star_1"));
		Assert.Equal(new Vector3(4, 3, 0), Find("star_2").transform.position);
		Assert.Equal("ui_star_on", Sprite("board_star_1"));
		Assert.Equal("ui_star_off", Sprite("board_star_2"));
	}

	[Fact]
	public void J16_AfterAReplayFromTheStartACheckpointCountsAgain()
	{
		Play.Level("theme01_level05");
		Player.Run(1);
		// The checkpoint is reached and the level finished, then a replay starts from the start.
		// The helper must see checkpoint 1 work again after this.
		Find("1").SendMessage("OnTriggerEnter", Find("_ballon_bottom").collider);
		Land();
		Player.Run(3);
		Click("Button_Replay", 0.5f);
		StarsCheckpointHazardReplay();
	}

	// J17 Level success

	[Fact]
	public void J17_LandingSavesTheStarsOpensTheNextLevelAndNextLoadsIt()
	{
		Play.Menu();
		GameController gc = Play.Level("theme01_level05");
		Player.Run(3.5f);
		// The ad count is read just before landing, so only an ad from the finish is counted.
		int ads = Ads;
		Star(1);
		Star(2);
		string log = Console(() => { Land(); Player.Run(1.5f); });
		Assert.True(gc.successTitleLabel.activeSelf);
		Assert.False(gc.failTitleLabel.activeSelf);
		Assert.Equal("ui_star_on", Sprite("finish_star_2"));
		Assert.Equal("ui_star_off", Sprite("finish_star_3"));
		// "theme01_level05" is theme 0, index 4. Its two stars are saved, and index 5 (level06) is
		// unlocked.
		Assert.Equal(2, ThemeLevelManager.getStar(0, 4));
		Assert.True(ThemeLevelManager.GetAllLevels(0)[5].unlocked);
		Assert.Equal(ads + 1, Ads);
		Assert.Contains("trackScreen(Level_Success_0_4)", log);

		// A hazard touching the balloon after the level ended changes nothing.
		Hit("__ballon_top");
		Player.Run(1);
		Assert.False(gc.failTitleLabel.activeSelf);
		Assert.False(gc.levelFailed);

		Click("Button_Next", 1.5f);
		Assert.Equal("theme01_level06", Application.loadedLevelName);
	}

	[Fact]
	public void J17_TheLastLevelOfTheme0OpensTheNextWorldAndNextGoesToItInTheMenu()
	{
		// Level 24 is index 23, the last of theme 0. Finishing it opens theme 1, and Next goes to
		// the menu's theme selection instead of a level.
		Play.Level("theme01_level24");
		Land();
		Player.Run(1);
		Assert.True(ThemeLevelManager.GetThemeStatus(1));
		Click("Button_Next", 1.5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(MainMenuController.EScreenState.themeSelection, Find("MainMenuController").GetComponent<MainMenuController>().screenState);
	}

	[Fact]
	public void J17_Theme1OpensWhenSavedAndCollectedStarsReach60()
	{
		ThemeLevelManager.init(false);
		// Indices 2 to 12 get 5 stars each (55), and index 13 gets 3, for a saved total of 58.
		// Index 1, the level played here, is left unset.
		for (int l = 2; l < 14; l++) ThemeLevelManager.setStar(0, l, l < 13 ? 5 : 3);
		GameController gc = Play.Level("theme01_level02");
		Star(1);
		Land();
		// 58 plus one star is 59, below 60, so theme 1 stays locked.
		Player.Run(1);
		Assert.False(gc.themeUnlockedPanel.activeSelf);
		Assert.False(ThemeLevelManager.GetThemeStatus(1));

		// A replay with the same star counts the level once.
		Click("Button_Replay", 0.5f);
		Star(1);
		Land();
		Player.Run(1);
		// A replay with the same single star still gives 59. The level counts by its best result,
		// not by adding each play.
		Assert.False(ThemeLevelManager.GetThemeStatus(1));

		Click("Button_Replay", 0.5f);
		Star(1);
		Star(2);
		Land();
		Player.Run(1);
		// Two stars bring the level to 2, for 58 + 2 = 60, so theme 1 opens with its panel. Theme
		// 2 stays locked.
		Assert.True(gc.themeUnlockedPanel.activeSelf);
		Assert.True(ThemeLevelManager.GetThemeStatus(1));
		Assert.False(ThemeLevelManager.GetThemeStatus(2));
		// Closing the unlock panel reveals the success panel under it.
		Click("button_unlockedkapat", 1);
		Assert.True(gc.successTitleLabel.activeSelf);
	}

	[Fact]
	public void J17_TheAllLevelsPanelShowsOncePerTheme()
	{
		ThemeLevelManager.init(false);
		// With all 24 levels of theme 0 unlocked, the first finish shows the all-levels panel and
		// opens theme 1.
		for (int l = 0; l < 24; l++) ThemeLevelManager.UnlockLevel(0, l);
		GameController gc = Play.Level("theme01_level05");
		Land();
		Player.Run(1);
		Assert.True(gc.allLevelsFinishedPanel.activeSelf);
		Assert.True(ThemeLevelManager.GetThemeStatus(1));
		Click("button_alllevelsFinished", 1);
		Assert.True(gc.successTitleLabel.activeSelf);

		Click("Button_Replay", 0.5f);
		// A second finish in the same theme shows only the success panel.
		Land();
		Player.Run(1);
		Assert.False(gc.allLevelsFinishedPanel.activeSelf);
		Assert.True(gc.successTitleLabel.activeSelf);
	}

	[Fact]
	public void J17_TheGameOverPanelShowsOnlyTheFirstTimeTheLastLevelIsFinished()
	{
		// "theme03_level20" is theme 2, index 19. The first finish saves its 1 star and shows the
		// game-over panel, whose button leads to the menu.
		GameController gc = Play.Level("theme03_level20");
		Star(1);
		Land();
		Player.Run(1);
		Assert.True(gc.gameOverPanel.activeSelf);
		Assert.Equal(1, ThemeLevelManager.getStar(2, 19));
		Click("button_gameover", 0.5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		gc = Play.Level("theme03_level20");
		Star(1);
		Star(2);
		Land();
		Player.Run(1);
		// The second finish raises the saved stars to 2 but shows the plain success panel.
		Assert.False(gc.gameOverPanel.activeSelf);
		Assert.True(gc.successTitleLabel.activeSelf);
		Assert.Equal(2, ThemeLevelManager.getStar(2, 19));
	}

	// J18 Level fail

	[Fact]
	public void J18_AHazardOnARopeKillsTheBalloonAndOpensTheFailPanelOnce()
	{
		Play.Menu();
		GameController gc = Play.Level("theme01_level05");
		Player.Run(3.5f);
		int ads = Ads;
		// A hit on a rope removes that rope, plays the "die" face clip and opens the fail panel
		// without Next. It also slows time to 0.001, shows one ad and logs Level_Fail_0_4.
		string log = Console(() => { Hit("left_rope"); Player.Run(1); });
		Assert.False(gc.gameStatus);
		Assert.False(Shown("left_rope"));
		Assert.Equal("die", gc.ballonController.BallonTop.GetComponent<BallonTopController>().faceAnimation.CurrentClip.name);
		Assert.True(gc.failTitleLabel.activeSelf);
		Assert.Equal("new_you_lose", gc.finishPanelTitleSprite.spriteName);
		Assert.False(Shown("Button_Next"));
		Assert.True(Shown("Button_Replay"));
		Assert.Equal(0.001f, Time.timeScale);
		Assert.Equal(ads + 1, Ads);
		Assert.Contains("trackScreen(Level_Fail_0_4)", log);

		// A second hazard while the fail panel is open is no second fail.
		Hit("__ballon_top");
		Player.Run(1);
		// After the second hit the fail counter is still 1 and no further ad is shown.
		Assert.Equal(1, PlayerPrefs.GetInt("oyunsayi"));
		Assert.Equal(ads + 1, Ads);
	}

	[Fact]
	public void J18_FailsShowAnInterstitialAtCounts0_3_6AndNeverInTheFirstThreeLevels()
	{
		Play.Menu();
		var shown = new List<bool>();
		// Three fails in index 2 (level03), then seven in index 4 (level05). That gives ten
		// entries in shown.
		foreach (var level in new[] { Tuple.Create("theme01_level03", 3), Tuple.Create("theme01_level05", 7) })
		{
			Play.Level(level.Item1);
			Player.Run(0.5f);
			for (int i = 0; i < level.Item2; i++)
			{
				int ads = Ads;
				Hit("__ballon_top");
				Player.Run(0.9f);
				shown.Add(Ads > ads);
				Click("Button_Replay", 0.4f);
			}
			// The first three levels leave the fail count alone.
			Assert.Equal(shown.Count == 3 ? 0 : 7, PlayerPrefs.GetInt("oyunsayi"));
		}
		// The first three entries come from level03 and are all false. In level05 the counter
		// reads 0, 3 and 6 at the fourth, seventh and tenth fails, which are the three true
		// entries.
		Assert.Equal(new[] { false, false, false, true, false, false, true, false, false, true }, shown.ToArray());
	}

	// J19 In-level buttons

	[Fact]
	public void J19_ThePauseButtonOffersSoundAndTracksAndNextResumes()
	{
		GameController gc = Play.Level("theme01_level05");
		Click("Button_Pause", 0.1f);
		Assert.True(gc.pauseTitleLabel.activeSelf);
		Assert.Equal("new_pause_top", gc.finishPanelTitleSprite.spriteName);
		Assert.False(Shown("Button_Pause"));
		Assert.Equal(0.001f, Time.timeScale);

		SoundManager sound = gc.soundManager;
		// The track buttons switch the main loop clip between track_2 and track_1. The sfx button
		// saves 0 under "sfx", and the music button stops the loop.
		Click("Button_NSound", 0);
		Assert.Equal("track_2", sound.mainLoop.clip.name);
		Click("Button_PSound", 0);
		Assert.Equal("track_1", sound.mainLoop.clip.name);
		Click("Button_sfx", 0);
		Assert.Equal("new_ses_off", gc.buttonSfxSprite.spriteName);
		Assert.Equal(0, PlayerPrefs.GetInt("sfx"));
		Click("Button_sound", 0);
		Assert.Equal("new_muzik_off", gc.buttonMusicSprite.spriteName);
		Assert.False(sound.mainLoop.isPlaying);

		// On the pause panel, Next resumes the game at time scale 1. On the success panel below,
		// Next loads the next level instead.
		Click("Button_Next", 0.1f);
		Assert.True(gc.gameStatus);
		Assert.False(gc.finishPanel.activeSelf);
		Assert.True(Shown("Button_Pause"));
		Assert.Equal(1f, Time.timeScale);

		// After a Replay from the pause, Next on the success panel goes on to the next level.
		Click("Button_Pause", 0.1f);
		Click("Button_Replay", 0.5f);
		Land();
		Player.Run(1);
		Click("Button_Next", 1.5f);
		Assert.Equal("theme01_level06", Application.loadedLevelName);
	}

	[Fact]
	public void J19_EscapePausesAndEscapeResumes()
	{
		GameController gc = Play.Level("theme01_level05");
		Player.Run(2);
		Key(KeyCode.Escape);
		Assert.True(gc.pauseTitleLabel.activeSelf);
		Assert.False(gc.gameStatus);
		// While paused the top's rigidbody is kinematic, so it stays still. A second Escape makes
		// it dynamic again.
		Assert.True(gc.ballonTop.rigidbody.isKinematic);
		Key(KeyCode.Escape);
		Assert.False(gc.finishPanel.activeSelf);
		Assert.True(gc.gameStatus);
		Assert.False(gc.ballonTop.rigidbody.isKinematic);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J19_MainMenuAndShowLevelsLeaveForTheMenu()
	{
		Play.Level("theme01_level05");
		Key(KeyCode.Escape);
		Click("Button_MainMenu", 0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Both menu buttons leave time scale at 1 after the pause had lowered it.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(MainMenuController.EScreenState.mainScreen, Find("MainMenuController").GetComponent<MainMenuController>().screenState);

		Play.Level("theme01_level05");
		Key(KeyCode.Escape);
		Click("Button_Show_Levels", 0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(MainMenuController.EScreenState.themeSelection, Find("MainMenuController").GetComponent<MainMenuController>().screenState);
		// A fresh menu load opens on the main screen, so the theme selection chosen by Show Levels
		// does not carry over.
		Assert.Equal(MainMenuController.EScreenState.mainScreen, Play.Menu().screenState);
	}

	// J20 Tutorial

	[Fact]
	public void J20_TheTutorialDemonstratesThePushThenAFinalTapHandsOver()
	{
		// The language is set so the tip texts can be compared as English strings.
		Localization.instance.currentLanguage = "en";
		GameController gc = Play.Level("theme01_level01");
		Assert.True(gc.tutorialMode);
		Assert.False(Shown("GameScoreBoard"));
		// After 12 s the tutorial has moved the balloon itself and shows tip 2. The score board
		// stays hidden for the whole tutorial.
		Player.Run(12);
		Assert.NotEqual(Vector3.zero, gc.ballonTop.rigidbody.velocity);
		Assert.Equal("Touch near the balloon to push it away from your finger", Find("Tip_tutorial_text_2").GetComponent<ObjectTipController>().label.text);

		// At 25 s in total the tutorial is saved as seen, play is halted with a kinematic top, and
		// tip 3 is shown.
		Player.Run(13);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial_showed"));
		Assert.False(gc.gameStatus);
		Assert.True(gc.ballonTop.rigidbody.isKinematic);
		Assert.Equal("Collect the stars and reach the end pad", Find("Tip_tutorial_text_3").GetComponent<ObjectTipController>().label.text);

		// A single mouse press hands control to the player and brings up the score board.
		Input.SetMouseButton(0, true);
		Player.Frame(1f / 60);
		Input.SetMouseButton(0, false);
		Assert.False(gc.tutorialMode);
		Assert.True(gc.gameStatus);
		Assert.False(gc.ballonTop.rigidbody.isKinematic);
		Assert.True(Shown("GameScoreBoard"));
	}

	[Fact]
	public void J20_SkippingSavesTheTutorialAsSeenAndHandsControlBack()
	{
		GameController gc = Play.Level("theme01_level01");
		Player.Run(3);
		Click("Button_SkipTutorial", 0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial_showed"));
		Assert.False(gc.tutorialMode);
		Assert.True(gc.gameStatus);
		Assert.True(Shown("GameScoreBoard"));
		Assert.False(Shown("Tip_tutorial_text_2"));
		// 3 + 22 s passes the 25 s at which the tutorial would halt play. Play keeps running after
		// a skip.
		Player.Run(22);
		Assert.True(gc.gameStatus);

		// The saved flag stops the tutorial on the next load of the same level.
		gc = Play.Level("theme01_level01");
		Assert.False(gc.tutorialMode);
		Assert.False(Shown("Tutorial"));
	}

	[Fact]
	public void J20_SkippingDuringThePushStopsTheFingerSound()
	{
		GameController gc = Play.Level("theme01_level01");
		// At 12 s the demonstrated push is under way, so the finger sound is playing when Skip is
		// pressed.
		Player.Run(12);
		Assert.True(gc.soundManager.finger.isPlaying);
		Click("Button_SkipTutorial", 0.5f);
		Assert.False(gc.soundManager.finger.isPlaying);
	}

	// J21 Obstacle hints

	[Fact]
	public void J21_AHintShowsOncePerKeyFlashesTheHazardsAndShrinksWhenFar()
	{
		Play.Level("theme01_level05");
		// The hazard sits at (6, 2, 0) and the alert hint at (6, 4, 0). One frame lets the new
		// hint start before its trigger is sent.
		GameObject spike = Spike(new Vector3(6, 2, 0));
		ObjectTipController tip = Scenes.Tip("tip_spike", null, new Vector3(6, 4, 0));
		tip.obstacleAlert = true;
		Player.Frame(1f / 60);
		Collider bottom = Find("_ballon_bottom").collider;
		tip.Ttrigger.SendMessage("OnTriggerEnter", bottom);
		Player.Frame(1f / 60);
		// The hazard flashes with green below 0.5, and after 3 s it is back to white with the hint
		// bubble scaled above 9.
		Assert.True(spike.GetComponent<tk2dSprite>().color.g < 0.5f);
		Player.Run(3);
		Assert.Equal(Color.white.g, spike.GetComponent<tk2dSprite>().color.g);
		Assert.True(tip.ballonGO.localScale.x > 9);
		Assert.True(tip.label.enabled);

		// Moving the top 40 units away shrinks the bubble below 0.1. A second trigger with the
		// same key does not show it again.
		Find("__ballon_top").transform.position = new Vector3(40, 2, -1);
		Player.Run(1);
		Assert.True(tip.ballonGO.localScale.x < 0.1f);
		tip.Ttrigger.SendMessage("OnTriggerEnter", bottom);
		Player.Run(1);
		Assert.True(tip.ballonGO.localScale.x < 0.1f);

		// Replay resets the trigger.
		Key(KeyCode.Escape);
		// After a replay the same trigger shows the hint once more.
		Click("Button_Replay", 0.5f);
		tip.Ttrigger.SendMessage("OnTriggerEnter", bottom);
		Player.Run(1);
		Assert.True(tip.ballonGO.localScale.x > 9);

		Play.Level("theme01_level05");
		// A hint without obstacleAlert, never triggered, is not shown. Its object is named "Tip_"
		// plus its key.
		Scenes.Tip("tip_spike", null, new Vector3(6, 4, 0));
		Player.Frame(1f / 60);
		Assert.False(Shown("Tip_tip_spike"));

		// An alert hint in a level with no hazard shows all the same.
		tip = Scenes.Tip("tip_lone", null, new Vector3(6, 4, 0));
		tip.obstacleAlert = true;
		Player.Frame(1f / 60);
		tip.Ttrigger.SendMessage("OnTriggerEnter", Find("_ballon_bottom").collider);
		Player.Run(1);
		Assert.True(tip.label.enabled);
	}

	// J22 Sound

	[Fact]
	public void J22_MusicFadesWithTheKeysAndTheLevelAndDeathPlaysItsSounds()
	{
		GameController gc = Play.Level("theme01_level05");
		SoundManager sound = gc.soundManager;
		Assert.True(sound.mainLoop.isPlaying);
		Player.Run(2);
		// The loop is at 0.6 or more after 2 s. The S key fades it to 0.03 or less within 1 s, and
		// the A key brings it back within 2 s.
		Assert.True(sound.mainLoop.volume >= 0.6f);
		Key(KeyCode.S);
		Player.Run(1);
		Assert.True(sound.mainLoop.volume <= 0.03f);
		Key(KeyCode.A);
		Player.Run(2);
		Assert.True(sound.mainLoop.volume >= 0.6f);

		Hit("right_rope");
		// The death sound starts at the hit. The fail sound follows within a second, as the music
		// fades, and a replay restores the music within 2 s.
		Assert.True(sound.ballonDie.isPlaying);
		Player.Run(1);
		Assert.True(sound.failsesi.isPlaying);
		Assert.True(sound.mainLoop.volume <= 0.03f);
		Click("Button_Replay", 2);
		Assert.True(sound.mainLoop.volume >= 0.6f);
	}

	// J23 Camera

	[Fact]
	public void J23_TheCameraFollowsTheBalloonAndABottomLimitLocksItUntilTheBalloonIsBack()
	{
		GameController gc = Play.Level("theme01_level05");
		Player.Run(2);
		Transform camera = Camera.main.transform, top = gc.ballonTop.transform;
		// The camera keeps the top's x and y with a z offset of -2.
		Assert.True(Vector3.Distance(camera.position, top.position + new Vector3(0, 0, -2)) < 0.1f);

		top.position = new Vector3(top.position.x, -6, -1);
		// With the top at y -6, the bottom limit halts play, holds the camera at y -4 and gives
		// the balloon an upward velocity.
		Find("limit_bottom").SendMessage("OnBecameVisible");
		Player.Run(2);
		Assert.False(gc.gameStatus);
		Assert.True(Mathf.Abs(camera.position.y + 4) < 0.1f);
		Assert.True(top.rigidbody.velocity.y > 0);

		// Back at y -3, play resumes within one frame and the camera follows down to -3.
		top.position = new Vector3(top.position.x, -3, -1);
		Player.Frame(1f / 60);
		Assert.True(gc.gameStatus);
		Player.Run(2);
		Assert.True(Mathf.Abs(camera.position.y + 3) < 0.1f);
	}

	[Fact]
	public void J23_InATheme3LevelTheSecondBackgroundFollowsTheBalloon()
	{
		// In this theme03 scene, backGround_2 moves up toward a top at y 4 while backGround_1
		// stays at the origin.
		GameController gc = Play.Level("theme03_level02");
		gc.ballonTop.transform.position = new Vector3(6, 4, -1);
		Player.Run(2);
		Assert.True(Find("backGround_2").transform.position.y > 3);
		Assert.Equal(Vector3.zero, Find("backGround_1").transform.position);
	}

	// J24 Ads and analytics

	[Fact]
	public void J24_TheMenuAdvertShowsAnInterstitialAndTheNextIsCached()
	{
		int ads = Ads;
		Play.Menu();
		Assert.Equal(ads + 1, Ads);
		// Loading the menu shows one interstitial and stores 1 as today's count. The next
		// interstitial is only ready after 3 s of play.
		Assert.Equal(1, PlayerPrefs.GetInt(Today));
		Assert.False(AdMobAndroid.isInterstitalReady());
		Player.Run(3);
		Assert.True(AdMobAndroid.isInterstitalReady());
	}

	[Fact]
	public void J24_TheDailyLimitStopsInterstitials()
	{
		// With today's count already at the limit, neither the menu nor a level finish shows an
		// ad, and the count does not rise past the limit.
		PlayerPrefs.SetInt(Today, WebSettings.interstitialDailyLimit);
		int ads = Ads;
		Play.Menu();
		Play.Level("theme01_level05");
		Player.Run(3.5f);
		Land();
		Player.Run(1);
		Assert.Equal(ads, Ads);
		Assert.Equal(WebSettings.interstitialDailyLimit, PlayerPrefs.GetInt(Today));
	}

	[Fact]
	public void J24_TheSecondaryNetworkShowsWhenThePrimaryHasNothing()
	{
		string primary = WebSettings.interstitialPrimary, secondary = WebSettings.interstitialSecondary;
		// The network names are static settings. The finally block puts back the saved values so a
		// failed assertion cannot carry the swap into later tests.
		WebSettings.interstitialPrimary = "chartboost";
		WebSettings.interstitialSecondary = "admob";
		try
		{
			int ads = Ads;
			Play.Menu();
			Assert.Equal(ads + 1, Ads);
		}
		finally
		{
			WebSettings.interstitialPrimary = primary;
			WebSettings.interstitialSecondary = secondary;
		}
	}
}
