/*
 * Carries a theme index and whether it is unlocked.
 */
using UnityEngine;

public class VO_ThemeObject {
	public int themeId;
	public bool unlocked;
	
	
	public VO_ThemeObject(int id, bool isUnlocked) {
		themeId = id;
		unlocked = isUnlocked;
	}
}
