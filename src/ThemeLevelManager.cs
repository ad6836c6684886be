/*
 * Keeps game progress in PlayerPrefs behind static helpers. init seeds or loads it, the getters
 * turn stored flags into theme and level objects and pages, and the unlock and next-level methods
 * move the player forward. theme_T marks theme T unlocked, theme_T_L marks a level unlocked,
 * star_T_L holds best stars and levelpageIndex_T holds the last page. A flag counts only when it
 * equals 1, and missing keys read as 0. The static indexes load from storage only through init.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public static class ThemeLevelManager {
	
	
	/// <summary>
	/// These are level counts indexed by theme id, and the list length decides how many themes
	/// exist.
	/// </summary>
	public static List<int> ThemeLevelCounts = new List<int>(new int[]{24,24,20});
	
	private static int levelPerPage = 8;
	public static  int themeIndex = 0;
	public static  int levelIndex = 0;
	public static int levelPageIndex = 0;
	
	
	
	
	
	/// <summary>
	/// Seeds or reads progress with init(false) first, so the given indexes are the ones kept.
	/// </summary>
	public static void init (int tid,int lid) {
		init(false);
		themeIndex = tid;
		levelIndex = lid;
	}
	public static void init (bool cleanOnStart){
		// DeleteAll erases every PlayerPrefs key of the application, not only progress keys.
		if(cleanOnStart){
			PlayerPrefs.DeleteAll();
		}
	
		// If theme_0 is present, storage counts as seeded. On first run every flag is written as
		// 0, then theme 0 and its first level are opened.
		if(!PlayerPrefs.HasKey("theme_0")){
			for (int i = 0; i < ThemeLevelCounts.Count; i++) {
				PlayerPrefs.SetInt("theme_"+i,0);
				for(int j = 0; j < ThemeLevelCounts[i]; j++) 
					PlayerPrefs.SetInt("theme_"+i+"_"+j,0);
			}
			themeIndex = 0;
			levelIndex = 0;
			
			PlayerPrefs.SetInt("themeIndex",themeIndex);
			PlayerPrefs.SetInt("levelIndex",levelIndex);
			
			PlayerPrefs.SetInt("theme_0",1);
			PlayerPrefs.SetInt("theme_0_0",1);
			PlayerPrefs.SetInt("tutorial_showed",0);
			PlayerPrefs.SetInt("locked_theme_message_0",0);
			PlayerPrefs.SetInt("locked_theme_message_1",0);
			PlayerPrefs.SetInt("locked_theme_message_2",0);
			
			
		} else {
			themeIndex = PlayerPrefs.GetInt("themeIndex",0);
			levelIndex = PlayerPrefs.GetInt("levelIndex",0);
		}
	}
	
	
	//----------------
	
	public static void setCurrentTheme (int i ) {
		PlayerPrefs.SetInt("themeIndex",i);
		themeIndex = i;
		
		// Restores that theme's last shown page, or 0 if none was saved.
		levelPageIndex = PlayerPrefs.GetInt("levelpageIndex_"+i,0);
	
	}
	public static int GetCurrentTheme () {
		// Reads the stored value rather than the static field, and returns 0 when the key is
		// missing.
		return PlayerPrefs.GetInt("themeIndex");
	}
	
	// bool return true/false (unlocked or not)
	public static bool GetThemeStatus (int tid) {
		if( PlayerPrefs.GetInt("theme_"+tid,0) == 1 )
			return true;
		return false;
	}
	
	public static bool GetLevelStatus (int tid, int lid) {
		// Reports every level as available without reading its flag.
		return true;
	}
	
	public static List<VO_ThemeObject> GetThemes () {
		List<VO_ThemeObject> o = new List<VO_ThemeObject>();
		for (int i = 0; i < ThemeLevelCounts.Count ;i++) {
			if( PlayerPrefs.GetInt("theme_"+i,0) == 1 )
				o.Add(new VO_ThemeObject(i,true));
			else 
				o.Add(new VO_ThemeObject(i,false));
		}
		return o;
	}
	
	public static int getLevelsTotalPageCount (int themeid) {
		int themeLevelCount = GetLevelCount(themeid);
		// Rounds up so a partial page counts: 24 levels over 8 per page give 3 pages, and 20 give
		// 3.
		int c = Mathf.CeilToInt((float)themeLevelCount/(float)levelPerPage);
		return c;
	}
	
	public static int getLevelPageNumber(int l){
	// The division inside the cast is integer division, so l = 9 gives 1 and l = 7 gives 0.
	int o = Mathf.CeilToInt((float)(l/levelPerPage));
	return o;
	}
	
	public static List<VO_LevelObject> getLevelsWithPageNumber(int themeid,int page){ // single page max levelPerPage = 8 levels
	List<VO_LevelObject> levelList = new List<VO_LevelObject>();
		
		// Pages are one-based, so 0 or a negative page becomes page 1.
		if(page<1)
			page = 1;
		
	int themeLevelCount = GetLevelCount(themeid);
	int pageCount = Mathf.CeilToInt((float)themeLevelCount/(float)levelPerPage);
		
		// The page is stored before clamping to pageCount, so an oversized request is saved as
		// given.
		levelPageIndex = page;
		PlayerPrefs.SetInt("levelpageIndex_"+themeid,page);
	if(page > pageCount)
		page = pageCount;
	
	/* example page 2 -> 9 - 16 */
	int start = (page-1)*levelPerPage;
	int end = start + levelPerPage;
		
	List<VO_LevelObject> allLevelsOfTheme = GetAllLevels(themeid);
		
		
	// With 20 levels, page 3 starts at index 16 and the bound check stops after index 19, giving 4
	// levels.
	for(int i = start; i < end; i++) {
		if(i > allLevelsOfTheme.Count-1)
			break;
	levelList.Add(allLevelsOfTheme[i]);
	}
		
		return levelList;	
	}
	
	public static int GetLevelCount (int t) {
		// Throws for a theme id outside ThemeLevelCounts.
		return ThemeLevelCounts[t];
	}
	
	public static List<VO_LevelObject> GetLevelsFromTheme (int themeId) {
		List<VO_LevelObject> o = new List<VO_LevelObject>();
		for (int i = 0; i < ThemeLevelCounts[themeId] ;i++) {
			if( PlayerPrefs.GetInt("theme_"+themeId+"_"+i,0) == 1 )
				o.Add(new VO_LevelObject(i,getStar(themeId,i),true));
			else 
				o.Add(new VO_LevelObject(i,getStar(themeId,i),false));
		}
		return o;
	}
	public static int GetTotalUnlockStarCount(int themeId){
		return Constants.themeUnlockStarCounts[themeId];
	}
	public static int GetTotalStarsFromTheme(int themeId ){
		// themeId is one-based here, so 1 sums theme 0. Stars of locked and unlocked levels are
		// both added.
		themeId--;
		List<VO_LevelObject> o = new List<VO_LevelObject>();
		for (int i = 0; i < ThemeLevelCounts[themeId] ;i++) {
			if( PlayerPrefs.GetInt("theme_"+themeId+"_"+i,0) == 1 )
				o.Add(new VO_LevelObject(i,getStar(themeId,i),true));
			else 
				o.Add(new VO_LevelObject(i,getStar(themeId,i),false));
		}
		int totalStarCount = 0;
		foreach(VO_LevelObject v in o){
			totalStarCount += v.activeStar ;
		}
		Debug.Log("Toplam level "+ThemeLevelCounts[themeId]);
		Debug.Log("toplam star:"+totalStarCount);
		
		return totalStarCount;
	}
	public static List<VO_LevelObject> GetAllLevels (int themeId) {
		List<VO_LevelObject> o = new List<VO_LevelObject>();
		for (int i = 0; i < ThemeLevelCounts[themeId] ;i++) {
			
			bool s = PlayerPrefs.GetInt("theme_"+themeId+"_"+i,0) == 1;
			
			o.Add(new VO_LevelObject(i,getStar(themeId,i),s));
		}
		return o;
	}
	// LEVEL ACTIONS
	
	public static int GetLastLevel(int tid) {
		// This is the level count, one past the last level index.
		return ThemeLevelCounts[tid];
	}
	
	public static int GetLastUnlockedLevel(int tid) {
		// Scans from level 0 and stops at the first locked level, so later unlocked levels past a
		// gap are not seen. Returns 0 when level 0 is locked.
		int t = 0;
		for (int i = 0; i < ThemeLevelCounts[tid] ;i++) {
			
			if(PlayerPrefs.GetInt("theme_"+tid+"_"+i,0) == 1){
				t = i;
			} else {
				break;
			}
		}
		return t;
	}
		
	public static Dictionary<string,int> GetNextLevel(int tid, int lid) {
		// With 24 levels, lid 22 moves to 23, while lid 23 moves on to the next theme.
		if(GetLevelCount(tid) > lid+1){  // başka level var
			Dictionary<string,int> o = new Dictionary<string, int>();
				o.Add("levelid",lid+1);
				o.Add("themeid",tid);
				o.Add("game_ended",0);	// bu önemli, ana menüye atıyor oyun bitince!
				o.Add("word_ended",0);
				
			return o;
		} else { // yeni bir tema olacak
			int newTheme = tid+1;
			// A next theme counts only if its theme_ key was written, which init does for each
			// theme in ThemeLevelCounts.
			if(PlayerPrefs.HasKey("theme_"+newTheme)) {
				Dictionary<string,int> o = new Dictionary<string, int>();
					o.Add("levelid",0);
					o.Add("themeid",newTheme);
					o.Add("game_ended",0);
					o.Add("word_ended",1); // bu değerde level_end prefab geliyor
				return o;
			} else {
				// Past the last theme, the result points to theme 0 level 0 with game_ended set.
				Dictionary<string,int> o = new Dictionary<string, int>();
					o.Add("levelid",0);
					o.Add("themeid",0);
					o.Add("game_ended",1); // bu değerde level_end prefab geliyor
					o.Add("word_ended",0);
				return o;
			}
		}
	}
	
	
	public static Dictionary<string,int> GetNextLevel(int tid) {
		// Advances from the last unlocked level instead of a given one.
		int last_unlocked_level_id = GetLastUnlockedLevel(tid);
		
		Debug.Log("last unlocked level:"+last_unlocked_level_id);
		Debug.Log("level count"+GetLevelCount(tid));
		
		if(GetLevelCount(tid) > last_unlocked_level_id+1){  // başka level var
			Dictionary<string,int> o = new Dictionary<string, int>();
				o.Add("levelid",last_unlocked_level_id+1);
				o.Add("themeid",tid);
				o.Add("game_ended",0);	
				o.Add("word_ended",0);
				
			return o;
		} else { // yeni bir tema olacak
			int newTheme = tid+1;
			if(PlayerPrefs.HasKey("theme_"+newTheme)) {
				Dictionary<string,int> o = new Dictionary<string, int>();
					o.Add("levelid",0);
					o.Add("themeid",newTheme);
					o.Add("game_ended",0);
					o.Add("word_ended",1); // bu değerde level_end prefab geliyor
				return o;
			} else {
				Dictionary<string,int> o = new Dictionary<string, int>();
					o.Add("levelid",0);
					o.Add("themeid",0);
					o.Add("game_ended",1); // bu değerde level_end prefab geliyor
					o.Add("word_ended",0); 
				return o;
			}
		}
	}
	
	public static string levelSceneString(int tid, int lid) {
		int l = lid+1;
		// The level is padded to two digits, with a literal 0 before the theme: tid 0 and lid 8
		// give theme01_level09.
		string level = (l<10 ? "0"+l : ""+l);
		int t = tid+1;
		return "theme0"+t+"_level"+level;
	}
		

	public static Dictionary<string,int> UnlockNextLevel(int tid, int lid) {
		Dictionary<string,int> o = GetNextLevel(tid,lid);
			// Opens the next level unless the game has ended. When a new theme starts, that level
			// is unlocked again along with the theme.
			if(o["game_ended"] != 1){
				UnlockLevel(o["themeid"],o["levelid"]);
			}
			if(o["word_ended"] == 1){	
				UnlockLevel(o["themeid"],o["levelid"]);
				UnlockTheme(o["themeid"]);
			}	
		return o;
	}
	
	public static void UnlockNextLevel(int tid) {
		Dictionary<string,int> o = GetNextLevel(tid);
		if(o["game_ended"] != 1){
			UnlockLevel(o["themeid"],o["levelid"]);
		} else {
			
		}
	}
	
	//stats
	public static void setStar(int tid, int lid, int star){
			// Keeps only the best result, so an equal or lower score leaves the stored value.
			if(star > getStar(tid,lid)){
				
				PlayerPrefs.SetInt("star_"+tid+"_"+lid,star);

			}
		
	}
	
	//set theme and levels
	
	public static void UnlockNextTheme () {}
	
	public static void UnlockLevel (int theme, int level) {
		PlayerPrefs.SetInt("theme_"+theme+"_"+level,1);
	}
	
	
	public static void UnlockTheme (int theme) {
		// Unlocking a theme also opens its level 0.
		PlayerPrefs.SetInt("theme_"+theme,1);
		PlayerPrefs.SetInt("theme_"+theme+"_0",1);
	}
	
	//-------------------------------------------------
	// get stats
	public static int getStar(int tid, int lid){
		return PlayerPrefs.GetInt("star_"+tid+"_"+lid,0);
	}
}
