/*
 * Decides at scene start whether to show an AdMob medium-rectangle banner at the bottom centre on
 * Android, and hides it when the component is disabled. The decision comes from theme and level
 * numbers parsed from the loaded scene name, and is stored in Constants.bannerEnabled so that
 * OnDisable hides the banner only if Start created one.
 */
using UnityEngine;



public class AdmobController : MonoBehaviour
{
	string themestring;
	string levelstring;
	int currentLevel;
	int currentTheme;
	
    // Use this for initialization
    void Start()
    {
		// Non-template names must contain an underscore with numbers after "theme" and "level", or
		// the indexing and int.Parse throw. For example, theme1_level3 gives theme 0, level 2 (no
		// banner), while theme2_level1 gives theme 1 (banner).
		string[] numbers = Application.loadedLevelName.Split('_');
		
		if(!Application.loadedLevelName.StartsWith("sablon")) 
        {
			themestring = numbers[0].Replace("theme",string.Empty);
			levelstring = numbers[1].Replace("level",string.Empty);
			
			currentLevel = int.Parse(levelstring);
			currentLevel--; // 0 base hale geldi
			
			currentTheme = int.Parse(themestring);
			currentTheme--; // 0 base hale geldi
		}
		else
		{
			// Template scenes count as theme 1, which is not 0, so they always get the banner.
			currentLevel = 1;
			currentTheme = 1;
		}
		
		if(currentTheme == 0 && currentLevel < 3)
		{
			Constants.bannerEnabled = false;
		}
		else
		{
			Constants.bannerEnabled =true;
		}
		
		if(Constants.bannerEnabled)
		{
	        AdMobAndroid.init(WebSettings.admobBannerAd);
	        AdMobAndroid.createBanner( AdMobAndroidAd.MediumRect, AdMobAdPlacement.BottomCenter);
		}
    }

    // Update is called once per frame
    void Update()
    {
        
    }
	
	void OnDisable()
    {
		if(Constants.bannerEnabled)
		AdMobAndroid.hideBanner( true );
    }
	

}
