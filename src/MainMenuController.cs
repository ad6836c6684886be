/*
 * Drives the game's front menu as a three-state screen machine (main, theme selection, level
 * selection). It shows and hides screen objects, reads and writes settings and progress in
 * PlayerPrefs, and loads a level scene when a level button is tapped. Start sets up services and
 * ThemeLevelManager, applies the saved language and audio settings, decides whether to show the
 * rate prompt, and picks the first screen from PlayerPrefs flags. The UI callbacks dispatch on the
 * tapped object's name, and screen changes go through setScreenState, which rebuilds the level
 * buttons kept in levelButtons. Update handles Escape and Q, re-enables dragging once a pressed
 * pointer moves, and cross-fades three backgrounds from the first theme button's x position.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System;
using System.Collections.Generic;


/// <summary>
/// One instance per menu scene. Fields assigned in the Inspector must be set before Start runs,
/// because Start and setScreenState use them without null checks.
/// </summary>
public class MainMenuController : MonoBehaviour {
    /// <summary>
    /// The current value lives in screenState. Only setScreenState writes it in this class, and
    /// Update and Button_Back read it to step back one screen.
    /// </summary>
    public enum EScreenState
    {
	mainScreen,
	themeSelection,
	levelSelection
    }
	
	/// <summary>
	/// Assigning it directly does not switch screens. setScreenState is what activates the matching
	/// objects.
	/// </summary>
	public EScreenState screenState;
	public GameObject mainMenuBallon,mainMenuBallonPad;
	public CustomDragMenu dragMenuController;
	/// <summary>
	/// Only element 0 is read, in Update, to drive the background fade.
	/// </summary>
	public List<GameObject> themeButtons=new List<GameObject>();
	/// <summary>
	/// Indexed 0 to 2 alongside the theme list in RefreshThemePageButtons, so this list and
	/// themelockIconstop each need at least three entries.
	/// </summary>
	public List<UISprite> themelockIcons=new List<UISprite>();
	public List<UISprite> themelockIconstop=new List<UISprite>();
	
	public GameObject languagePopup,loading,mainScreen,themeScreen,levelScreen,exitScreen,tex,tex2,tex3;
	public GameObject theme_origin,LevelGridParent;
	/// <summary>
	/// These alpha fields are not read in this class. The fade writes material alphas directly
	/// through SetAlpha.
	/// </summary>
	float alpha_tex2 = 0;
    float alpha_tex3 = 0;
    float alpha_tex = 1;
	bool themeSelectionAlphaBlockStatus;
	/// <summary>
	/// startDistance is set in Start to the absolute x of theme_origin.
	/// </summary>
	float startDistance,currentDistance;
	
	/// <summary>
	/// Paging state that is read is ThemeLevelManager.levelPageIndex, which is 1-based. This field
	/// is not read here.
	/// </summary>
	private int currentLevelsPageNumber=1;
	/// <summary>
	/// Every level button spawned by setScreenState or FillLevels. It is emptied and its objects
	/// destroyed before each rebuild.
	/// </summary>
	List<GameObject> levelButtons = new List<GameObject>();
	
	//Level controls
	public GameObject levelViewNextButton,levelViewPrevButton;
	public GameObject themeMessageContainer,themeMessageContainer2,hotObject;
	
	//World disable edilince neden kapalý diye aciklayan mesaj
	public GameObject g1,g2;
	
		
	//WordFocus
	bool wordFocus=false;
	/// <summary>
	/// -1 means no theme to centre. Start loads it from PlayerPrefs, and IForceWordToCenter passes
	/// it to dragMenuController.ortala.
	/// </summary>
	int wordFocusId=-1;
	
	public GameObject levelsPageContainer,spinner;
	
	/// <summary>
	/// Set on the first level tap and never cleared here, so later taps in the same scene load
	/// nothing. A scene load creates a fresh instance.
	/// </summary>
	bool levelButtonAlreadyClicked;
	
	/// <summary>
	/// Written by peh and read by LoadSelectedLevel, which relies on peh having run first. Index 2
	/// is the level's zero-based number.
	/// </summary>
	string[] buttonNameParts;
	/// <summary>
	/// Hands the tapped button from LevelButtonsOnClickListener to the peh coroutine, because the
	/// coroutine is started by name and takes no argument.
	/// </summary>
	GameObject buttonGO;
	
	
	
    public List<UISprite> language_sprites = new List<UISprite>();
    public List<UISprite> language_sprite_bgs = new List<UISprite>();

    public UISprite buttonSfxSprite, buttonMusicSprite, buttonLanguageSprite, mainMenuLanguageSprite;
	/// <summary>
	/// While true, Button_Play is ignored. LanguageOnclick sets it when it opens the language popup
	/// and clears it whenever a popup is closed.
	/// </summary>
	bool popupOpened;
	public GameObject themeUnlockedContainer;
	
	bool pressed;
	/// <summary>
	/// Pointer x captured in onPress. Update compares it against the live pointer to detect a drag.
	/// </summary>
	float beforePressedCordX;
	
	public GameObject rateMenu;
	
	public NetworkPopup_Controller advertisePopup;
	public CustomDragMenu themeSelectDragableContainer;	
	
	public GameObject comingSoonContainer,levelListBtnPrev;
	
	//Alpha ayarlamalari ici esikler
	float esik1=0,esik2=560,esik3=1120,oran,disto,opa;
	
	public void themeUnlockMessage(){

    }
	public void themeUnlockedMessage(){
	}
	
	/// <summary>
	/// HOTween rotates g1 by 60 degrees about x over 0.6 s. The true flag in Prop makes the
	/// rotation relative, so each call adds another 60 degrees.
	/// </summary>
	private void cevir(){
		print("cevir");
		HOTween.To(
			g1,
			0.6f, 
			new TweenParms().Prop("localRotation",new Vector3(60,0,0),true).Ease(EaseType.Linear)
			
			);	
	}
	
	// Use this for initialization
	private void Start () {
        // The order matters: ThemeLevelManager must be initialised before RefreshThemePageButtons
        // reads the themes, and getLanguage must run before the localized texts are read.
        print("Facebook init " + Application.systemLanguage.ToString());
        FacebookAndroid.init(false);
        print("Facebook init done");
	    GoogleAnalytics.init();
	    GoogleAnalytics.trackScene("MainMenu");
		HOTween.Init();
		
		ThemeLevelManager.init(false);
		
		// Theme 0 is marked open on every launch, both in PlayerPrefs and through
		// ThemeLevelManager, so at least the first theme never shows a lock icon.
		PlayerPrefs.SetInt("theme_0",1);
		ThemeLevelManager.UnlockTheme(0);
		
		RefreshThemePageButtons();
		
		//Multilanguage
		getLanguage();
		// These strings are read after getLanguage has set Localization's language, so they come
		// out in the chosen language.
		Constants.failText=Localization.instance.Get("fail");
		Constants.successText=Localization.instance.Get("success");
		Constants.pauseText=Localization.instance.Get("pause");
		
		// getLanguage has already written "Lang", so the "tr" default is not used here.
		string savedLanguage=PlayerPrefs.GetString("Lang","tr");
		foreach (UISprite item in language_sprite_bgs)
		{
			// Only the saved language's entry sets the language button's sprite. Every other entry
			// is reset to the blue background.
			if(item.transform.name=="l_back_"+savedLanguage){
				buttonLanguageSprite.spriteName=savedLanguage;
			}
			else{
				item.spriteName="new_language_mavi_back";
			}
		}
		
		//Audio-sfx
		if(getSfx()!=1){
			buttonSfxSprite.spriteName="new_ses_off";
		}else{
			buttonSfxSprite.spriteName="new_ses_on";
		}
		
		//Sound system
		if(getSound()!=1){
			buttonMusicSprite.spriteName="new_muzik_off";
		}else{
			buttonMusicSprite.spriteName="new_muzik_on";
			this.transform.audio.Play();
		}
		
		// The count is read before the increment, so the first launch sees 0. The prompt appears
		// on launches 4, 8, 18, 24, 34 and 51 unless AlreadyRated is set, and the ad check runs on
		// every other launch.
		int count=PlayerPrefs.GetInt("PlayCount",0);
		int cancel = PlayerPrefs.GetInt("AlreadyRated",0);
		if(cancel == 0 && (count==3 || count==7 || count==17 || count==23 || count==33 || count==50))
		{
				rateMenu.SetActiveRecursively(true);
				
		}
		else {
			advertisePopup.CheckAd();
		}	
			
		count++;
		PlayerPrefs.SetInt("PlayCount",count);
		
		// The point compared against differs only in x, so this equals the absolute x of
		// theme_origin. For example, x = -3 gives 3.
		startDistance=Vector3.Distance(theme_origin.transform.position,new Vector3(0,theme_origin.transform.position.y,theme_origin.transform.position.z));

		// These keys come from outside this class. A wordFocus flag or a gotothemepage flag sends
		// the menu straight to theme selection, and gotothemepage is removed so it applies once.
		if(PlayerPrefs.HasKey("wordFocus")){
			wordFocus=true;
			wordFocusId=PlayerPrefs.GetInt("wordFocusId");
				
		}
		
		if(wordFocus==true || PlayerPrefs.HasKey("gotothemepage"))
		{
			PlayerPrefs.DeleteKey("gotothemepage");
			setScreenState(EScreenState.themeSelection);
			
		}else{
			setScreenState(EScreenState.mainScreen);
		}
		
	}
	
	/// <summary>
	/// Called through Invoke from setScreenState. It deletes both focus keys, so the centring
	/// happens once per request.
	/// </summary>
	private void IForceWordToCenter(){
		dragMenuController.ortala(wordFocusId);
		PlayerPrefs.DeleteKey("wordFocusId");
		PlayerPrefs.DeleteKey("wordFocus");
			
	}
	
	private void PrepareLevel(int t,int p){
	}
	
	public void LevelButtonsOnClickListener(GameObject go)
	{
		buttonGO=go;
		// The coroutine is started by name, so the button reaches it through buttonGO.
		StartCoroutine("peh");
	}
		IEnumerator peh()
		{
			GameObject go =buttonGO;
			if(levelButtonAlreadyClicked==false){
			buttonNameParts=go.transform.name.Split('_');
			LoadingActive();
			levelButtonAlreadyClicked=true;
			
			// Builds the scene name from the button name's third underscore-separated part plus
			// one, zero-padded to two digits. For example, part 4 gives 5, "05"; current theme 0
			// gives "theme01_level05".
			int lnumber=int.Parse(buttonNameParts[2])+1;
			string lstring;
			if(lnumber<10){
				lstring="0"+lnumber.ToString();	
			}else{
				lstring=lnumber.ToString();
			}
			int themeNumber=ThemeLevelManager.GetCurrentTheme()+1;
			AsyncOperation async = Application.LoadLevelAsync ("theme0"+themeNumber.ToString()+"_level"+lstring);
		
			// Yielding the AsyncOperation resumes the coroutine once the scene load has finished.
			yield return async;
			Debug.Log ("Loading complete");
			
			
		}
	}
	/// <summary>
	/// Repeats peh's scene-name rule synchronously. It needs buttonNameParts to have been filled by
	/// an earlier tap.
	/// </summary>
	private void LoadSelectedLevel(){
			int lnumber=int.Parse(buttonNameParts[2])+1;
			string lstring;
			if(lnumber<10){
				lstring="0"+lnumber.ToString();	
			}else{
				lstring=lnumber.ToString();
			}
			int themeNumber=ThemeLevelManager.GetCurrentTheme()+1;
			AsyncOperation async = Application.LoadLevelAsync ("theme0"+themeNumber.ToString()+"_level"+lstring);
			
			
			print("theme:"+ThemeLevelManager.GetCurrentTheme().ToString());
			levelButtonAlreadyClicked=true;
	}
	
	public void LanguageOnclick(GameObject g)
	{

		// The part after the first underscore picks the action: a close keyword for one of the
		// popups, "ac" to open the language popup, or else a language code. A name without an
		// underscore throws on s[1].
		string[] s =g.transform.name.Split('_');
		
		//Kapatma islemi (ustte iki textin arkasinda acik gri goze kapatamyor)
		if(s[1]=="unlockedkapat"){
			// Closing the theme-unlocked popup opens level selection for the theme that World_2 or
			// World_3 just unlocked and made current.
			setScreenState(EScreenState.levelSelection);
			themeUnlockedContainer.SetActiveRecursively(false);
			popupOpened=false;
			return;
		}
			
		if(s[1]=="comingsoonkapat"){			
			comingSoonContainer.SetActiveRecursively(false);
			popupOpened=false;
			return;
		}
		
		if(s[1]=="themekapat2"){
			themeMessageContainer2.SetActiveRecursively(false);
			popupOpened=false;
			return;
		}
		if(s[1]=="themekapat"){
			themeMessageContainer.SetActiveRecursively(false);
			popupOpened=false;
			return;
		}
		
            if (s[1] == "kapat") {
                languagePopup.SetActiveRecursively(false);
                popupOpened = false;
                return;
            }
		
		
		//Multilanguage
		if(s[1]=="ac"){
			languagePopup.SetActiveRecursively(true);
			popupOpened=true;
			print("bura");
			string currentLanguage=PlayerPrefs.GetString("Lang","tr");
			foreach (UISprite item in language_sprite_bgs)
			{
				if(item.transform.name=="l_back_"+currentLanguage){
					item.spriteName="new_language_yesil_back";
					buttonLanguageSprite.spriteName=currentLanguage;
				}
				else{
					item.spriteName="new_language_mavi_back";
				}
			}
			
		}else{
			// Any other token is taken as a language code. If a background matches it, that one is
			// highlighted and the language is saved. If none matches, every background goes blue
			// and the language is left unchanged.
			foreach (UISprite item in language_sprite_bgs)
			{
				if(item.transform.name=="l_back_"+s[1]){
					item.spriteName="new_language_yesil_back";
					buttonLanguageSprite.spriteName=s[1];
					setLanguage(s[1]);
				}
				else{
					item.spriteName="new_language_mavi_back";
				}
			}
		}
		
				
    }
	/// <summary>
	/// Changes Localization's language and persists it under "Lang", which getLanguage and
	/// LanguageOnclick read back.
	/// </summary>
	private void setLanguage(string s){
		Localization.instance.currentLanguage = s;
		PlayerPrefs.SetString("Lang",s);
	}
	private void setSound(int f){
		PlayerPrefs.SetInt("music",f);
	}
	private void setSfx(int f){
		PlayerPrefs.SetInt("sfx",f);
	}
	/// <summary>
	/// Both audio settings default to 1 (on) when never saved.
	/// </summary>
	private int getSound(){
		return PlayerPrefs.GetInt("music",1);
	}
	private int getSfx(){
		return PlayerPrefs.GetInt("sfx",1);
	}
	/// <summary>
	/// The system language only supplies the default. A previously saved "Lang" always wins, and
	/// setLanguage rewrites it either way, so "Lang" exists after this call.
	/// </summary>
	private void getLanguage(){
			string l=string.Empty;
			switch (Application.systemLanguage){
				case SystemLanguage.Turkish: l="tr";break;
				case SystemLanguage.French: l="fr";break;
				case SystemLanguage.German: l="de";break;
				case SystemLanguage.Italian: l="it";break;
				case SystemLanguage.Portuguese: l="por";break;
				case SystemLanguage.Spanish: l="spa";break;
				default: l="en";break;				
			}
			
			print("start lang "+l);
			
			Localization.instance.currentLanguage = l;
			setLanguage(PlayerPrefs.GetString("Lang",l));

	}
	/// <summary>
	/// Dispatches on the exact object name. Unknown names fall through and do nothing.
	/// </summary>
	public void OnClickListener(GameObject g){
			switch(g.transform.name)
			{
				case "Button_Reset":	
										LoadingActive();
										Application.LoadLevel ("MainMenu");
										break;
				case "Button_Clear":	PlayerPrefs.DeleteAll();
										Application.Quit();
										break;
				// Clears all preferences, then sets to 1 the top-level key of themes 0 to 2 and
				// the per-level key "theme_j_i" of every level that
				// ThemeLevelManager.ThemeLevelCounts lists for those themes.
				case "Button_Sil": PlayerPrefs.DeleteAll();
                                    PlayerPrefs.SetInt("theme_0", 1);
                                    PlayerPrefs.SetInt("theme_1", 1);
                                    PlayerPrefs.SetInt("theme_2", 1);
                                    int currentTheme = 0;
                                    int levelid = 0;
                                    for (int j = 0; j < 3; j++)
                                    {
                                        for (int i = 0; i < ThemeLevelManager.ThemeLevelCounts[j]; i++)
                                        {
                                            PlayerPrefs.SetInt("theme_" + j.ToString() + "_" + i.ToString(), 1);
                                        }

                                    }
                                    PlayerPrefs.SetInt("theme_" + currentTheme.ToString() + "_" + levelid.ToString(), 1);
                                    break;
                case "Button_Sfx":
									// The sprite name is the toggle's state: the current sprite
									// decides the new value saved under "sfx".
									if(buttonSfxSprite.spriteName=="new_ses_on")
									{
										buttonSfxSprite.spriteName="new_ses_off";									
										setSfx(0);
										
									}
									else
									{
										buttonSfxSprite.spriteName="new_ses_on";									
										setSfx(1);
									}
									break;
				case "Button_Music":if(buttonMusicSprite.spriteName=="new_muzik_on"){
										buttonMusicSprite.spriteName="new_muzik_off";
										setSound(0);
										this.transform.audio.Stop();
									}else{
										buttonMusicSprite.spriteName="new_muzik_on";
										setSound(1);
										this.transform.audio.Play();
									}
									break;
				case "Button_Rate":
									BtnRate();
									break;
				case "Button_Like":	print("Like");
									break;
				case "Button_More":	print("More");
									Application.OpenURL(Constants.othersUrl);
									advertisePopup.CheckAd();
									break;
				case "Button_Language":	print("Language ac");
										languagePopup.SetActiveRecursively(true);
										break;
				case "Button_Play":	if(popupOpened==false){
										print("Button_Play");
										LoadingActive();
										setScreenState(EScreenState.themeSelection);
									}
									break;
				case "Button_Score_List":	print("Button_Score_List");break;
				case "Button_Settings":	print("Button_Settings");break;
				case "Button_Store":	print("Button_Store");break;
				// The checks run in this order, so one press moves back exactly one screen. Going
				// from themeSelection to mainScreen does not meet the later levelSelection test.
				case "Button_Back":	if(screenState==EScreenState.themeSelection){
										setScreenState(EScreenState.mainScreen);
									}
									if(screenState==EScreenState.levelSelection){
										setScreenState(EScreenState.themeSelection);
									}
									break;
				case "Button_exit_no":
									exitScreen.SetActiveRecursively(false);
									break;
				case "Button_exit_yes":
									GoogleAnalytics.dispatchHits();
									Application.Quit();
									break;
									
				// A theme button counts as selected only when it sits within 0.5 units of the
				// world origin. Otherwise the tap is passed to dragMenuController.ortalasin.
				case "World_1":
								if( (Vector3.Distance(Vector3.zero,g.transform.position)<0.5f && Vector3.Distance(Vector3.zero,g.transform.position)>=0.0f))
								{
									ThemeLevelManager.setCurrentTheme(0);
									setScreenState(EScreenState.levelSelection);
								}
								else{
									dragMenuController.ortalasin(g);
								}
									break;
				case "World_2":
								dragMenuController.dragDisable();
								if( (Vector3.Distance(Vector3.zero,g.transform.position)<0.5f && Vector3.Distance(Vector3.zero,g.transform.position)>=0.0f))
								{
								
								//number of stars
								Debug.Log(ThemeLevelManager.GetTotalStarsFromTheme(1));
							   // Theme 1 opens if already unlocked. If its star total reaches
							   // Constants.themeUnlockStarCounts[1], it is unlocked now and the
							   // popup shown instead, and closing that popup leads to level
							   // selection. Otherwise the locked-theme message is shown.
							   if(ThemeLevelManager.GetThemeStatus(1)){
								
									ThemeLevelManager.setCurrentTheme(1);
									setScreenState(EScreenState.levelSelection);
								}else if(ThemeLevelManager.GetTotalStarsFromTheme(1)>= Constants.themeUnlockStarCounts[1]){
									themeUnlockedContainer.SetActiveRecursively(true);
									ThemeLevelManager.setCurrentTheme(1);
									ThemeLevelManager.UnlockTheme(1);
								}
								else{
									themeMessageContainer.SetActiveRecursively(true);
								}
								}
								else{
									dragMenuController.ortalasin(g);
								}
								break;
				case "World_3":
								if( (Vector3.Distance(Vector3.zero,g.transform.position)<0.5f && Vector3.Distance(Vector3.zero,g.transform.position)>=0.0f))
								{
								if(ThemeLevelManager.GetThemeStatus(2)){
									ThemeLevelManager.setCurrentTheme(2);
									setScreenState(EScreenState.levelSelection);
								}else if(ThemeLevelManager.GetTotalStarsFromTheme(2)>= Constants.themeUnlockStarCounts[2]){
									themeUnlockedContainer.SetActiveRecursively(true);
									ThemeLevelManager.setCurrentTheme(2);
									ThemeLevelManager.UnlockTheme(2);
								}
								else{
									themeMessageContainer2.SetActiveRecursively(true);
								}
								}
								else{
									dragMenuController.ortalasin(g);
								}
								print ("Distance:" + Vector3.Distance(Vector3.zero,g.transform.position).ToString());
								break;

				case "Button_Next_Page":
										print("sayfa no "+ThemeLevelManager.levelPageIndex.ToString());
										// getLevelsWithPageNumber stores the page it fetches as the
										// index, so the buttons and the index stay in step.
										List<VO_LevelObject> list = ThemeLevelManager.getLevelsWithPageNumber(ThemeLevelManager.GetCurrentTheme(), ThemeLevelManager.levelPageIndex + 1);
										FillLevels(list);
										RefreshLevelPageButtons();		
										print ("Button_Next_Page "+ThemeLevelManager.levelPageIndex.ToString());
										break;
				case "Button_Prev_Page":
										print("Button_Next_Page"+ThemeLevelManager.levelPageIndex.ToString());
										// Moves back one page with the same index bookkeeping as
										// Button_Next_Page.
										List<VO_LevelObject> list2 = ThemeLevelManager.getLevelsWithPageNumber(ThemeLevelManager.GetCurrentTheme(), ThemeLevelManager.levelPageIndex - 1);
										FillLevels(list2);
										print("sayfa no "+ThemeLevelManager.levelPageIndex.ToString());
										RefreshLevelPageButtons();		
										break;
			}
	}
	
	private void unlockTheme2(){
	}
	private void unlockTheme3(){
	}
	
	//Dragable screen dinlendiolgi yer
	public void onRelease(){
		print ("onrelease");

	}
	//Sag yadan sola goturebilme
	public void onPress(){
		
		print ("onpress");
		pressed=true;
		
		dragMenuController.dragDisable();
		beforePressedCordX=Input.mousePosition.x;
		
	}
	
	/// <summary>
	/// Page indexes are 1-based. Prev is hidden on page 1 and Next on the theme's last page, and
	/// both show on a single-page theme only if the index differs from 1.
	/// </summary>
	private void RefreshLevelPageButtons(){
		print("RefreshLevelPageButtons level page + "+ThemeLevelManager.levelPageIndex.ToString());
		if(ThemeLevelManager.levelPageIndex == 1){
			levelViewPrevButton.SetActiveRecursively(false);
		} else {
			levelViewPrevButton.SetActiveRecursively(true);
		}
		
		if(ThemeLevelManager.levelPageIndex == ThemeLevelManager.getLevelsTotalPageCount(ThemeLevelManager.GetCurrentTheme())) {
			levelViewNextButton.SetActiveRecursively(false);
		} 
		else{
			levelViewNextButton.SetActiveRecursively(true);
		}
	}
	
	private void LoadingActive(){
		loading.SetActiveRecursively(true);
	}
	private void LoadingPassive(){
		loading.SetActiveRecursively(false);
		
	}
	
	private void BtnRateCancel(){
		print("cancel");
		rateMenu.SetActiveRecursively(false);
	}
	/// <summary>
	/// Setting AlreadyRated stops the launch-count prompt in Start from appearing again.
	/// </summary>
	private void BtnRate() {
		print("rate");
		PlayerPrefs.SetInt("AlreadyRated",1);
		rateMenu.SetActiveRecursively(false);
		Application.OpenURL("market://details?id=net.solnozo.balloon");
	}
	
	/// <summary>
	/// Each branch first unloads unused assets and forces a collection, then activates one screen
	/// root and deactivates the others, and ends by hiding the loading overlay.
	/// </summary>
	private void setScreenState(EScreenState sc) {
        screenState = sc;
        if (screenState == EScreenState.mainScreen)
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
			mainScreen.SetActiveRecursively(true);
            spinner.SetActiveRecursively(false);
            themeScreen.SetActiveRecursively(false);
            levelScreen.SetActiveRecursively(false);
			LoadingPassive();
			
			
          
        }
		
        if (screenState == EScreenState.themeSelection)
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
			RefreshThemePageButtons();
            themeSelectionAlphaBlockStatus = true;
            mainScreen.SetActiveRecursively(false);
            themeScreen.SetActiveRecursively(true);
            levelScreen.SetActiveRecursively(false);
			
			// Centring is deferred 0.6 s through Invoke rather than done during activation.
			// IForceWordToCenter then removes the flags.
			if(PlayerPrefs.HasKey("wordFocus")){
				
				Invoke("IForceWordToCenter",0.6f);
			}
			
			LoadingPassive();
			
        }
		
        if (screenState == EScreenState.levelSelection)
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
			int currentTheme = ThemeLevelManager.GetCurrentTheme();
				
				
			// A level number saved under "openlevelpage" makes the list start at that level's
			// page, one past getLevelPageNumber's result. Both keys are reset to -1 so the jump
			// applies once.
			int setLevelPage=PlayerPrefs.GetInt("openlevelpage",-1);
			int openthemepage=PlayerPrefs.GetInt("openthemepage",-1);
			List<VO_LevelObject> list;
		 	if(setLevelPage!=-1){
					int lpn=ThemeLevelManager.getLevelPageNumber(setLevelPage);
					print ("tema:"+openthemepage.ToString()+" , level:"+setLevelPage.ToString()+", aa:"+lpn.ToString());
					list= ThemeLevelManager.getLevelsWithPageNumber(currentTheme,lpn+1);
					PlayerPrefs.SetInt("openlevelpage",-1);
					PlayerPrefs.SetInt("openthemepage",-1);
					
			}else{
				list = ThemeLevelManager.getLevelsWithPageNumber(currentTheme, 1);
			}
			
            mainScreen.SetActiveRecursively(false);
            themeScreen.SetActiveRecursively(false);
            levelScreen.SetActiveRecursively(true);
			
			levelListBtnPrev.SetActiveRecursively(false);
						
			
			GameObject dob=null;
						
			for(int olm=1;olm<ThemeLevelManager.getLevelsTotalPageCount(currentTheme)-1;olm++)
			{
				if(olm==1) dob=levelsPageContainer.GetComponent<CustomDragMenu>().dragableObj1;
				if(olm==2) dob=levelsPageContainer.GetComponent<CustomDragMenu>().dragableObj2;
				if(olm==3) dob=levelsPageContainer.GetComponent<CustomDragMenu>().dragableObj3;
			
			}
			// The list is replaced by every level of the theme, so from the page fetches above
			// only the page index they store remains in effect.
			list = ThemeLevelManager.GetAllLevels(currentTheme);
			
			// levelButtons holds every spawned level button. They are destroyed before the rebuild so
			// buttons never stack.
			if (levelButtons.Count > 0)
			{
			foreach (GameObject k in levelButtons)
					{
					Destroy(k.transform.gameObject);
					}
				levelButtons.Clear();
			}
			
			
			int counter=0;
			// One button per level, placed at the grid slot with the same index and parented to
			// that slot's parent. The grid must have at least as many slots as the theme has
			// levels.
			foreach (VO_LevelObject obj in list)
			{
				GameObject go = (GameObject)Instantiate(	Resources.Load("LevelButton"), 
					levelsPageContainer.GetComponent<LevelGrid>().gridContents[counter].transform.position, 
					Quaternion.identity);
				go.transform.parent = levelsPageContainer.GetComponent<LevelGrid>().gridContents[counter].transform.parent;
			
				go.transform.GetComponent<LevelButtonController>().LevelButtonActive(obj);
				go.transform.localScale=new Vector3(2.632988f,2.632988f,2.632988f);
				levelButtons.Add(go);
				counter++;
			}
			print(levelsPageContainer.transform.GetChild(0).transform.name+" x:"+levelsPageContainer.transform.GetChild(0).transform.localPosition.x.ToString());
			// Reads the page from the scroll offset of the container's first child, with pages
			// 1281 units apart: 0 gives 1, -1281 gives 2 and -2562 gives 3. Any other offset keeps
			// the previous index.
			if(levelsPageContainer.transform.GetChild(0).transform.localPosition.x==0.0f)
			{
				ThemeLevelManager.levelPageIndex=1;
			}
			if(levelsPageContainer.transform.GetChild(0).transform.localPosition.x==-1281)
			{
				ThemeLevelManager.levelPageIndex=2;
			}
			if(levelsPageContainer.transform.GetChild(0).transform.localPosition.x==-2562)
			{
				ThemeLevelManager.levelPageIndex=3;
			}
			// These rules cover only pages 1 to 3, with Next hidden on 3 whatever the theme's page
			// count.
			if( ThemeLevelManager.levelPageIndex==1){
				levelViewNextButton.SetActiveRecursively(true);
				levelViewPrevButton.SetActiveRecursively(false);
			}
			if( ThemeLevelManager.levelPageIndex==2){
				levelViewNextButton.SetActiveRecursively(true);
				levelViewPrevButton.SetActiveRecursively(true);
			}
			if( ThemeLevelManager.levelPageIndex==3){
				levelViewNextButton.SetActiveRecursively(false);
				levelViewPrevButton.SetActiveRecursively(true);
			}
			
			Debug.Log("sayfa no :"+ThemeLevelManager.levelPageIndex);
			
			LoadingPassive();
        }
    }
	
	/// <summary>
	/// Reads only the first three themes, so GetThemes must return at least three. A lock icon is
	/// shown exactly when its theme is not unlocked.
	/// </summary>
	private void RefreshThemePageButtons(){
		List<VO_ThemeObject> themes = ThemeLevelManager.GetThemes ();
		for(int i=0;i<3;i++){
			
			if(themes[i].unlocked == true){
				themelockIcons[i].enabled=false;
				themelockIconstop[i].enabled=false;
			}
			else{
				themelockIcons[i].enabled=true;
				themelockIconstop[i].enabled=true;
			}
		}
		 
	}
	
	/// <summary>
	/// Replaces the current buttons with one per level. The grid and parent come from the
	/// arguments, while the debug count reads the LevelGridParent field.
	/// </summary>
	private void FillLevels(List<VO_LevelObject> list, GameObject _LevelGridParent, GameObject _levelScreen){
		// Buton silme iþlemi   
		if (levelButtons.Count > 0)
		{
			foreach (GameObject k in levelButtons)
				{
				Destroy(k);
				}
			levelButtons.Clear();
		}
		
		
		int counter=0;
		foreach (VO_LevelObject obj in list)
		{
			print(LevelGridParent.GetComponent<LevelGrid>().gridContents.Count.ToString());
			List<Transform> _gridContents = _LevelGridParent.GetComponent<LevelGrid>().gridContents;
			GameObject go = (GameObject)Instantiate(	Resources.Load("LevelButton"), 
			_gridContents[counter].transform.position, 
			Quaternion.identity);
			
			go.transform.parent = _levelScreen.transform;
			
			go.transform.GetComponent<LevelButtonController>().LevelButtonActive(obj);
			go.transform.localScale=new Vector3(1.8f,1.8f,1.8f);
			levelButtons.Add(go);
			counter++;
		}
	}

	/// <summary>
	/// The same rebuild as the three-argument overload, but it uses the LevelGridParent and
	/// levelScreen fields.
	/// </summary>
	private void FillLevels(List<VO_LevelObject> list){
		// Buton silme i?lemi   
		
		if (levelButtons.Count > 0)
		{
			foreach (GameObject k in levelButtons)
				{
				Destroy(k);
				}
			levelButtons.Clear();
		}
		int counter=0;
		foreach (VO_LevelObject obj in list)
		{
			List<Transform> _gridContents = LevelGridParent.GetComponent<LevelGrid>().gridContents;
			GameObject go = (GameObject)Instantiate(	Resources.Load("LevelButton"), 
			_gridContents[counter].transform.position, 
			Quaternion.identity);
			
			go.transform.parent = levelScreen.transform;
			
			go.transform.GetComponent<LevelButtonController>().LevelButtonActive(obj);
			go.transform.localScale=new Vector3(1.8f,1.8f,1.8f);
			// The second assignment is the one that stays, so buttons end at 2.632988, the scale
			// setScreenState uses.
			go.transform.localScale=new Vector3(2.632988f,2.632988f,2.632988f);
			levelButtons.Add(go);
			counter++;
		}
		
	}
	

	public void ShowThemeList ()
	{
		setScreenState(EScreenState.themeSelection);
	}

	public void ShowLevelList ()
	{
		setScreenState(EScreenState.levelSelection);
	}

	public void StartGame()
	{
		setScreenState(EScreenState.mainScreen);
	}

	void Sil(){
		PlayerPrefs.DeleteAll();
		print("Deleted all");
		Application.Quit();
	}
	
	// Update is called once per frame
	void  Update (){

		if(Input.GetKeyDown(KeyCode.Q)){Sil();}
		
		// The same one-step back order as Button_Back. On the main screen, it opens the exit
		// confirmation instead.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(screenState == EScreenState.mainScreen){
				exitScreen.SetActiveRecursively(true);
			}
			if(screenState == EScreenState.themeSelection){
				setScreenState(EScreenState.mainScreen);
			}
			if(screenState == EScreenState.levelSelection){
				setScreenState(EScreenState.themeSelection);
			}
		}
		
		if (Input.GetKeyDown (KeyCode.Q)) {
			if (screenState == EScreenState.mainScreen) {
				exitScreen.SetActiveRecursively (true);
			}
			if (screenState == EScreenState.themeSelection) {
				setScreenState (EScreenState.mainScreen);
			}
			if (screenState == EScreenState.levelSelection) {
				setScreenState (EScreenState.themeSelection);
			}
		}
		
		if(pressed){
			if(Input.mousePosition.x!=beforePressedCordX)
			{
				
				dragMenuController.dragEnable();
			}
		}
		
		//Distance calculation to regress alpha depends on objects
		disto= Vector3.Distance(new Vector3(0,themeButtons[0].transform.localPosition.y,themeButtons[0].transform.localPosition.z), themeButtons[0].transform.localPosition);
		disto=Mathf.Abs(disto);
		bool ortada=true;
		
		if(themeButtons [0].transform.localPosition.x > 0 || themeButtons [0].transform.localPosition.x < -esik3){
			ortada = false;
		}
		
		if(disto>=esik1 && disto<esik2 && ortada){
			// First band: opa falls from 255 to 0 as disto goes from 0 to 560. At disto 280, opa
			// is 127.5, giving tex and tex2 0.5 alpha each and tex3 0.
			opa=255-((disto/(esik2-esik1))*255);
			
			SetAlpha(tex.renderer.material, opa / 255);
			SetAlpha(tex2.renderer.material, (1 - (opa / 255)));
			SetAlpha(tex3.renderer.material, 0);
		}
		
		if(disto>=esik2 && disto<esik3 && ortada){
			// Second band: opa rises from 0 at 560 to 255 at 1120. At disto 840, opa is 127.5,
			// giving tex2 and tex3 0.5 each. Beyond 1120, nothing is updated.
			opa=255-(((esik3-disto)/(esik3-esik2))*255);
			SetAlpha(tex.renderer.material,0);
			SetAlpha(tex2.renderer.material, 1-(opa/255));
			SetAlpha(tex3.renderer.material,opa/255);
		}

	}

	/// <summary>
	/// Cross-fades by a 0 to 1 value. At 0.2, tex gets 0.34 and tex2 0.66. At 0.5, tex2 gets about
	/// 0.4985 and tex3 about 0.5015. Exactly 0, 0.33 or 0.66 and above changes nothing.
	/// </summary>
	public void changeThemeSelection(float value){
		if(value>0 && value<0.33){
			SetAlpha(tex.renderer.material, 1-(value)*3.3f);
			SetAlpha(tex2.renderer.material, (value)*3.3f);
		}
		
		if(value>0.33 && value<0.66){
			SetAlpha(tex2.renderer.material, 2-(value)*3.0030031f);
			SetAlpha(tex3.renderer.material, value*3.0030031f-1);
		}
	}
	
	public void SetAlpha(Material material,float alpha){
		// Color is a value type, so the copy is edited and written back. Changing the alpha alone
		// through material.color does not compile.
		Color color = material.color;
		color.a = alpha;
		material.color = color;
	}
}
