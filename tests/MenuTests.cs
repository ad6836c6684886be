/*
 * Drives the main-menu scene and its helper scripts through a simulated player. Each test starts
 * from a fresh save set up in the constructor and builds the menu with Play.Menu or from hand-made
 * objects. It then clicks named objects, presses keys, sets input and advances time with
 * Player.Frame and Player.Run, and finally reads PlayerPrefs, screen state, sprite names and
 * positions. The static helpers at the top read the menu's visible state in compact form. Pager,
 * Button, Release, Printed and MenuBalloon build or drive the separate pieces used by the later
 * jobs. PlayerPrefs, Application, Input and the advert counter are static and shared between
 * tests, so counts are compared against a value captured earlier in the same test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main-menu jobs J1 to J12, run through the game's scripts as the "MainMenu" scene joins them.</summary>
public class MenuTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so this resets the save and the two static
	/// Application records this class reads. Without it, opened URLs and the quit flag would carry
	/// over from an earlier test.
	/// </summary>
	public MenuTests()
	{
		Play.Fresh();
		Application.openedUrls.Clear();
		Application.quitCalled = false;
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	/// <summary>
	/// Queues one key press and runs a single 1/60 s frame, so the scripts see the key as pressed
	/// during that frame.
	/// </summary>
	static void Key(KeyCode key) { Input.keysDown.Add(key); Player.Frame(1 / 60f); }
	static float Alpha(GameObject g) { return g.renderer.material.color.a; }
	/// <summary>
	/// Alpha of the three backdrop layers in the order tex, tex2, tex3; J10 compares these triples
	/// directly.
	/// </summary>
	static float[] Alphas(MainMenuController m) { return new[] { Alpha(m.tex), Alpha(m.tex2), Alpha(m.tex3) }; }
	/// <summary>
	/// Packs the effects sprite, the music sprite and whether the menu's audio is playing into one
	/// string, such as "new_ses_on new_muzik_on True", so that one assertion checks all three.
	/// </summary>
	static string Sound(MainMenuController m) { return m.buttonSfxSprite.spriteName + " " + m.buttonMusicSprite.spriteName + " " + m.audio.isPlaying; }
	static float X(string name) { return Find(name).transform.localPosition.x; }
	/// <summary>A click on an off-centre world centres it: 0.15 s, then a 0.5 s tween.</summary>
	static void Centre(string world) { Scenes.Click(world); Player.Run(0.7f); }
	static LevelButtonController[] LevelButtons()
	{
		// Returns every LevelButtonController in the scene; J4 asserts that entry i carries label
		// i+1, so the tests rely on this array coming back in level order.
		return UnityEngine.Object.FindObjectsOfType(typeof(LevelButtonController)).Cast<LevelButtonController>().ToArray();
	}

	// J1 -------------------------------------------------------------------------------------

	[Fact]
	public void J1_FirstLaunchSeedsProgressSoundLanguageAndCountsTheLaunch()
	{
		// Captured before the menu starts because the advert counter is static and keeps counts
		// from earlier tests; only the difference is checked.
		int ads = AdMobAndroid.displayed;
		var menu = Play.Menu();
		// On a first launch theme 0 level 0 is opened, while theme 0 level 1 and theme 1 stay at
		// zero; the lock icons follow this, and only the first one is hidden.
		Assert.Equal(new[] { 1, 0, 0 }, new[] { "theme_0_0", "theme_0_1", "theme_1" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal(new[] { false, true, true }, menu.themelockIcons.Select(l => l.enabled));
		Assert.Equal("new_ses_on new_muzik_on True", Sound(menu));
		Assert.Equal("en", PlayerPrefs.GetString("Lang"));
		Assert.Equal("Level Failed", Constants.failText);
		Assert.Equal(ads + 1, AdMobAndroid.displayed);
		Assert.False(menu.rateMenu.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayCount"));
		Assert.Equal(MainMenuController.EScreenState.mainScreen, menu.screenState);
		Assert.False(menu.themeScreen.activeSelf);
	}

	[Fact]
	public void J1_AfterAFinishedThemeTheMenuOpensTheWorldsAndCentresThatWorldOnce()
	{
		// With wordFocus set, the menu opens straight on the world list and centres world
		// wordFocusId. Id 2 gives World_3 at 0, and the 560-unit spacing puts World_2 at -560 and
		// World_1 at -1120.
		PlayerPrefs.SetInt("wordFocus", 1);
		PlayerPrefs.SetInt("wordFocusId", 2);
		var menu = Play.Menu();
		Assert.Equal(MainMenuController.EScreenState.themeSelection, menu.screenState);
		Assert.True(menu.themeScreen.activeSelf);
		// 1.3 s leaves time for the centring tween to finish before the positions are read.
		Player.Run(1.3f);
		Assert.Equal(new[] { -1120f, -560f, 0f }, new[] { X("World_1"), X("World_2"), X("World_3") });
		// Both keys are removed once used, so the next launch opens on the main screen again.
		Assert.False(PlayerPrefs.HasKey("wordFocus") || PlayerPrefs.HasKey("wordFocusId"));
	}

	[Fact]
	public void RatePromptOnlyOnLaunchCounts3_7_17_23_33_50UnlessRatedElseTheAdvertCheck()
	{
		// The launch counts at which an unrated player sees the rate prompt.
		int[] promptCounts = { 3, 7, 17, 23, 33, 50 };
		// Every count up to 51 unrated, then the prompt counts once rated.
		foreach (int rated in new[] { 0, 1 })
			foreach (int count in rated == 0 ? Enumerable.Range(0, 52).ToArray() : promptCounts)
			{
				// Each pass starts from a clean save, because the constructor's reset runs only
				// once per test.
				Play.Fresh();
				PlayerPrefs.SetInt("PlayCount", count);
				PlayerPrefs.SetInt("AlreadyRated", rated);
				int ads = AdMobAndroid.displayed;
				var menu = Play.Menu();
				// For example, count 7 with rated 0 expects the prompt and no advert. Count 8, or
				// count 7 with rated 1, expects no prompt and one advert.
				bool prompt = rated == 0 && promptCounts.Contains(count);
				Assert.True(prompt == menu.rateMenu.activeSelf, "launch count " + count + ", rated " + rated);
				Assert.Equal(prompt ? ads : ads + 1, AdMobAndroid.displayed);
				// The stored count is the count before this start, so every start raises it by one
				// whether or not the prompt shows.
				Assert.Equal(count + 1, PlayerPrefs.GetInt("PlayCount"));
			}
	}

	[Fact]
	public void ASavedLanguageWinsOverTheSystemLanguage()
	{
		// The first start has no saved language, so it takes Turkish from the system and saves
		// "tr". The second start, with the system set to German, shows that the saved value wins
		// in PlayerPrefs, Localization, the flag sprite and the fail text.
		Application.systemLanguage = SystemLanguage.Turkish;
		Play.Menu();
		Assert.Equal("tr", PlayerPrefs.GetString("Lang"));
		Application.systemLanguage = SystemLanguage.German;
		var menu = Play.Menu();
		Assert.Equal("tr", PlayerPrefs.GetString("Lang"));
		Assert.Equal("tr", Localization.instance.currentLanguage);
		Assert.Equal("tr", menu.buttonLanguageSprite.spriteName);
		Assert.Equal("Bölüm Başarısız", Constants.failText);
	}

	// J2 -------------------------------------------------------------------------------------

	[Fact]
	public void J2_PlayBackEscapeAndTheExitPrompt()
	{
		var menu = Play.Menu();
		// Play hides the main screen and shows the world list. Escape from World_1's level list
		// goes back one step, to the world list and not to the main screen.
		Scenes.Click("Button_Play");
		Assert.True(menu.themeScreen.activeSelf && !menu.mainScreen.activeSelf);
		Scenes.Click("World_1");
		Key(KeyCode.Escape);
		Assert.Equal(MainMenuController.EScreenState.themeSelection, menu.screenState);
		Scenes.Click("Button_Back");
		Assert.True(menu.mainScreen.activeSelf && !menu.themeScreen.activeSelf);
		// Escape on the main screen opens the exit prompt instead of quitting; only the prompt's
		// yes button calls Application.Quit.
		Key(KeyCode.Escape);
		Assert.True(menu.exitScreen.activeSelf);
		Scenes.Click("Button_exit_no");
		Assert.False(menu.exitScreen.activeSelf);
		Assert.False(Application.quitCalled);
		Key(KeyCode.Escape);
		Scenes.Click("Button_exit_yes");
		Assert.True(Application.quitCalled);
	}

	[Fact]
	public void J2_PlayWhileThePopupIsOpenDoesNothing()
	{
		var menu = Play.Menu();
		// While the language popup is open, the Play button leaves the screen state unchanged;
		// after the popup is closed, the same click goes through.
		Scenes.Click("language_ac");
		Scenes.Click("Button_Play");
		Assert.Equal(MainMenuController.EScreenState.mainScreen, menu.screenState);
		Scenes.Click("language_kapat");
		Scenes.Click("Button_Play");
		Assert.Equal(MainMenuController.EScreenState.themeSelection, menu.screenState);
	}

	// J3 -------------------------------------------------------------------------------------

	[Fact]
	public void J3_ACentredWorldOpensItsLevelsAnOffCentreOneIsCentredALockedOneSaysSo()
	{
		var menu = Play.Menu();
		Scenes.Click("Button_Play");
		// World_1 starts centred, so one click opens its levels and makes theme 0 the current
		// theme.
		Scenes.Click("World_1");
		Assert.True(menu.screenState == MainMenuController.EScreenState.levelSelection && ThemeLevelManager.GetCurrentTheme() == 0);
		Scenes.Click("Button_Back");
		// An off-centre click first moves the row. World_3 reads 1120 right after the click and
		// reaches 0 once 0.7 s has covered the 0.15 s wait and the 0.5 s tween.
		Scenes.Click("World_3");
		Assert.Equal(1120, X("World_3"), 3);
		Player.Run(0.7f);
		Assert.Equal(new[] { -1120f, -560f, 0f }, new[] { X("World_1"), X("World_2"), X("World_3") });
		// Clicking World_3, now centred but locked, shows the second lock message and keeps the
		// world list on screen.
		Scenes.Click("World_3");
		Assert.True(menu.themeMessageContainer2.activeSelf);
		Assert.Equal(MainMenuController.EScreenState.themeSelection, menu.screenState);
		Scenes.Click("theme_themekapat2");
		Assert.False(menu.themeMessageContainer2.activeSelf);
	}

	[Fact]
	public void World2StaysLockedBelow60StarsOfTheFirstThemeAndOpensAt60()
	{
		// Twenty levels at three stars make 60 stars. Lowering the last one to two gives 59, one
		// short of the threshold, so World_2 shows the lock message.
		for (int level = 0; level < 20; level++) PlayerPrefs.SetInt("star_0_" + level, 3);
		PlayerPrefs.SetInt("star_0_19", 2);
		var menu = Play.Menu();
		Scenes.Click("Button_Play");
		Centre("World_2");
		Scenes.Click("World_2");
		Assert.True(menu.themeMessageContainer.activeSelf && !menu.themeUnlockedContainer.activeSelf);
		Assert.False(ThemeLevelManager.GetThemeStatus(1));
		Scenes.Click("theme_themekapat");
		Assert.False(menu.themeMessageContainer.activeSelf);

		// Raising that level back to three reaches exactly 60. The next click unlocks theme 1,
		// opens its first level and shows the unlocked message, and closing the message goes on to
		// theme 1's level list.
		PlayerPrefs.SetInt("star_0_19", 3);
		Scenes.Click("World_2");
		Assert.True(menu.themeUnlockedContainer.activeSelf);
		Assert.True(ThemeLevelManager.GetThemeStatus(1));
		Assert.Equal(1, PlayerPrefs.GetInt("theme_1_0"));
		Scenes.Click("theme_unlockedkapat");
		Assert.False(menu.themeUnlockedContainer.activeSelf);
		Assert.True(menu.screenState == MainMenuController.EScreenState.levelSelection && ThemeLevelManager.GetCurrentTheme() == 1);
	}

	// J4 -------------------------------------------------------------------------------------

	[Fact]
	public void J4_TheLevelListPutsOneButtonPerLevelAtItsGridSlotWithNumberLockAndStars()
	{
		// Level 0 has 5 stars and level 1 has 2. theme_0_1 is opened after the first start has
		// seeded the save, where J1 shows it at 0, so levels 1 and 2 end up open.
		PlayerPrefs.SetInt("star_0_0", 5);
		PlayerPrefs.SetInt("star_0_1", 2);
		Play.Menu();
		PlayerPrefs.SetInt("theme_0_1", 1);
		Scenes.Click("Button_Play");
		Scenes.Click("World_1");
		var slots = Find("LevelPages").GetComponent<LevelGrid>().gridContents;
		LevelButtonController[] buttons = LevelButtons();
		// All 24 levels of the first theme get a button. Each must carry its 1-based number, be
		// locked from the third level on, and sit within 0.01 units of the grid slot with the same
		// index.
		Assert.Equal(24, buttons.Length);
		for (int i = 0; i < 24; i++)
		{
			Assert.Equal((i + 1).ToString(), buttons[i].label.text);
			Assert.Equal(i > 1, buttons[i].lockImage.enabled);
			Assert.True(Vector3.Distance(slots[i].position, buttons[i].transform.position) < 0.01f);
		}
		// Five saved stars light every star of level 1. Two saved stars light the first two of
		// five on level 2, and the locked level 3 shows no stars at all.
		Assert.All(buttons[0].stars, s => Assert.Equal("ui_star_on", s.spriteName));
		Assert.Equal(new[] { "ui_star_on", "ui_star_on", "ui_star_off", "ui_star_off", "ui_star_off" }, buttons[1].stars.Select(s => s.spriteName));
		Assert.True(buttons[1].stars[0].gameObject.activeSelf);
		Assert.False(buttons[2].stars[0].gameObject.activeSelf);

		// One frame after Next, the buttons found are levels 9 to 16, eight per page. The page
		// index is 1-based, so the second page reads 2.
		Scenes.Click("Button_Next_Page");
		Player.Frame(1 / 60f);
		Assert.Equal(Enumerable.Range(9, 8).Select(n => n.ToString()), LevelButtons().Select(b => b.label.text));
		Assert.Equal(2, ThemeLevelManager.levelPageIndex);
		Assert.True(GameObject.Find("Button_Next_Page") != null && GameObject.Find("Button_Prev_Page") != null);
		Scenes.Click("Button_Prev_Page");
		Assert.Equal(1, ThemeLevelManager.levelPageIndex);
	}

	[Fact]
	public void PageButtonsHidePrevOnTheFirstPageAndNextOnTheLast()
	{
		var menu = Play.Menu();
		Scenes.Click("Button_Play");
		Scenes.Click("World_1");
		Assert.False(menu.levelViewPrevButton.activeSelf);
		Assert.True(menu.levelViewNextButton.activeSelf);
		// Swipe the pages to the last one, then open the list again.
		GameObject last = Find("page_3");
		// Holding mPressed while moving page_3 to the origin makes the pager treat the move as a
		// drag; after the release, 0.6 s lets it settle on the third page.
		last.GetComponent<UIDragObject>().mPressed = true;
		last.transform.localPosition = Vector3.zero;
		Player.Frame(1 / 60f);
		last.GetComponent<UIDragObject>().mPressed = false;
		Player.Run(0.6f);
		Scenes.Click("Button_Back");
		Scenes.Click("World_1");
		// The page index survives leaving and reopening the list, and on the last page Prev shows
		// while Next hides.
		Assert.Equal(3, ThemeLevelManager.levelPageIndex);
		Assert.True(menu.levelViewPrevButton.activeSelf);
		Assert.False(menu.levelViewNextButton.activeSelf);
	}

	// J5 -------------------------------------------------------------------------------------

	[Fact]
	public void J5_ALevelButtonLoadsItsSceneOnceEvenWhenClickedAgainWhileLoading()
	{
		var menu = Play.Menu();
		PlayerPrefs.SetInt("theme_0_10", 1);
		Scenes.Click("Button_Play");
		Scenes.Click("World_1");
		int loads = 0;
		Action<string> load = Player.SceneLoader;
		// Wraps the scene loader so that every load request is counted before it is passed on.
		Player.SceneLoader = scene => { loads++; load(scene); };
		GameObject locked = LevelButtons()[1].Gui, open = LevelButtons()[10].Gui;
		// A click on a locked level loads nothing. A click on the open level 11 shows the loading
		// screen at once, and a second click while loading still gives only one load.
		Scenes.Click(locked);
		Player.Frame(1 / 60f);
		Assert.Equal(0, loads);
		Scenes.Click(open);
		Assert.True(menu.loading.activeSelf);
		Scenes.Click(open);
		Player.Frame(1 / 60f);
		Assert.Equal(1, loads);
		// Theme index 0 and level index 10 map to the scene name theme01_level11, with both
		// numbers counted from one.
		Assert.Equal("theme01_level11", Application.loadedLevelName);
	}

	// J6 -------------------------------------------------------------------------------------

	[Fact]
	public void J6_SfxAndMusicButtonsToggleThePrefsSpritesAndMusicAndTheNextStartKeepsThem()
	{
		var menu = Play.Menu();
		// Each button flips its setting: the prefs drop to 0, the sprites switch to their off
		// names and the music stops. The second menu start reads these back, and clicking both
		// buttons again turns them on.
		Scenes.Click("Button_Sfx");
		Scenes.Click("Button_Music");
		Assert.Equal("new_ses_off new_muzik_off False", Sound(menu));
		Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("sfx"), PlayerPrefs.GetInt("music") });

		menu = Play.Menu();
		Assert.Equal("new_ses_off new_muzik_off False", Sound(menu));
		Scenes.Click("Button_Sfx");
		Scenes.Click("Button_Music");
		Assert.Equal("new_ses_on new_muzik_on True", Sound(menu));
		Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("sfx"), PlayerPrefs.GetInt("music") });
	}

	// J7 -------------------------------------------------------------------------------------

	[Fact]
	public void J7_ThePopupMarksTheSavedLanguageAndAChoiceIsSavedFlaggedAndLocalized()
	{
		var menu = Play.Menu();
		// Button_Language and language_ac both open the same popup, and language_kapat closes it.
		Scenes.Click("Button_Language");
		Assert.True(menu.languagePopup.activeSelf);
		Scenes.Click("language_kapat");
		Assert.False(menu.languagePopup.activeSelf);
		Scenes.Click("language_ac");
		// The saved language's back sprite is the green one. Choosing French moves the green back
		// to l_back_fr, turns l_back_en blue, saves "fr" and switches Localization and the flag at
		// once.
		Assert.Equal("new_language_yesil_back", Find("l_back_en").GetComponent<UISprite>().spriteName);
		Scenes.Click("language_fr");
		Assert.Equal("fr", PlayerPrefs.GetString("Lang"));
		Assert.Equal("fr", menu.buttonLanguageSprite.spriteName);
		Assert.Equal(new[] { "new_language_yesil_back", "new_language_mavi_back" }, new[] { "l_back_fr", "l_back_en" }.Select(n => Find(n).GetComponent<UISprite>().spriteName));
		Assert.Equal("fr", Localization.instance.currentLanguage);
		Scenes.Click("language_kapat");

		// Restarting the menu applies the saved language to Constants.failText.
		Play.Menu();
		Assert.Equal("Niveau échoué", Constants.failText);
	}

	// J8 -------------------------------------------------------------------------------------

	[Fact]
	public void J8_RateClosesThePromptForGoodAndMoreOpensTheStoreAndAsksForAnAdvert()
	{
		// A launch count of 3 is one of the prompt counts, so the rate prompt is open on start.
		PlayerPrefs.SetInt("PlayCount", 3);
		var menu = Play.Menu();
		Assert.True(menu.rateMenu.activeSelf);
		// Later only hides the prompt and leaves AlreadyRated at 0. The test reopens the prompt by
		// hand for the Rate button, which hides it, sets AlreadyRated to 1 and opens the store
		// link.
		Scenes.Click("Button_Rate_Later");
		Assert.False(menu.rateMenu.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("AlreadyRated"));
		menu.rateMenu.SetActiveRecursively(true);
		Scenes.Click("Button_Rate");
		Assert.False(menu.rateMenu.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
		Assert.Equal("market://details?id=net.solnozo.balloon", Application.openedUrls.Last());

		// Button_More opens Constants.othersUrl and requests one advert, measured against the
		// counter read just before the click.
		int ads = AdMobAndroid.displayed;
		Scenes.Click("Button_More");
		Assert.Equal(Constants.othersUrl, Application.openedUrls.Last());
		Assert.Equal(ads + 1, AdMobAndroid.displayed);
	}

	// J9 -------------------------------------------------------------------------------------

	[Fact]
	public void J9_SilUnlocksEverythingResetRestartsClearAndQWipeAndQuitArgeReseeds()
	{
		var menu = Play.Menu();
		// Button_Sil deletes PlayCount and sets the theme and level flags, checked here for theme
		// 2, its level 19 and theme 1's level 23.
		Scenes.Click("Button_Sil");
		Assert.False(PlayerPrefs.HasKey("PlayCount"));
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "theme_2", "theme_2_19", "theme_1_23" }.Select(k => PlayerPrefs.GetInt(k)));
		// Button_Reset reloads the scene, so a new controller is found. After 0.1 s it has counted
		// a new launch from the deleted PlayCount and shows theme 2 unlocked.
		Scenes.Click("Button_Reset");
		var restarted = Find("MainMenuController").GetComponent<MainMenuController>();
		Assert.NotSame(menu, restarted);
		Player.Run(0.1f);
		Assert.False(restarted.themelockIcons[2].enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayCount"));

		// Q sets theme_2 back to 0 and quits, while Button_Clear deletes the key entirely and
		// quits. The flag is set again in between so that the HasKey check reflects the Clear
		// button.
		Key(KeyCode.Q);
		Assert.Equal(0, PlayerPrefs.GetInt("theme_2"));
		Assert.True(Application.quitCalled);
		Application.quitCalled = false;
		PlayerPrefs.SetInt("theme_2", 1);
		Scenes.Click("Button_Clear");
		Assert.False(PlayerPrefs.HasKey("theme_2"));
		Assert.True(Application.quitCalled);

		PlayerPrefs.SetInt("star_0_0", 3);
		// Adding an Arge component wipes the save within one frame and then seeds it again, so the
		// star data is gone and theme_0_0 is open.
		new GameObject("Arge").AddComponent<Arge>();
		Player.Frame(1 / 60f);
		Assert.False(PlayerPrefs.HasKey("star_0_0"));
		Assert.Equal(1, PlayerPrefs.GetInt("theme_0_0"));
	}

	// J10 ------------------------------------------------------------------------------------

	[Fact]
	public void J10_TheBackdropFadesWithTheFirstWorldsDistanceAndWithTheSliderValue()
	{
		var menu = Play.Menu();
		Scenes.Click("Button_Play");
		// One frame after Play, the first world sits at 0 and only tex is opaque.
		Player.Frame(1 / 60f);
		Assert.Equal(new[] { 1f, 0f, 0f }, Alphas(menu));
		// Moving World_1 by half the 560 spacing, to -280, splits the backdrop evenly between tex
		// and tex2. At -840, one and a half spacings, the split moves to tex2 and tex3.
		Find("World_1").transform.localPosition = new Vector3(-280, 0, 0);
		Player.Frame(1 / 60f);
		Assert.Equal(new[] { 0.5f, 0.5f, 0f }, Alphas(menu));
		Find("World_1").transform.localPosition = new Vector3(-840, 0, 0);
		Player.Frame(1 / 60f);
		Assert.Equal(new[] { 0f, 0.5f, 0.5f }, Alphas(menu));

		// Drives the fade from a slider value instead of a position: 0.2 gives tex 0.34 and tex2
		// 0.66, checked to three decimals.
		menu.gameObject.SendMessage("changeThemeSelection", 0.2f);
		Assert.Equal(0.34f, Alpha(menu.tex), 3);
		Assert.Equal(0.66f, Alpha(menu.tex2), 3);
	}

	[Fact]
	public void J10_TheOpacityScriptFadesByTheOriginsDistance()
	{
		// Builds the fade script by hand. Three objects with renderers are set by reflection into
		// its public fields tex, tex2 and tex3, with labels for its text outputs and a
		// theme_origin for it to measure.
		var fade = new GameObject("bg").AddComponent<menu_bg_transform_opacity>();
		foreach (var f in new[] { "tex", "tex2", "tex3" })
		{
			var g = new GameObject(f);
			g.AddComponent<MeshRenderer>();
			typeof(menu_bg_transform_opacity).GetField(f).SetValue(fade, g);
		}
		fade.label = fade.gameObject.AddComponent<UILabel>();
		fade.t1 = fade.t2 = fade.t3 = new GameObject("t").AddComponent<UILabel>();
		fade.theme_origin = new GameObject("theme_origin");
		// theme_origin at -0.5 gives 0.45 for tex and 0.55 for tex2. At -1.5 the fade has moved to
		// tex2 and tex3, at 0.4985 and 0.5015, and the label shows 0.5.
		fade.theme_origin.transform.position = new Vector3(-0.5f, 0, 0);
		Player.Frame(1 / 60f);
		Assert.Equal(0.45f, Alpha(fade.tex), 3);
		Assert.Equal(0.55f, Alpha(fade.tex2), 3);
		fade.theme_origin.transform.position = new Vector3(-1.5f, 0, 0);
		Player.Frame(1 / 60f);
		Assert.Equal(0.4985f, Alpha(fade.tex2), 3);
		Assert.Equal(0.5015f, Alpha(fade.tex3), 3);
		// The expected text is built with ToString, so it uses the current culture's decimal
		// separator.
		Assert.Equal(0.5f.ToString(), fade.label.text);
	}

	// J11 ------------------------------------------------------------------------------------

	[Fact]
	public void J11_DraggingAWorldCarriesTheOthersAndReleaseSnapsTheNearestToTheCentre()
	{
		Play.Menu();
		Scenes.Click("Button_Play");
		// Pressing World_2 and moving it to 200 carries the other worlds at the 560 spacing:
		// World_1 to -360 and World_3 to 760.
		GameObject world2 = Find("World_2");
		world2.GetComponent<UIDragObject>().mPressed = true;
		world2.transform.localPosition = new Vector3(200, 0, 0);
		Player.Frame(1 / 60f);
		Assert.Equal(-360, X("World_1"), 3);
		Assert.Equal(760, X("World_3"), 3);
		// On release, World_2 at 200 is the world nearest to 0, so it snaps back to the centre
		// with the others at ±560.
		world2.GetComponent<UIDragObject>().mPressed = false;
		Player.Run(0.6f);
		Assert.Equal(new[] { -560f, 0f, 560f }, new[] { X("World_1"), X("World_2"), X("World_3") });

		// The classic drag: a press on a world, the pointer 400 pixels to the right, the release.
		GameObject worlds = Find("Worlds");
		// The Worlds drag handlers follow the pointer from 400 to 800, moving World_2 by 400 and
		// World_1 from -560 to -160. World_1 is then nearest the centre, so the release snaps it
		// to 0 and the row to 0, 560 and 1120.
		Input.mousePosition = new Vector3(400, 240, 0);
		worlds.SendMessage("mainContainerDragStart", world2);
		Input.mousePosition = new Vector3(800, 240, 0);
		Player.Frame(1 / 60f);
		Assert.Equal(-160, X("World_1"), 1);
		Assert.Equal(400, X("World_2"), 1);
		worlds.SendMessage("mainContainerDragStop", world2);
		Player.Run(0.6f);
		Assert.Equal(new[] { 0f, 560f, 1120f }, new[] { X("World_1"), X("World_2"), X("World_3") });
	}

	[Fact]
	public void J11_LevelPagesTurnByButtonsAndTheGridLogsItsPage()
	{
		// Next moves the page container one page, from 0 to -1296 with y kept at 45.33, and shows
		// Prev. The second Next hides Next, and Prev brings the container back to -1296.
		DragLevel drag = Pager();
		GameObject container = drag.dragContainer;
		Assert.False(drag.buttonPrev.activeSelf);
		Scenes.Click(drag.buttonNext);
		Player.Run(0.6f);
		Assert.Equal(new Vector3(-1296, 45.33f, 0), container.transform.localPosition);
		Assert.True(drag.buttonPrev.activeSelf);
		Scenes.Click(drag.buttonNext);
		Assert.False(drag.buttonNext.activeSelf);
		Scenes.Click(drag.buttonPrev);
		Player.Run(0.6f);
		Assert.Equal(-1296, container.transform.localPosition.x, 3);
		Assert.True(drag.buttonNext.activeSelf);

		// After one page at x -5 is handed over through addObject, a release of that page prints 3
		// as its last console line.
		var grid = new GameObject("grid").AddComponent<LevelGridPositionFix>();
		GameObject page = new GameObject("page");
		page.transform.position = new Vector3(-5, 0, 0);
		grid.SendMessage("addObject", page);
		Assert.Equal("3", Printed(() => grid.SendMessage("onRelease", page)).Last());
	}

	/// <summary>A level pager: pages that take presses, page buttons in front of them, the UI camera in front of both.</summary>
	static DragLevel Pager()
	{
		var drag = new GameObject("DragLevel").AddComponent<DragLevel>();
		drag.dragContainer = new GameObject("pages");
		drag.dragContainer.AddComponent<BoxCollider>().size = new Vector3(4000, 1000, 0);
		drag.UICam = new GameObject("UICamera").AddComponent<Camera>();
		drag.UICam.transform.position = new Vector3(0, 0, -10);
		drag.buttonNext = Button("Button_Next_Page", drag.gameObject, "nextPage");
		// Only Next gets a collider; the release test presses over it.
		drag.buttonNext.AddComponent<BoxCollider>();
		drag.buttonNext.transform.position = new Vector3(6, 0, -1);
		drag.buttonPrev = Button("Button_Prev_Page", drag.gameObject, "prevPage");
		Player.Frame(1 / 60f);
		return drag;
	}

	[Fact]
	public void J11_APageSwipeSnapsToTheNearestPageUnlessReleasedOverAPageButton()
	{
		Transform pages = Pager().dragContainer.transform;
		// From -1000, the nearer page stop is -1296 rather than 0, so a release over empty space
		// snaps there. The same release made over Next leaves the container where it is.
		pages.localPosition = new Vector3(-1000, 45.33f, 0);
		Release(new Vector3(400, 240, 0));
		Assert.Equal(new Vector3(-1296, 45.33f, 0), pages.localPosition);
		pages.localPosition = new Vector3(-1000, 45.33f, 0);
		Release(new Vector3(688, 240, 0)); // over Button_Next_Page
		Assert.Equal(-1000, pages.localPosition.x, 3);
	}

	static void Release(Vector3 at)
	{
		// Holds mouse button 0 at one point for a single frame, releases it, then waits 0.6 s for
		// any snap to finish.
		Input.mousePosition = at;
		Input.SetMouseButton(0, true);
		Player.Frame(1 / 60f);
		Input.SetMouseButton(0, false);
		Player.Run(0.6f);
	}

	[Fact]
	public void J11_ScreensSlideTheStartButtonShowsTheLoaderThenLoadsAndDragSwitches()
	{
		var gui = new GameObject("Gui").AddComponent<Gui_MainMenuController>();
		gui.mainScreen = new GameObject("main"); gui.themeScreen = new GameObject("theme"); gui.levelScreen = new GameObject("level");
		Player.Frame(1 / 60f);
		Assert.False(gui.themeScreen.activeSelf);
		// Clicks reach the named function on the controller through UIButtonMessage. The theme
		// screen appears at x 1200 and slides to 30 within 1.05 s; the level list then pushes it
		// to -1300 while the level list itself arrives at 30.
		Scenes.Click(Button("Button_Play", gui.gameObject, "ShowThemeList"));
		Assert.True(gui.themeScreen.activeSelf);
		Assert.Equal(1200, gui.themeScreen.transform.localPosition.x);
		Player.Run(1.05f);
		Assert.Equal(30, gui.themeScreen.transform.localPosition.x);
		Scenes.Click(Button("World", gui.gameObject, "ShowLevelList"));
		Player.Run(1.05f);
		Assert.Equal(new[] { -1300f, 30f }, new[] { gui.themeScreen.transform.localPosition.x, gui.levelScreen.transform.localPosition.x });
		Scenes.Click(Button("Button_Back", gui.gameObject, "BackButton"));
		Assert.Equal(Gui_MainMenuController.EScreenState.themeSelection, gui.screenState);

		var starter = new GameObject("Menu2").AddComponent<MainMenuController2>();
		starter.loader = new GameObject("loader");
		starter.loader.SetActive(false);
		GameObject start = Button("BtnStartGame", starter.gameObject, "StartButton");
		start.AddComponent<UIButton>();
		// The start button shows the loader and disables itself at once. The level is still not
		// loaded at 0.9 s and is loaded as level_1 by 1.1 s.
		Scenes.Click(start);
		Assert.True(starter.loader.activeSelf && !start.GetComponent<UIButton>().enabled);
		Player.Run(0.9f);
		Assert.Equal("", Application.loadedLevelName);
		Player.Run(0.2f);
		Assert.Equal("level_1", Application.loadedLevelName);

		var swipe = new GameObject("swipe").AddComponent<CustomDragMenuNew>();
		swipe.menuItemsContainer = new GameObject("items");
		var contents = swipe.menuItemsContainer.AddComponent<UIDragPanelContents>();
		// dragDisable and dragEnable switch the panel-contents component on the items container
		// off and on.
		swipe.SendMessage("dragDisable");
		Assert.False(contents.enabled);
		swipe.SendMessage("dragEnable");
		Assert.True(contents.enabled);
	}

	static GameObject Button(string name, GameObject target, string function)
	{
		// Builds a plain object whose UIButtonMessage calls functionName on target, so
		// Scenes.Click reaches a handler without a real button layout.
		var b = new GameObject(name);
		var m = b.AddComponent<UIButtonMessage>();
		m.target = target;
		m.functionName = function;
		return b;
	}

	static string[] Printed(Action act)
	{
		// Redirects console output only while the action runs and restores the old writer even if
		// the action throws. The output is split into trimmed, non-empty lines, so "3\n\n" gives
		// the single entry "3".
		TextWriter was = System.Console.Out;
		var lines = new StringWriter();
		System.Console.SetOut(lines);
		try { act(); } finally { System.Console.SetOut(was); }
		return lines.ToString().Split('\n').Select(l => l.Trim()).Where(l => l != "").ToArray();
	}

	// J12 ------------------------------------------------------------------------------------

	static MainMenuBallon MenuBalloon()
	{
		// Assembles a menu balloon: a kinematic top with a sphere collider at (1,1), one bottom
		// transform assigned to both bottom fields, two rope ends on each part with one line
		// renderer per rope, two labels, and an inactive borders object.
		var b = new GameObject("MainMenuBallon").AddComponent<MainMenuBallon>();
		GameObject top = Scenes.Obj("__ballon_top", b.gameObject), bottom = Scenes.Obj("ballon_bottom", b.gameObject);
		top.transform.position = new Vector3(1, 1, 0);
		top.AddComponent<SphereCollider>();
		b.balloon_top = top.AddComponent<Rigidbody>();
		b.balloon_top.isKinematic = true;
		b.balloon_top_go = top;
		b.balloon_bottom = b.balloon_bottom_rb = bottom.transform;
		b.top_ropes = new Transform[2]; b.bottom_ropes = new Transform[2]; b.line_renderers = new LineRenderer[2];
		for (int i = 0; i < 2; i++)
		{
			b.top_ropes[i] = Scenes.Obj("top_rope_" + i, top).transform;
			// The top rope ends sit at x -0.5 and 0.5 below the top, so the two ropes start at
			// different points.
			b.top_ropes[i].localPosition = new Vector3(i - 0.5f, -0.5f, 0);
			b.bottom_ropes[i] = Scenes.Obj("bottom_rope_" + i, bottom).transform;
			b.line_renderers[i] = Scenes.Obj("rope_line_" + i, b.gameObject).AddComponent<LineRenderer>();
		}
		b.hor = Scenes.Obj("hor", b.gameObject).AddComponent<UILabel>();
		b.vert = Scenes.Obj("vert", b.gameObject).AddComponent<UILabel>();
		b.borders = new GameObject("borders");
		b.borders.SetActive(false);
		return b;
	}

	[Fact]
	public void J12_TheMenuBalloonTiltsDrawsItsRopesIsReleasedAndPokedTowardTheButton()
	{
		MainMenuBallon balloon = MenuBalloon();
		GameObject top = balloon.balloon_top_go;
		// The tilt is applied for one frame and then zeroed. The labels show 0.50 and then 0.25,
		// which are the accelerometer's y and then its x, and the bottom turns to 315 degrees.
		Input.acceleration = new Vector3(0.25f, 0.5f, 0);
		Player.Frame(1 / 60f);
		Input.acceleration = Vector3.zero;
		Assert.Equal(0.5f.ToString("n2") + " " + 0.25f.ToString("n2"), balloon.hor.text + " " + balloon.vert.text);
		Assert.Equal(315, balloon.balloon_bottom.localEulerAngles.z, 2);
		// The second rope line starts 0.1 in front of its top rope end on the z axis.
		Assert.Equal(balloon.top_ropes[1].position + new Vector3(0, 0, 0.1f), balloon.line_renderers[1].positions[0]);

		// After balonOrtayaGeldi, the top stays kinematic through 2.5 s and is no longer kinematic
		// by 2.7 s.
		balloon.SendMessage("balonOrtayaGeldi");
		Player.Run(2.5f);
		Assert.True(balloon.balloon_top.isKinematic);
		Player.Run(0.2f);
		Assert.False(balloon.balloon_top.isKinematic);

		// With pokeStatus set and a target button at x 11, to the right of the top at x 1,
		// ballonIsCame shows the borders and gives the top a negative x velocity. That velocity
		// has risen 1.45 s later.
		var animation = top.AddComponent<MainMenuAnimation>();
		animation.balon = balloon;
		animation.pokeStatus = true;
		animation.targetButton = new GameObject("PButton");
		animation.targetButton.transform.position = new Vector3(11, 1, 0);
		top.SendMessage("ballonIsCame");
		float pushed = balloon.balloon_top.velocity.x;
		Assert.True(balloon.borders.activeSelf && pushed < 0);
		Player.Run(1.45f);
		Assert.True(balloon.balloon_top.velocity.x > pushed);
	}

	[Fact]
	public void J12_TheBalloonTopReachingAPointSendsItTowardARegisteredPoint()
	{
		// Two points at x 5 and -5 report to the controller. A collider other than the balloon top
		// starts nothing, while the top entering the point at -5 sets isGoing.
		var points = new GameObject("MenuRandomPoints").AddComponent<MenuRandomPointsController>();
		GameObject top = Scenes.Obj("__ballon_top", null);
		top.AddComponent<SphereCollider>();
		points.ballonTop = top;
		GameObject[] at = new[] { 5f, -5f }.Select(x =>
		{
			var p = new GameObject("point").AddComponent<MenuRandomPointController>();
			p.controller = points;
			p.transform.position = new Vector3(x, 2, 0);
			return p.gameObject;
		}).ToArray();
		Player.Frame(1 / 60f);
		at[1].SendMessage("OnTriggerEnter", new GameObject("bee").AddComponent<SphereCollider>());
		Assert.False(points.isGoing);
		at[1].SendMessage("OnTriggerEnter", top.collider);
		Assert.True(points.isGoing);
		Player.Run(0.5f);
		Vector3 now = top.transform.position;
		// After 0.5 s the top has left the origin, with |x| between 2 and 5 and y between 0.8 and
		// 2, on its way toward one of the points at height 2.
		Assert.True(Mathf.Abs(now.x) > 2 && Mathf.Abs(now.x) < 5 && now.y > 0.8f && now.y < 2, now.ToString());
	}
}
