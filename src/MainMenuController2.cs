using UnityEngine;

public class MainMenuController2 : MonoBehaviour {
    public GameObject loader;

	/// <summary>
	/// Disables the start button so a second tap cannot queue another scene load.
	/// </summary>
	public void StartButton(){
        GameObject.Find("BtnStartGame").transform.GetComponent<UIButton>().enabled = false;
        loader.SetActiveRecursively(true);
        // The one-second delay gives the loader object a chance to show before the scene switch.
        Invoke("load", 1);
    }
    void load() {
        Application.LoadLevel("level_1");
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
