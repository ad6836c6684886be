/*
 * At start, initialises ThemeLevelManager with true and logs the total stars for themes 1 and 2.
 */
using UnityEngine;

public class Arge : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
		ThemeLevelManager.init(true);
		
		Debug.Log(ThemeLevelManager.GetTotalStarsFromTheme(1).ToString());
		Debug.Log(ThemeLevelManager.GetTotalStarsFromTheme(2).ToString());
    }
}
