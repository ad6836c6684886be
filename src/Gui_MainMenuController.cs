/*
 * Switches the main menu between three screens: main, theme selection and level selection.
 * setScreenState records the state, activates or deactivates the screen objects and slides screens
 * horizontally with 1s EaseInOutBack tweens. The show methods and BackButton are the entry points
 * that move between states.
 */
using UnityEngine;
using Holoville.HOTween;

public class Gui_MainMenuController : MonoBehaviour {

    public GameObject mainScreen;
    public GameObject themeScreen;
    public GameObject levelScreen;
	
	public enum EScreenState : int { mainScreen = 0, themeSelection, levelSelection };
	
	public EScreenState screenState;
	
	
	// Use this for initialization
	void Start ()
    {
		// The main-screen branch starts no tween, so it can run before HOTween.Init.
		setScreenState(EScreenState.mainScreen);
		
		Holoville.HOTween.HOTween.Init(true, true, true);
	}

    // Update is called once per frame
    void Update () {

    }
	
	
	void setScreenState(EScreenState sc)
	{
		screenState = sc;
		
		if(screenState == EScreenState.mainScreen)
		{
			mainScreen.SetActiveRecursively(true);
			themeScreen.SetActiveRecursively(false);
			levelScreen.SetActiveRecursively(false);
		}
		
		if(screenState == EScreenState.themeSelection)
		{
			mainScreen.SetActiveRecursively(false);
			themeScreen.SetActiveRecursively(true);
			levelScreen.SetActiveRecursively(false);
			
			// Parks the theme screen at x 1200, off to the right, and then slides it to x 30.
			themeScreen.transform.localPosition = new Vector3(1200f , themeScreen.transform.localPosition.y , themeScreen.transform.localPosition.z);

			TweenParms tp = new TweenParms().
				Prop("localPosition",new Vector3(30f , themeScreen.transform.localPosition.y , themeScreen.transform.localPosition.z)).
				Ease(EaseType.EaseInOutBack);
			
			HOTween.To(themeScreen.transform,1f,tp);
			
		}
		
		if(screenState == EScreenState.levelSelection)
		{
			// The theme screen is not deactivated here; it slides out to x -1300 while the level
			// screen slides in.
			TweenParms tp = new TweenParms().
				Prop("localPosition",new Vector3(-1300f , themeScreen.transform.localPosition.y , themeScreen.transform.localPosition.z)).
				Ease(EaseType.EaseInOutBack);
			
			HOTween.To(themeScreen.transform,1f,tp);
		
			
			
			// The level screen takes its y and z from the theme screen so the two line up.
			levelScreen.transform.localPosition = new Vector3(1200f , themeScreen.transform.localPosition.y , themeScreen.transform.localPosition.z);
			
			levelScreen.SetActiveRecursively(true);

			
			TweenParms tp2 = new TweenParms().
				Prop("localPosition",new Vector3(30f , themeScreen.transform.localPosition.y , themeScreen.transform.localPosition.z)).
				Ease(EaseType.EaseInOutBack);
			
			HOTween.To(levelScreen.transform,1f,tp2);
			

		}
		
		
	}
	
	public void ShowThemeList()
	{
		setScreenState(EScreenState.themeSelection);
	}
	
	public void ShowLevelList()
	{
		setScreenState(EScreenState.levelSelection);
	}
	
	public void StartGame()
	{
	}
	
	/// <summary>
	/// Steps back one screen. Because the themeSelection check runs first and sets mainScreen, the
	/// second check cannot also fire in the same call.
	/// </summary>
	public void BackButton()
	{
		print("back");
		
		if(screenState == EScreenState.themeSelection)
		{
			setScreenState(EScreenState.mainScreen);
		}
		
		if(screenState == EScreenState.levelSelection)
		{
			setScreenState(EScreenState.themeSelection);
		}
		
	}
}
