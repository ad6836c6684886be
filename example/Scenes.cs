// The host's part: what Unity does for this game and no more. It builds the objects of the
// "MainMenu" scene and of a "themeNN_levelMM" scene with the inspector fields their scripts use,
// registers the prefabs the scripts load, and feeds clicks.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>A fresh player: scene loader, prefs file (null keeps prefs in memory) and prefabs.</summary>
	public static void Install(string prefsFile)
	{
		Player.Reset();
		PlayerPrefs.FilePath = prefsFile;
		PlayerPrefs.Forget();
		Player.SceneLoader = Load;
		RegisterPrefabs();
	}

	public static void Load(string scene)
	{
		// Any name that starts with "theme" gets the same level layout, and only the tutorial
		// depends on the exact name; any other name builds nothing.
		if (scene == "MainMenu") BuildMainMenu();
		else if (scene.StartsWith("theme")) BuildLevel();
	}

	/// <summary>An NGUI click: the OnClick message to the button's object.</summary>
	public static void Click(GameObject button) { button.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver); }
	/// <summary>
	/// The object is looked up with GameObject.Find; a name that is not in the scene gives null,
	/// and the call then fails on that null object.
	/// </summary>
	public static void Click(string name) { Click(GameObject.Find(name)); }

	public static GameObject Obj(string name, GameObject parent)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}
	static GameObject Obj(string name) { return Obj(name, null); }
	static UISprite Sprite(string name, GameObject parent, string spriteName)
	{
		var s = Obj(name, parent).AddComponent<UISprite>();
		s.spriteName = spriteName;
		return s;
	}
	/// <summary>
	/// The BoxCollider lets a ray from the UI camera hit the button, and the UIButtonMessage passes
	/// the click on to the target's function with the button object as its argument. The target may
	/// be null and set later, as it is for the world buttons.
	/// </summary>
	static GameObject Button(string name, GameObject parent, GameObject target, string function)
	{
		GameObject b = Obj(name, parent);
		b.AddComponent<BoxCollider>();
		var m = b.AddComponent<UIButtonMessage>();
		m.target = target;
		m.functionName = function;
		return b;
	}
	/// <summary>Gives every empty public AudioSource field its own source, and AudioClip field a blank clip.</summary>
	static void Sounds(MonoBehaviour owner)
	{
		// GetFields() sees only public fields. A field that is already set keeps its value, and a
		// field of any other type, such as a List<AudioClip>, is not touched.
		foreach (FieldInfo f in owner.GetType().GetFields())
		{
			if (f.GetValue(owner) != null) continue;
			// Each AudioSource gets its own child object named after the field, so two AudioSource
			// fields never share one source.
			if (f.FieldType == typeof(AudioSource)) f.SetValue(owner, Obj(f.Name, owner.gameObject).AddComponent<AudioSource>());
			if (f.FieldType == typeof(AudioClip)) f.SetValue(owner, new AudioClip { name = f.Name });
		}
	}

	static void RegisterPrefabs()
	{
		GameObject button = Obj("LevelButton");
		// The template is inactive, so its own LevelButtonController does not start as a button of
		// its own.
		button.SetActive(false);
		var c = button.AddComponent<LevelButtonController>();
		c.label = Obj("label", button).AddComponent<UILabel>();
		c.lockImage = Sprite("lock", button, "lock");
		c.Gui = Obj("Gui", button);
		c.Gui.AddComponent<BoxCollider>();
		c.button = c.Gui.AddComponent<UIButton>();
		// The target is left null here, and UIButtonMessage ignores a click while its target is
		// null, so a copy forwards clicks only once something sets its target.
		c.Gui.AddComponent<UIButtonMessage>().functionName = "LevelButtonsOnClickListener";
		for (int i = 1; i <= 5; i++)
		{
			// Each button has five stars and five star balloons, stored in the same order so that
			// index i of one list matches index i of the other.
			c.stars.Add(Sprite("star_" + i, button, "ui_star_off"));
			c.starsBallons.Add(Sprite("star_ballon_" + i, button, "ui_star_ballon"));
		}
		Resources.Register("LevelButton", button);

		GameObject gasLeak = Prefab("GasLeak", typeof(FingerStampController));
		// The gas leak's FingerStampController needs a mesh renderer in izMesh, which Prefab alone
		// would not give it.
		gasLeak.GetComponent<FingerStampController>().izMesh = Obj("izMesh", gasLeak).AddComponent<MeshRenderer>();
		Prefab("AirBullet", typeof(MeshRenderer), typeof(SphereCollider), typeof(AirFlowerControllerBulletPrefab));
		Prefab("BatSleepCollider", typeof(BoxCollider));
		Prefab("candy_bullet", typeof(MeshRenderer), typeof(SphereCollider), typeof(Rigidbody), typeof(ConstantForce), typeof(CandyBulletController), typeof(CandyLawBulletController));
		// A kinematic rigidbody is not moved by gravity, so the drop stays where it is placed
		// until a script moves it.
		Prefab("chocolate_drop", typeof(MeshRenderer), typeof(SphereCollider), typeof(Rigidbody), typeof(ChocolatteDropController)).rigidbody.isKinematic = true;
		Prefab("balonConfeti", typeof(ParticleSystem), typeof(BallonConfettiController));
	}

	/// <summary>A prefab the scripts load by name, built inactive with the components they use; a mesh renderer is its blank art.</summary>
	static GameObject Prefab(string name, params System.Type[] components)
	{
		GameObject g = Obj(name);
		g.SetActive(false);
		// Components are added in the order given, so for candy_bullet the Rigidbody exists before
		// the scripts that follow it are added.
		foreach (System.Type t in components) g.AddComponent(t);
		Resources.Register(name, g);
		return g;
	}

	public static MainMenuController BuildMainMenu()
	{
		// When the menu is loaded again, an Interstitials object that outlived the scene load is
		// reused rather than created a second time.
		if (GameObject.Find("Interstitials") == null) Obj("Interstitials").AddComponent<Interstitials>();
		// NGUI's UIRoot: a widget's local position is in pixels, its world position 2 / Screen.height of that.
		GameObject ui = Obj("UI Root");
		ui.transform.localScale = Vector3.one * (2f / Screen.height);
		var uiCamera = Obj("Camera", ui).AddComponent<Camera>();
		// With orthographicSize 1, the camera sees world y from -1 to 1, which is local
		// -Screen.height/2 to +Screen.height/2 pixels under the UI root. For example, with a
		// height of 768 a widget at local y 384 sits on the top edge.
		uiCamera.orthographicSize = 1;
		// The swipe menus come first, so that they start before the menu turns their screens off.
		GameObject main = null;
		GameObject mainScreen = Obj("MainScreen", ui), themeScreen = Obj("ThemeScreen", ui), levelScreen = Obj("LevelScreen", ui);
		// The theme screen: three worlds in a swipe menu.
		GameObject worlds = Obj("Worlds", themeScreen);
		var drag = worlds.AddComponent<CustomDragMenu>();
		drag.buttons = new List<GameObject>();
		drag.allDragStartPoses = new List<Vector3>();
		drag.mainCamera = uiCamera;
		var themeButtons = new List<GameObject>();
		for (int i = 1; i <= 3; i++)
		{
			GameObject w = Button("World_" + i, worlds, main, "OnClickListener");
			w.AddComponent<UIDragObject>();
			themeButtons.Add(w);
		}
		// The three drag fields take worlds 1, 2 and 3, in that order.
		drag.dragableObj1 = themeButtons[0]; drag.dragableObj2 = themeButtons[1]; drag.dragableObj3 = themeButtons[2];

		// The level screen: three pages in a swipe menu and a grid slot for each level.
		GameObject pages = Obj("LevelPages", levelScreen);
		var pageDrag = pages.AddComponent<CustomDragMenu>();
		pageDrag.buttons = new List<GameObject>();
		pageDrag.mainCamera = uiCamera;
		pageDrag.offsetW = 1281;
		var grid = pages.AddComponent<LevelGrid>();
		for (int p = 1; p <= 3; p++)
		{
			GameObject page = Obj("page_" + p, pages);
			page.AddComponent<UIDragObject>();
			if (p == 1) pageDrag.dragableObj1 = page; else if (p == 2) pageDrag.dragableObj2 = page; else pageDrag.dragableObj3 = page;
			for (int s = 0; s < 8; s++)
			{
				// Slot names use the running count rather than s, so the 24 slots are numbered
				// slot_0 to slot_23 across all three pages.
				GameObject slot = Obj("slot_" + grid.gridContents.Count, page);
				// s % 4 picks the column and s / 4 picks the row. For example, s = 0 gives (-300,
				// 100), s = 3 gives (300, 100) and s = 5 gives (-100, -100), in pixels on the
				// page.
				slot.transform.localPosition = new Vector3(-300 + 200 * (s % 4), 100 - 200 * (s / 4), 0);
				grid.gridContents.Add(slot.transform);
			}
		}

		main = Obj("MainMenuController");
		main.AddComponent<AudioSource>();
		// This gives the world buttons the target they lacked at creation.
		foreach (GameObject w in themeButtons) w.GetComponent<UIButtonMessage>().target = main;
		var menu = main.AddComponent<MainMenuController>();
		menu.mainScreen = mainScreen; menu.themeScreen = themeScreen; menu.levelScreen = levelScreen;
		menu.dragMenuController = drag;
		menu.themeSelectDragableContainer = drag;
		menu.themeButtons = themeButtons;
		menu.levelsPageContainer = pages;
		menu.LevelGridParent = pages;
		for (int i = 1; i <= 3; i++)
		{
			menu.themelockIcons.Add(Sprite("lock_" + i, themeButtons[i - 1], "lock"));
			menu.themelockIconstop.Add(Sprite("lock_top_" + i, themeButtons[i - 1], "lock_top"));
		}
		// All nine buttons call the same OnClickListener. UIButtonMessage hands it the clicked
		// button object, so the handler can tell the buttons apart by that object.
		foreach (string b in new[] { "Button_Play", "Button_Rate", "Button_More", "Button_Language", "Button_Sfx", "Button_Music", "Button_Sil", "Button_Clear", "Button_Reset" })
			Button(b, mainScreen, main, "OnClickListener");
		// These lookups find the buttons that were created just above, since mainScreen is still
		// active.
		menu.buttonSfxSprite = GameObject.Find("Button_Sfx").AddComponent<UISprite>();
		menu.buttonMusicSprite = GameObject.Find("Button_Music").AddComponent<UISprite>();
		menu.buttonLanguageSprite = GameObject.Find("Button_Language").AddComponent<UISprite>();
		menu.mainMenuLanguageSprite = menu.buttonLanguageSprite;
		Button("Button_Back", themeScreen, main, "OnClickListener");
		// There are two objects named Button_Back, and Click("Button_Back") reaches whichever one
		// Find returns; both send the same message to the same target.
		Button("Button_Back", levelScreen, main, "OnClickListener");
		menu.levelViewNextButton = Button("Button_Next_Page", levelScreen, main, "OnClickListener");
		menu.levelViewPrevButton = Button("Button_Prev_Page", levelScreen, main, "OnClickListener");
		menu.levelListBtnPrev = Obj("LevelListPrev", levelScreen);

		menu.exitScreen = Obj("ExitScreen", ui);
		Button("Button_exit_yes", menu.exitScreen, main, "OnClickListener");
		Button("Button_exit_no", menu.exitScreen, main, "OnClickListener");
		menu.languagePopup = Obj("LanguagePopup", ui);
		Button("language_kapat", menu.languagePopup, main, "LanguageOnclick");
		// Each language adds a button, a flag sprite and a background sprite, and the two sprite
		// lists are filled in the same order so that index i is the same language in both.
		foreach (string code in new[] { "tr", "en", "fr", "de", "it", "por", "spa" })
		{
			Button("language_" + code, menu.languagePopup, main, "LanguageOnclick");
			menu.language_sprites.Add(Sprite("l_" + code, menu.languagePopup, code));
			menu.language_sprite_bgs.Add(Sprite("l_back_" + code, menu.languagePopup, "new_language_mavi_back"));
		}
		Button("language_ac", mainScreen, main, "LanguageOnclick");
		menu.themeMessageContainer = Obj("ThemeMessage", ui);
		// Every popup's close button, like the language buttons, calls LanguageOnclick rather than
		// OnClickListener.
		Button("theme_themekapat", menu.themeMessageContainer, main, "LanguageOnclick");
		menu.themeMessageContainer2 = Obj("ThemeMessage2", ui);
		Button("theme_themekapat2", menu.themeMessageContainer2, main, "LanguageOnclick");
		menu.themeUnlockedContainer = Obj("ThemeUnlocked", ui);
		Button("theme_unlockedkapat", menu.themeUnlockedContainer, main, "LanguageOnclick");
		menu.comingSoonContainer = Obj("ComingSoon", ui);
		Button("theme_comingsoonkapat", menu.comingSoonContainer, main, "LanguageOnclick");
		menu.rateMenu = Obj("RateMenu", ui);
		Button("Button_Rate_Later", menu.rateMenu, main, "BtnRateCancel");
		menu.loading = Obj("Loading", ui);
		menu.spinner = Obj("Spinner", ui);
		menu.advertisePopup = Obj("AdvertisePopup", ui).AddComponent<NetworkPopup_Controller>();
		menu.theme_origin = Obj("theme_origin");
		menu.theme_origin.transform.position = new Vector3(-3, 0, 0);
		// tex starts opaque, while tex2 and tex3 start fully transparent.
		menu.tex = Background("tex", 1); menu.tex2 = Background("tex2", 0); menu.tex3 = Background("tex3", 0);
		menu.g1 = Obj("g1"); menu.g2 = Obj("g2"); menu.hotObject = Obj("hot");
		// The popups are built active and only turned off once all of them exist.
		// SetActiveRecursively also turns off the buttons inside them.
		foreach (GameObject popup in new[] { menu.exitScreen, menu.languagePopup, menu.themeMessageContainer, menu.themeMessageContainer2, menu.themeUnlockedContainer, menu.comingSoonContainer, menu.rateMenu })
			popup.SetActiveRecursively(false);
		return menu;
	}

	static GameObject Background(string name, float alpha)
	{
		GameObject g = Obj(name);
		g.AddComponent<MeshRenderer>().material.color = new Color(1, 1, 1, alpha);
		return g;
	}

	public static GameController BuildLevel()
	{
		// The UI camera looks at the UI from in front, so that its rays meet the buttons.
		GameObject uiCamera = Obj("Camera");
		uiCamera.transform.position = new Vector3(0, 0, -10);
		uiCamera.AddComponent<Camera>();

		Obj("AdmobController").AddComponent<AdmobController>();

		var sound = Obj("SoundManager").AddComponent<SoundManager>();
		sound.gameObject.AddComponent<AudioSource>();
		// The track list is filled by hand, because Sounds fills only AudioSource and AudioClip
		// fields and leaves lists alone.
		sound.themesounds.Add(new AudioClip { name = "track_1" });
		sound.themesounds.Add(new AudioClip { name = "track_2" });
		Sounds(sound);

		// The balloon: top, bottom and ropes.
		GameObject ballon = Obj("Ballon");
		GameObject top = Obj("__ballon_top", ballon);
		top.layer = LayerMask.NameToLayer("ballonTop");
		top.AddComponent<MeshRenderer>();
		top.AddComponent<SphereCollider>();
		top.AddComponent<Rigidbody>();
		top.AddComponent<ConstantForce>();
		top.AddComponent<tk2dSprite>().SetSprite("base");
		GameObject bottom = Obj("_ballon_bottom", ballon);
		bottom.layer = LayerMask.NameToLayer("ballon");
		bottom.AddComponent<MeshRenderer>();
		bottom.AddComponent<Rigidbody>();
		GameObject leftRope = Obj("left_rope", ballon), rightRope = Obj("right_rope", ballon);
		var topRopes = new Transform[2]; var bottomRopes = new Transform[2]; var lines = new LineRenderer[2];
		// Index 0 and index 1 each pair a top anchor on the top part, a bottom anchor on the
		// bottom part and a line across the three arrays.
		for (int i = 0; i < 2; i++)
		{
			topRopes[i] = Obj("top_rope_" + i, top).transform;
			bottomRopes[i] = Obj("bottom_rope_" + i, bottom).transform;
			lines[i] = Obj("rope_line_" + i, ballon).AddComponent<LineRenderer>();
		}
		var topController = top.AddComponent<BallonTopController>();
		topController.eye = Obj("baloon_eye", top);
		topController.eyeCenter = Obj("eye_center", top);
		topController.radarContainer = Obj("radars", top);
		topController.faceAnimation = Obj("face", top).AddComponent<tk2dSpriteAnimator>();
		bottom.AddComponent<BallonBottomController>();
		var ballonController = ballon.AddComponent<BallonController>();
		ballonController.BallonTop = top; ballonController.BallonBottom = bottom;
		ballonController.balloon_top = top.rigidbody;
		ballonController.balloon_bottom = bottom.transform; ballonController.balloon_bottom_rb = bottom.transform;
		ballonController.top_ropes = topRopes; ballonController.bottom_ropes = bottomRopes; ballonController.line_renderers = lines;
		ballonController.left_rope = leftRope; ballonController.right_rope = rightRope;
		ballonController.ballonLamp = Obj("ballonLamp", ballon);
		ballonController.screenCurtain = Obj("screenCurtain");

		// Pads: the start pad, one checkpoint and the end pad.
		GameObject start = Pad("startPoint", Vector3.zero, "start_table");
		Obj("startTrigger", start).AddComponent<BallonStartPointController>();
		// The checkpoint sits at x 10 between the start pad at 0 and the end pad at 20. Its
		// trigger is a child named "1".
		GameObject checkpoint = Pad("checkPoint_1", new Vector3(10, 0, 0), "checkpoint");
		Obj("1", checkpoint).AddComponent<CheckPointController>();
		// The end pad is not built with Pad, so it has no spawn child. Its BoxCollider is the part
		// that takes the balloon's collision.
		GameObject end = Obj("endPoint");
		end.transform.position = new Vector3(20, 0, 0);
		end.AddComponent<tk2dSprite>().SetSprite("end_table");
		end.AddComponent<BoxCollider>();
		end.AddComponent<BallonEndPointController>();

		// Stars to collect and the board that shows them.
		GameObject board = Obj("GameScoreBoard");
		Obj("starsEndPoint", board).transform.position = new Vector3(0, 8, 0);
		for (int i = 1; i <= 5; i++) Sprite("board_star_" + i, board, "ui_star_off");
		for (int i = 1; i <= 5; i++)
		{
			GameObject star = Obj("star_" + i);
			// Star i stands at (2i, 3, 0), so star_1 is at x 2 and star_5 at x 10, all within the
			// span of the pads.
			star.transform.position = new Vector3(2 * i, 3, 0);
			GameObject body = Obj("starBody", star);
			// A trigger collider reports the touch without stopping the balloon.
			body.AddComponent<SphereCollider>().isTrigger = true;
			body.AddComponent<AudioSource>();
			body.AddComponent<LevelStarObject>().animate = true;
		}

		// The game controller starts after the balloon, whose controller it resets.
		GameObject gcObject = Obj("GameController");
		gcObject.AddComponent<AudioSource>();
		var gc = gcObject.AddComponent<GameController>();
		gc.soundManager = sound;
		gc.ballonController = ballonController;
		// Index 0 is the start pad and index 1 the checkpoint, the order in which the balloon
		// reaches them along x.
		gc.checkPoints.Add(start.transform);
		gc.checkPoints.Add(checkpoint.transform);
		// The finish panel shared by success, fail and pause.
		GameObject panel = Obj("FinishPanel");
		gc.finishPanel = panel;
		gc.finishPanelTitleSprite = Sprite("title", panel, "new_top_sari");
		gc.failTitleLabel = Obj("failTitle", panel);
		gc.failTitleLabel.AddComponent<UILabel>();
		gc.pauseTitleLabel = Obj("pauseTitle", panel);
		gc.successTitleLabel = Obj("successTitle", panel);
		gc.FailStars = Obj("FailStars", panel);
		gc.Stars = Obj("Stars", panel);
		for (int i = 1; i <= 5; i++) gc.finishPanelStars.Add(Sprite("finish_star_" + i, gc.Stars, "ui_star_off").gameObject);
		gc.buttonMainMenu = Button("Button_MainMenu", panel, gcObject, "ButtonsOnClickListener");
		gc.buttonReplay = Button("Button_Replay", panel, gcObject, "ButtonsOnClickListener");
		Button("Button_Next", panel, gcObject, "ButtonsOnClickListener");
		Button("Button_Show_Levels", panel, gcObject, "ButtonsOnClickListener");
		gc.buttonSfx = Button("Button_sfx", panel, gcObject, "ButtonsOnClickListener");
		gc.buttonSfxSprite = gc.buttonSfx.AddComponent<UISprite>();
		gc.buttonSound = Button("Button_sound", panel, gcObject, "ButtonsOnClickListener");
		gc.buttonMusicSprite = gc.buttonSound.AddComponent<UISprite>();
		Button("Button_PSound", panel, gcObject, "ButtonsOnClickListener");
		Button("Button_NSound", panel, gcObject, "ButtonsOnClickListener");
		gc.Button_Pause = Button("Button_Pause", null, gcObject, "ButtonsOnClickListener");
		gc.Button_Pause.transform.position = new Vector3(7.5f, 4.5f, 0); // the UI camera's top right corner
		gc.loading = Obj("Loading");
		gc.allLevelsFinishedPanel = Obj("AllLevelsFinished");
		Button("button_alllevelsFinished", gc.allLevelsFinishedPanel, gcObject, "ButtonsOnClickListener");
		gc.themeUnlockedPanel = Obj("ThemeUnlocked");
		Button("button_unlockedkapat", gc.themeUnlockedPanel, gcObject, "ButtonsOnClickListener");
		gc.gameOverPanel = Obj("GameOver");
		Button("button_gameover", gc.gameOverPanel, gcObject, "ButtonsOnClickListener");
		// Only these four start hidden here; the finish panel is left in whatever state it was
		// built in.
		foreach (GameObject g in new[] { gc.loading, gc.allLevelsFinishedPanel, gc.themeUnlockedPanel, gc.gameOverPanel })
			g.SetActiveRecursively(false);

		// The camera follows the balloon; limits at the level's edges lock it when they come into view.
		// Its script reads the theme, so it starts after the game controller.
		GameObject cameraObject = Obj("Main Camera");
		// Camera.main is the enabled camera tagged MainCamera, so this tag is what lets
		// Camera.main find this camera and not the UI camera.
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		var follow = cameraObject.AddComponent<CameraController>();
		follow.balonUst = top.rigidbody;
		follow.bgTransform = Obj("backGround_1").transform;
		follow.bgTransform2 = Obj("backGround_2").transform;
		follow.camLimitController = Obj("CameraLimits").AddComponent<CameraLimitController>();
		// edges[i] goes to the limit whose type is Etype value i, so the order of this array
		// follows the order of the enum. The points reach from x -12 to 32 and from y -10 to 14
		// around the pads.
		Vector3[] edges = { new Vector3(-12, 2, 0), new Vector3(32, 2, 0), new Vector3(10, 14, 0), new Vector3(10, -10, 0) };
		for (int i = 0; i < 4; i++)
		{
			var limit = Obj("limit_" + (CameraLimitTrigger.Etype)i, follow.camLimitController.gameObject).AddComponent<CameraLimitTrigger>();
			limit.triggerType = (CameraLimitTrigger.Etype)i;
			limit.transform.position = edges[i];
		}
		// The first level teaches the push; the tutorial starts after the game controller.
		if (Application.loadedLevelName == "theme01_level01") Tutorial(gc);
		return gc;
	}

	/// <summary>The tutorial: a hand showing the push at a finger point, two hint bubbles, a skip button.</summary>
	static void Tutorial(GameController gc)
	{
		GameObject container = Obj("Tutorial");
		gc.tutorialContainer = container;
		var t = container.AddComponent<TutorialController>();
		t.gamecontroller = gc;
		for (int i = 0; i < 7; i++)
		{
			Transform point = Obj("tutorial_point_" + i, container).transform;
			// The points run from x 0 to 6, with y alternating between 2 and 3: i = 0 gives (0,
			// 2), i = 1 gives (1, 3) and i = 2 gives (2, 2).
			point.position = new Vector3(i, 2 + i % 2, 0);
			t.listeKordinatlari.Add(point);
		}
		t.gesture = Obj("gesture", container);
		t.hand = Obj("hand", t.gesture);
		t.fingerPoint = Obj("fingerPoint", t.gesture);
		t.fingerPoint.transform.position = new Vector3(2, 0, 0);
		t.fingerPoint2 = Obj("fingerPoint2", t.gesture);
		t.staticObjectTip = Tip("tutorial_text_2", container, new Vector3(3, 5, 0)).gameObject;
		t.staticObjectTip2 = Tip("tutorial_text_3", container, Vector3.zero).gameObject;
		t.tutorialPanel = Obj("TutorialPanel", container);
		// The skip button's target is the tutorial container, so its ButtonsOnClickListener
		// message reaches TutorialController and not GameController.
		Button("Button_SkipTutorial", t.tutorialPanel, container, "ButtonsOnClickListener");
		// The gas effect shown at the finger point while the hand pushes.
		gc.ballonController.fingerStampStatus = true;
		// This is a live GasLeak object in the scene, separate from the inactive prefab of the
		// same name registered in RegisterPrefabs.
		GameObject stamp = Obj("GasLeak", container);
		stamp.AddComponent<FingerStampController>().izMesh = Obj("izMesh", stamp).AddComponent<MeshRenderer>();
	}

	/// <summary>A hint bubble: the bubble, its localized label and the trigger that shows it.</summary>
	public static ObjectTipController Tip(string key, GameObject parent, Vector3 position)
	{
		GameObject tip = Obj("Tip_" + key, parent);
		tip.transform.position = position;
		var c = tip.AddComponent<ObjectTipController>();
		c.ballonGO = Obj("bubble", tip).transform;
		c.tipBallon = c.ballonGO.gameObject.AddComponent<ObjectTipBallonController>();
		c.label = Obj("label", tip).AddComponent<UILabel>();
		c.label.gameObject.AddComponent<UILocalize>().key = key;
		GameObject trigger = Obj("trigger", tip);
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		c.Ttrigger = trigger.AddComponent<ObjectTipTrigger>();
		// The trigger is given a link back to its tip controller, and the tip controller holds the
		// trigger in Ttrigger, so each can reach the other.
		c.Ttrigger.controller = c;
		return c;
	}

	/// <summary>A pad whose first child marks where the balloon respawns.</summary>
	static GameObject Pad(string name, Vector3 position, string spriteName)
	{
		GameObject pad = Obj(name);
		pad.transform.position = position;
		pad.AddComponent<tk2dSprite>().SetSprite(spriteName);
		// The spawn point sits 2 above its pad: for the checkpoint at (10, 0, 0) the balloon
		// respawns at (10, 2, 0).
		Obj("spawn", pad).transform.localPosition = new Vector3(0, 2, 0);
		return pad;
	}
}
