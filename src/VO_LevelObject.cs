/*
 * Carries one level's index, best star count and unlocked flag.
 */
using UnityEngine;

public class VO_LevelObject{
	public int levelId;
	public int activeStar;
	public bool unlocked;
	
	public VO_LevelObject(int id, int stars, bool isUnlocked){
		levelId = id;
		activeStar = stars;
		unlocked = isUnlocked;
	}

}
