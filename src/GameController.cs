/*
 * Runs one level scene. Start reads the theme and level indices from the scene name, gathers the
 * stars, thorns and balloon parts, and PrepareLevel places the balloon at a checkpoint. A hit on a
 * hazard layer goes through ballonDie to FinishFail, which after a delay locks the balloon, shows
 * the finish panel in fail layout and nearly stops time. FinishSuccess schedules IFinishSuccess,
 * which chooses a theme-unlock, all-finished, game-over or plain success panel and saves stars.
 * Star progress lives in collectedStars, is copied per checkpoint, and is restored from that copy
 * on replay; settings and progress persist in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Linq;


public class GameController : MonoBehaviour
{
    /// <summary>
    /// Indexed by checkPointOrder. PrepareLevel spawns the balloon at the first child of
    /// checkPoints[checkPointOrder], so entry 0 and its child must exist for the first start.
    /// </summary>
    public List<Transform> checkPoints = new List<Transform>();
    /// <summary>
    /// Parallel to liveThornsStartupPositions: both are filled in the same loop in Start, so index
    /// i of one always matches index i of the other.
    /// </summary>
    public List<Transform> liveThorns = new List<Transform>();
    public List<Vector3> liveThornsStartupPositions = new List<Vector3>();
    /// <summary>
    /// Board star sprites. StarCollected lights them in collection order, not by which star was
    /// taken.
    /// </summary>
    public List<GameObject> tableStars = new List<GameObject>();
    /// <summary>
    /// FinishPanelStarsStatus touches indexes 0 to 4, so this list needs at least five entries.
    /// SuccesStarsActivate lights the first collectedStars.Count of them.
    /// </summary>
    public List<GameObject> finishPanelStars = new List<GameObject>();

    /// <summary>
    /// Captured once in StarObjectsApply and used to put collected stars back when a run resets.
    /// </summary>
    private Dictionary<string, Vector3> starsStartupPositions = new Dictionary<string, Vector3>();

    /// <summary>
    /// Keys are "star_1" to "star_5". Every name in collectedStars must be one of these keys,
    /// because CollectibleStarsRePosition indexes this dictionary with it.
    /// </summary>
    public Dictionary<string, GameObject> collectibleStars = new Dictionary<string, GameObject>();


    private List<string> jdss = new List<string>();

    private Transform startpoint;
    private Transform endpoint;
    public GameObject Ballon;
    /// <summary>
    /// Index into checkPoints of the current respawn point, and also the key looked up in
    /// activateList.
    /// </summary>
    private int checkPointOrder;
    /// <summary>
    /// True while play is live. onCollision ignores hits while it is false, and death, pause and
    /// every finish path set it false.
    /// </summary>
    public bool gameStatus;
    public BallonController ballonController;
    public GameObject successPanel;
    public GameObject finishPanel;
    public GameObject currentPanel;

    public bool tutorialMode;

    public GameObject ballonTop;
    public GameObject ballonBottom;
    public AudioSource Sound;
    /// <summary>
    /// Holds the force saved by setBallonDefaultForce. If setBallonCurrentForce runs first, it
    /// writes the default zero vector.
    /// </summary>
    private Vector3 tempBallonForce;
    public GameObject ballonLamp;

    public GameObject loading;
    /// <summary>
    /// Filled by justFinishAttraction. LoadNextLevel loads it unless the level is the theme's last
    /// one.
    /// </summary>
    private string nextLevelSceneString = string.Empty;

    /// <summary>
    /// Zero-based after Start. The scene "level5" becomes 4.
    /// </summary>
    public int currentLevel;
    public int currentTheme;
    private string themestring;
    private string levelstring;

    public AudioClip balon_itme;
    public AudioClip balon_carpma;
    public AudioClip balon_patlama;
    public AudioClip bolum_basarili;
    public AudioClip bolum_basarisiz;

    public SoundManager soundManager;

    public GameObject failTitleLabel;
    public GameObject pauseTitleLabel;
    public GameObject successTitleLabel;

    public GameObject FailStars;
    public GameObject Stars;


    public GameObject tutorialContainer;


    #region holders

    private GameObject btnPause;
    public tk2dSprite endPointSprite;
    /// <summary>
    /// PrepareLevel returns at once while this is true and clears it at its end.
    /// </summary>
    private bool PrepareLevelTriggered;

    #endregion

    private bool gamePaused;
    public GameObject Button_Pause;
    /// <summary>
    /// Makes Button_Next schedule the scene load once per scene.
    /// </summary>
    private bool nextButtonPressed;
    public GameObject dinamit;
    public GameObject allLevelsFinishedPanel;
    public GameObject themeUnlockedPanel;
    public GameObject themeFinishedPanel;
    public GameObject gameOverPanel;
    /// <summary>
    /// Set by IFinishSuccess and cleared by PrepareLevel. Button_Replay uses it to choose between a
    /// restart from checkpoint 0 and a respawn at the current checkpoint.
    /// </summary>
    private bool gameIsSuccess;


    /// <summary>
    /// Checkpoint indices already reached. Each index is accepted once. CollectibleStarsRePosition
    /// keeps a star snapshot only when checkPointOrder is in here.
    /// </summary>
    private Dictionary<int, bool> activateList = new Dictionary<int, bool>();
    private Dictionary<int, bool> activateCheckpointFirstTime = new Dictionary<int, bool>();
    #region startup


    private Dictionary<int, List<string>> checkPointFix = new Dictionary<int, List<string>>();

    private Vector3 ballonMoveVector = new Vector3();

    private bool keepCollectedStarCount;
    private int which_jdss;

    /// <summary>
    /// Runs in the editor when gizmos are drawn. It links ballonController to the object named
    /// "Ballon" without manual assignment.
    /// </summary>
    void OnDrawGizmos()
    {
        if (GameObject.Find("Ballon") != null)
        {
            ballonController = GameObject.Find("Ballon").GetComponent<BallonController>();
        }
    }

    #endregion
    /// <summary>
    /// Set only by checkPointActivated3, to the star count at that checkpoint.
    /// </summary>
    private int collectedStarCount;

    #region class methods

    private bool checkpointmaster;
    private int lastCheckPointOrder;

    #endregion

    public void showAd()
    {
        if (reklamCiksinmi())
        {
            Interstitials.showAd();
        }
    }

    /// <summary>
    /// Theme 0, levels 0 to 2 return false without touching the counter. Otherwise the stored
    /// "oyunsayi" count is read, and the result is true when that count is a multiple of three. The
    /// count plus one is stored either way. Starting from 0, calls return true, false, false, true,
    /// so every third eligible call is true.
    /// </summary>
    public bool reklamCiksinmi()
    {
        if(currentTheme == 0 && currentLevel < 3)
        {
            return false;
        }
        int oyunSayi = PlayerPrefs.GetInt("oyunsayi", 0);
        if (oyunSayi % 3 == 0)
        {
            oyunSayi++;
            PlayerPrefs.SetInt("oyunsayi", oyunSayi);
            return true;
        }
        else
        {
            oyunSayi++;
            PlayerPrefs.SetInt("oyunsayi", oyunSayi);
            return false;
        }
    }

    /// <summary>
    /// Any contact with an object on one of the four listed layers ends the run once, because
    /// gameStatus is cleared before ballonDie runs.
    /// </summary>
    public void onCollision(Collision collision)
    {
        if (gameStatus == true)
        {
            // LayerMask.NameToLayer returns -1 for an undefined name, and an object layer is never
            // -1, so a missing layer name simply never matches.
            if (collision.gameObject.layer == LayerMask.NameToLayer("picklayer") || collision.gameObject.layer == LayerMask.NameToLayer("Pick") || collision.gameObject.layer == LayerMask.NameToLayer("killer") || collision.gameObject.layer == LayerMask.NameToLayer("killer_bee"))
            {
                if (gameStatus == true)
                {
                    // Hides the face eye first. ballonDie then drives the rest of the death
                    // sequence.
                    ballonController.BallonTop.GetComponent<BallonTopController>().eye.transform.gameObject.SetActiveRecursively(false);

                    gameStatus = false;


                    ballonDie();
                }
                else
                {
                    if (collision.gameObject.name != "body")
                    {
                        ballonController.BallonTop.GetComponent<BallonTopController>().eye.transform.gameObject.SetActiveRecursively(false);

                        gameStatus = false;

                        ballonDie();
                    }
                    else
                    {
                        if (collision.gameObject.name == "candy_bullet(Clone)")
                        {
                            ballonController.BallonTop.GetComponent<BallonTopController>().eye.transform.gameObject.SetActiveRecursively(false);


                            gameStatus = false;

                            ballonDie();
                        }
                        else
                        {
                            if (collision.gameObject.transform.parent.name == "18_Bee" && collision.gameObject.name == "body")
                            {
                                ballonController.BallonTop.GetComponent<BallonTopController>().eye.transform.gameObject.SetActiveRecursively(false);


                                gameStatus = false;

                                ballonDie();
                            }
                        }
                    }

                }
            }
        }

    }

    /// <summary>
    /// The order matters. The lamp is hidden in theme 1 and the ropes are dropped. The "die" face
    /// plays. Both halves turn kinematic so physics stops moving them, and the bottom mesh is
    /// hidden. The controller then runs its own death, and FinishFail shows the fail panel 0.8 s
    /// later.
    /// </summary>
    public void ballonDie()
    {
        gameStatus = false;
       
        // Only theme index 1 uses the lamp. PrepareLevel re-enables it under the same test.
        if (currentTheme == 1)
        {
            ballonController.ballonLamp.SetActiveRecursively(false);
        }
        ballonController.ropesDisable();
        setMimic("die");
        ballonTop.transform.rigidbody.isKinematic = true;
        ballonBottom.transform.rigidbody.isKinematic = true;
        ballonBottom.transform.GetComponent<MeshRenderer>().enabled = false;
        ballonController.BallonDie();
        FinishFail();
    }

    #region freezer system for checkpoints

    private bool mode = true;
    /// <summary>
    /// Pair with setBallonCurrentForce. Calling this twice in a row overwrites the saved force with
    /// the default one.
    /// </summary>
    public void setBallonDefaultForce()
    {
        tempBallonForce = ballonTop.transform.gameObject.rigidbody.constantForce.force;
        ballonTop.transform.gameObject.rigidbody.constantForce.force = Constants.ballonDefaultCF;
    }

    public void setBallonCurrentForce()
    {
        ballonTop.transform.gameObject.rigidbody.constantForce.force = tempBallonForce;
    }

    #endregion

    #region Sound System

    public void playSound(string which)
    {
    }

    #endregion

    /// <summary>
    /// Runs once from Start. Dictionary.Add throws on duplicate keys, so a second call fails.
    /// GameObject.Find returns null for a missing or inactive object, and reading .transform on
    /// that null throws.
    /// </summary>
    public void StarObjectsApply()
    {
        tableStars.Add(GameObject.Find("board_star_1"));
        tableStars.Add(GameObject.Find("board_star_2"));
        tableStars.Add(GameObject.Find("board_star_3"));
        tableStars.Add(GameObject.Find("board_star_4"));
        tableStars.Add(GameObject.Find("board_star_5"));

        collectibleStars.Add("star_1", GameObject.Find("star_1"));
        collectibleStars.Add("star_2", GameObject.Find("star_2"));
        collectibleStars.Add("star_3", GameObject.Find("star_3"));
        collectibleStars.Add("star_4", GameObject.Find("star_4"));
        collectibleStars.Add("star_5", GameObject.Find("star_5"));

        // Positions are captured before any star can be collected, so they are the level's start
        // positions.
        starsStartupPositions.Add("star_1", collectibleStars["star_1"].transform.position);
        starsStartupPositions.Add("star_2", collectibleStars["star_2"].transform.position);
        starsStartupPositions.Add("star_3", collectibleStars["star_3"].transform.position);
        starsStartupPositions.Add("star_4", collectibleStars["star_4"].transform.position);
        starsStartupPositions.Add("star_5", collectibleStars["star_5"].transform.position);
    }
    
     
    void LoadingActive()
    {
        loading.SetActiveRecursively(true);
    }
    void LoadingPassive()
    {
        loading.SetActiveRecursively(false);
    }

    public void PlaySfx(string n)
    {
        print("PlaySfx:" + n);
        soundManager.PlaySfx(n);
    }


    #region collected stars system

    private bool checkPointActivatedSaveStars;
    private int checkpointStarsIndex;
    private int collectedStar;
    private List<string> collectedStarsInCheckpoint = new List<string>();
    private List<GameObject> collectedStarsList = new List<GameObject>();
    private List<string> freezedCollectedStarsList = new List<string>();
    private List<string> collectedStars = new List<string>();
    #endregion
    /// <summary>
    /// Start's order matters. The balloon parts and end point are found first. The indices are
    /// parsed, and then StarObjectsApply fills the star dictionaries. PrepareLevel reads those
    /// dictionaries.
    /// </summary>
    private void Start()
    {
        btnPause = GameObject.Find("Button_Pause");
        endPointSprite = GameObject.Find("endPoint").transform.GetComponent<tk2dSprite>();
        ballonTop = GameObject.Find("__ballon_top");
        ballonBottom = GameObject.Find("_ballon_bottom");
        ballonTopLeftRope = GameObject.Find("left_rope");
        ballonTopRightRope = GameObject.Find("right_rope");
        if (tutorialContainer != null)
        {
            // The tutorial shows while the "tutorial_showed" key is 0 or absent.
            if (PlayerPrefs.GetInt("tutorial_showed", 0) == 0 && tutorialContainer != null)
            {
                tutorialContainer.SetActiveRecursively(true);
                tutorialMode = true;
                print("tutorial mode true");
            }
            else
            {
                print("tutorial mode false");
                tutorialContainer.SetActiveRecursively(false);
                tutorialMode = false;
            }
        }
        // In tutorial mode gameStatus keeps its default false, so collisions are ignored until
        // other code sets it true.
        if (!tutorialMode) gameStatus = true;     

        // Scene names are expected in the form "themeT_levelL". For example, "theme2_level5"
        // splits into "theme2" and "level5", which gives currentTheme 1 and currentLevel 4 after
        // the decrements below. A name without an underscore has no numbers[1].
        string[] numbers =   Application.loadedLevelName.Split('_');



        if (!Application.loadedLevelName.StartsWith("sablon"))
        {
            themestring = numbers[0].Replace("theme", string.Empty);
            levelstring = numbers[1].Replace("level", string.Empty);
            currentLevel = int.Parse(levelstring);
            currentLevel--;
            currentTheme = int.Parse(themestring);
            currentTheme--;
            
        }
        else
        {
            // Scenes whose names start with "sablon" get fixed indices of 1 and 1. They therefore
            // take the theme 1 paths: the lamp and the "point_finish" end sprite.
            currentLevel = 1;
            currentTheme = 1;
        }

        
        StarObjectsApply();
        ThemeLevelManager.init(false);


        // Sorting by name makes the list order independent of the order FindGameObjectsWithTag
        // returns.
        foreach (Transform g in GameObject.FindGameObjectsWithTag("Thorn").Select(go => go.transform).OrderBy(r => r.name).ToArray())
        {
            liveThorns.Add(g);
            liveThornsStartupPositions.Add(g.transform.position);
        }
        
        startpoint = GameObject.Find("startPoint").transform;
        endpoint = GameObject.Find("endPoint").transform;
        Ballon = GameObject.Find("Ballon");
        // The first start passes true. This resets to checkpoint 0 and clears the activated
        // checkpoints.
        PrepareLevel(true);
        GoogleAnalytics.trackScene("Level_Load_" + currentTheme.ToString() + "_" + currentLevel.ToString());
    }

    /// <summary>
    /// Without options, SendMessage requires a receiver, so the main camera must have a fadeOut
    /// method. Otherwise Unity logs an error.
    /// </summary>
    void fadeOut()
    {
        Camera.main.transform.SendMessage("fadeOut");
    }
    public void percentchange()
    {
    }
    void fadeIn()
    {
        Camera.main.transform.SendMessage("fadeIn");
    }

    #region ballon position processes
    /// <summary>
    /// Undoes ballonDie. The controller state is restored, both hidden meshes are shown again, and
    /// the ropes are re-attached before the pad animations are handled.
    /// </summary>
    private void BallonRePos()
    {
        ballonController.BallonRouse();
        ballonController.BallonToNormal();
        ballonTop.transform.GetComponent<MeshRenderer>().enabled = true;
        ballonBottom.transform.GetComponent<MeshRenderer>().enabled = true;
        ballonController.ropesEnable();
        ReactivateBallonPointsSpriteAnimation();
    }
    #endregion

    public GameObject ballonTopLeftRope;
    public GameObject ballonTopRightRope;

    #region prepare level

    /// <summary>
    /// Shared by the first start and Replay. It restores time scale, controls, stars, balloon
    /// position, thorns and music, and does not touch gameStatus.
    /// </summary>
    private void PrepareLevel(bool toFirstPoint)
    {
        if (PrepareLevelTriggered) return;

        // True restarts from checkpoint 0 and forgets the reached checkpoints, so
        // CollectibleStarsRePosition then resets every star. False keeps the current checkpoint
        // and its star snapshot.
        if (toFirstPoint)
        {
            checkPointOrder = 0;
            this.activateList.Clear();
            this.which_jdss = 0;
        }
        ballonTop.GetComponent<BallonTopController>().eye.SetActiveRecursively(true);

        if (currentTheme == 1)
        {
            ballonController.ballonLamp.SetActiveRecursively(true);
        }
        if (currentTheme == 0)
        {
            endPointSprite.SetSprite("end_table");
        }
        if (currentTheme == 1)
        {
            endPointSprite.SetSprite("point_finish");
        }
                
        // Time scale must be back at 1 before play resumes, because pause and fail leave it at
        // 0.001.
        FreezeSceneObjects(false);
        this.escStatus = true;
        UnLockBallon();
        finishPanel.SetActiveRecursively(false);


        // Reads checkPointOrder as set above to decide which stars to restore.
        CollectibleStarsRePosition();
        // The balloon spawns at the checkpoint's first child, not at the checkpoint transform
        // itself.
        ballonController.setPosition(checkPoints[checkPointOrder].GetChild(0).position);
        BallonRePos();
        // Invoke uses scaled time. With time scale restored to 1 above, the fade-in starts 1.4 s
        // later.
        Invoke("fadeIn", 1.4f);
        ballonController.ResetBallon();
        Button_Pause.active = true;
        levelFailed = false;
        gamePaused = false;

        if (liveThorns.Count > 0)
        {
            print("Thorns repos");
            for (int i = 0; i < liveThorns.Count; i++)
            {
                // Thorns may have moved during play, so each one goes back to the start position
                // stored at its index.
                liveThorns[i].transform.position = liveThornsStartupPositions[i];
            }
        }

        soundManager.easeInMainSound(); gameIsSuccess = false;
        PrepareLevelTriggered = false;
    }

    /// <summary>
    /// Same first-time rule as checkPointActivated, and it also records lastCheckPointOrder,
    /// checkpointmaster and collectedStarCount. Because of the first return, checkpoint 0 cannot be
    /// recorded while the order is already 0.
    /// </summary>
    public void checkPointActivated3(int which)
    {
        print("checkPointActivated");
        if (checkPointOrder == which) return;
        if (!activateList.ContainsKey(which))
        {
            checkPointOrder = which;
            collectedStarsInCheckpoint.Clear();
            this.lastCheckPointOrder = which;
            checkpointmaster = true;
            foreach (string str in this.collectedStars)
            {
                this.collectedStarsInCheckpoint.Add(str);
            }
            collectedStarCount = collectedStars.Count;
            activateList.Add(which, true);
        }
    }
    /// <summary>
    /// Records the name of bu's parent, so that parent must be named like a collectibleStars key.
    /// The board star lit depends on the count: the third star taken lights tableStars[2],
    /// whichever star it was.
    /// </summary>
    public void StarCollected(string _name, GameObject bu)
    {
            collectedStars.Add(bu.transform.parent.gameObject.transform.name);

            tableStars[collectedStars.Count - 1].transform.GetComponent<UISprite>().spriteName = "ui_star_on";
    }
    #region checkpoint activate star system

    /// <summary>
    /// The first time a checkpoint index is reached, the current collectedStars are copied into
    /// collectedStarsInCheckpoint. Repeat hits, or a hit on the current index, change nothing.
    /// Example: with star_1 and star_3 taken, reaching checkpoint 2 saves both, and a respawn at 2
    /// keeps them.
    /// </summary>
    public void checkPointActivated(int which)
    {
        if (checkPointOrder == which) return;
        if (!activateList.ContainsKey(which))
        {
            checkPointOrder = which;

            print("checkPointOrder:" + checkPointOrder);


            collectedStarsInCheckpoint.Clear();
            foreach (string str in this.collectedStars)
            {
                this.collectedStarsInCheckpoint.Add(str);
            }
            print("checkPointActivated count:" + collectedStarsInCheckpoint.Count.ToString());
            activateList.Add(checkPointOrder, true);
        }       
    }
    #endregion


    void CollectibleStarsRePosition()
    {
        print("CollectibleStarsRePosition");
        // All board stars go off first, and the branch below lights some again.
        foreach (GameObject b in tableStars)
        {
            b.transform.GetComponent<UISprite>().spriteName = "ui_star_off";
        }
        print("checkPointOrder:" + checkPointOrder.ToString());
        // When the respawn checkpoint has a snapshot, stars taken after it return to their start
        // positions and reactivate. Example: snapshot {star_1} and collected {star_1, star_4}.
        // star_4 is restored, one board star stays lit, and collectedStars becomes {star_1}.
        if (activateList.ContainsKey(checkPointOrder))
        {
            print("temizlenmeyecek");
            print(collectedStarsInCheckpoint.Count.ToString());
            for (int i = 0; i < tableStars.Count; i++)
            {
                GameObject k = tableStars[i];
                // Lights as many board stars as the snapshot holds, matching the count-based
                // lighting in StarCollected.
                if (i < collectedStarsInCheckpoint.Count)
                {
                    k.transform.GetComponent<UISprite>().spriteName = "ui_star_on";
                }
                else
                {
                    k.transform.GetComponent<UISprite>().spriteName = "ui_star_off";
                }
            }

            foreach (string f in collectedStars)
            {
                if (!collectedStarsInCheckpoint.Contains(f))
                {
                    collectibleStars[f].transform.position = starsStartupPositions[f];
                    collectibleStars[f].transform.gameObject.SetActiveRecursively(true);
                }
            }
            // The list is rebuilt only after the loop above, because changing collectedStars while
            // iterating it would throw.
            collectedStars.Clear();
            foreach (string f in this.collectedStarsInCheckpoint)
            {
                this.collectedStars.Add(f);
            }
        }
        else
        {
            print("collectedStars count:" + collectedStars.Count.ToString());
            foreach (string f in this.collectedStars)
            {
                collectibleStars[f].transform.position = starsStartupPositions[f];
                collectibleStars[f].transform.gameObject.SetActiveRecursively(true);
            }
            collectedStars.Clear();
            this.collectedStarsList.Clear();
            foreach (GameObject b in tableStars)
            {
                b.transform.GetComponent<UISprite>().spriteName = "ui_star_off";
            }
        }
        
    }

    private delegate void DelayedMethod();
    /// <summary>
    /// Must be started with StartCoroutine. WaitForSeconds uses scaled time, so while time scale is
    /// 0.001 the wait lasts about 1000 times longer.
    /// </summary>
    IEnumerator WaitAndDo(float time, DelayedMethod method)
    {
        yield return new WaitForSeconds(time);
        method();
    }

    #endregion

    #region ballon locker
    /// <summary>
    /// Kinematic bodies ignore forces and gravity, so the balloon holds still while a panel is
    /// shown. UnLockBallon reverses this.
    /// </summary>
    public void LockBallon()
    {
        ballonController.BallonTop.transform.rigidbody.isKinematic = true;
        ballonController.BallonBottom.transform.rigidbody.isKinematic = true;
    }
    public void UnLockBallon()
    {
        ballonController.BallonTop.transform.rigidbody.isKinematic = false;
        ballonController.BallonBottom.transform.rigidbody.isKinematic = false;
    }
    #endregion


    /// <summary>
    /// On the theme's last level, index ThemeLevelCounts[currentTheme] - 1, the next theme index is
    /// stored under two keys and MainMenu loads. Example: for a theme of 20 levels, finishing index
    /// 19 of theme 0 stores 1 under both keys.
    /// </summary>
    void LoadNextLevel()
    {
        Debug.Log("currentLevel:" + currentLevel);
        if (currentLevel == ThemeLevelManager.ThemeLevelCounts[currentTheme] - 1)
        {

            PlayerPrefs.SetInt("wordFocusId", currentTheme+1);
            PlayerPrefs.SetInt("wordFocus", currentTheme + 1);
            LoadingActive();
            Application.LoadLevelAsync("MainMenu");
        }
        else
        {
            LoadingActive();
            Application.LoadLevelAsync(nextLevelSceneString);
        }
    }
    /// <summary>
    /// Reverses a pause. It restores Escape handling, unlocks the balloon, hides the panel and its
    /// stars, and returns time scale to 1.
    /// </summary>
    private void GameResume()
    {
        print("GameResume");
        this.escStatus = true;
        UnLockBallon();
        this.gameStatus = true;
        finishPanel.SetActiveRecursively(false);
        FinishPanelStarsStatus(false);
        FreezeSceneObjects(false);
        Button_Pause.active = true;
        gamePaused = false;
        Button_Pause.SetActiveRecursively(true);
    }

    /// <summary>
    /// Dispatches on the clicked object's name, so case strings must match object names exactly.
    /// </summary>
    public void ButtonsOnClickListener(GameObject g)
    {

        switch (g.name)
        {
            case "button_alllevelsFinished":
                allLevelsFinishedPanel.SetActiveRecursively(false);
                // After the extra message panel closes, the normal success flow runs. That flow
                // computes the next scene and saves the stars.
                justFinishAttraction();
                break;
            case "button_unlockedkapat":
                themeUnlockedPanel.SetActiveRecursively(false);
                justFinishAttraction();
                break;
            case "button_gameover":
                gameOverPanel.SetActiveRecursively(false);
                //goMainMenu 
                LoadingActive();
                Application.LoadLevelAsync("MainMenu");
                break;
            case "Button_sfx":
                {
                    // The sprite name itself serves as the toggle state. The new state is stored
                    // as "sfx" 0 or 1.
                    if (buttonSfxSprite.spriteName == "new_ses_on")
                    {
                        buttonSfxSprite.spriteName = "new_ses_off";
                        setSfx(0);
                    }
                    else
                    {
                        buttonSfxSprite.spriteName = "new_ses_on";
                        setSfx(1);
                    }
                }
                break;
            case "Button_sound":
                {
                    if (buttonMusicSprite.spriteName == "new_muzik_on")
                    {
                        buttonMusicSprite.spriteName = "new_muzik_off";
                        // The preference is written before soundManager.refreshSoundState is
                        // called.
                        setSound(0);
                        soundManager.refreshSoundState();
                    }
                    else
                    {
                        buttonMusicSprite.spriteName = "new_muzik_on";
                        setSound(1);
                        soundManager.refreshSoundState();
                    }
                }
                break;
            case "Button_PSound":
                soundManager.PSound();
                break;
            case "Button_NSound":
                soundManager.NSound();
                break;
            case "Button_MainMenu":
                FreezeSceneObjects(false);
                // Assets are unloaded and a collection is forced before the async scene load
                // starts.
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
                LoadingActive();
                Application.LoadLevelAsync("MainMenu");
                break;
            case "Button_Next":

                // The pause panel also shows Next, because FinishPanelButtonsOrganize(true) is
                // used there. While paused, Next resumes play instead of loading.
                if (gamePaused)
                {
                    GameResume();
                    break;
                }
                // Repeated taps cannot queue more loads. Loading starts 0.9 s later through
                // LoadNextLevel.
                if (!nextButtonPressed)
                {
                    LoadingActive();
                    System.GC.Collect();
                    LoadingActive();
                    Invoke("LoadNextLevel", 0.9f);
                    nextButtonPressed = true;
                }
                break;
            case "Button_Replay":
                fadeOut();
                Camera.main.transform.SendMessage("fadeOut");
                print("PrepareLevel");
                Button_Pause.SetActiveRecursively(true);
                // After a success, Replay restarts from checkpoint 0. After a fail or from pause,
                // it respawns at the current checkpoint.
                if (this.gameIsSuccess)
                {
                    PrepareLevel(true);
                }
                else
                {
                    PrepareLevel(false);
                }
                // Every root hierarchy gets "ResetComponent" so that scene objects can reset
                // themselves for the new run.
                BroadcastAll("ResetComponent", string.Empty);

                break;
            case "Button_Show_Levels":
                LoadingActive();
                FreezeSceneObjects(false);
                PlayerPrefs.SetInt("gotothemepage", 0);
                // This case loads synchronously and stores "gotothemepage" as 0 first.
                Application.LoadLevel("MainMenu");
                break;
            case "Button_Pause":
                {
                    print("pause");
                    // This path clears escStatus, unlike the Escape path in Update. Update then
                    // ignores keys and balloon movement until GameResume or PrepareLevel sets it
                    // back.
                    this.gameStatus = false;
                    LockBallon();
                    this.gameStatus = false;
                    finishPanel.SetActiveRecursively(true);
                    escStatus = false;
                    FinishPanelStarsStatus(false);
                    FinishPanelButtonsOrganize(true);
                    FreezeSceneObjects(true);
                    Button_Pause.SetActiveRecursively(false);
                    Button_Pause.active = false;
                    FailStars.SetActiveRecursively(false);
                    gamePaused = true;
                    setUI("pause");
                    ballonController.clearFingers();
                }
                break;
            case "//Button_Back":

                FreezeSceneObjects(false);
                print("current level page:" + currentLevel);
                print("current theme" + currentTheme);
                // The current position is saved as strings and as ints under separate keys before
                // leaving.
                PlayerPrefs.SetString("currentlevel", currentLevel.ToString());
                PlayerPrefs.SetString("currenttheme", currentTheme.ToString());
                PlayerPrefs.SetInt("openthemepage", currentTheme);
                PlayerPrefs.SetInt("openlevelpage", currentLevel);


                LoadingActive();
                Application.LoadLevelAsync("MainMenu");
                break;
        }
    }

    #region broadcaster
    /// <summary>
    /// FindObjectsOfType returns only active objects, so inactive hierarchies miss the message. The
    /// parent test sends once per hierarchy, because BroadcastMessage already walks the children.
    /// DontRequireReceiver skips objects that lack the method.
    /// </summary>
    public static void BroadcastAll(string fun, object msg)
    {
        GameObject[] objects = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));

        foreach (GameObject obj in objects)
        {
            if (obj && obj.transform.parent == null)
            {
                obj.gameObject.BroadcastMessage(fun, msg, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    #endregion


    #region finish stars activator
    void allLevelsFinished()
    {
        
        allLevelsFinishedPanel.SetActiveRecursively(true);        
    }

    public void setMimic(string a)
    {
        ballonController.playFaceAnimation(a);
    }

    private void FinishPanelStarsStatus(bool s)
    {


        // Toggles only the renderers. The sprite names set by SuccesStarsActivate are kept.
        for (int i = 0; i < 5; i++)
        {
            finishPanelStars[i].GetComponent<UISprite>().enabled = s;
        }
    }

    #endregion


    #region finish controllers



    /// <summary>
    /// Runs the plain success flow. UnlockNextLevel's "themeid" and "levelid" give the next scene.
    /// SuccesStarsActivate saves and lights the stars 0.4 s later. An ad shows on every success
    /// except theme 0 levels 0 to 2, without the every-third counter of reklamCiksinmi.
    /// </summary>
    void justFinishAttraction()
    {
        Button_Pause.SetActiveRecursively(false);
        soundManager.PlaySfx("success");
        print("FinishSuccess");
        this.gameStatus = false;

        Dictionary<string, int> unlockResult = ThemeLevelManager.UnlockNextLevel(currentTheme, currentLevel);
        nextLevelSceneString = ThemeLevelManager.levelSceneString(unlockResult["themeid"], unlockResult["levelid"]);
        FinishPanelStarsStatus(true);        
        finishPanel.SetActiveRecursively(true);
        escStatus = false;
        FinishPanelButtonsOrganize(true);
        setUI("success");
        Invoke("SuccesStarsActivate", 0.4f);
        if (currentTheme > 0)
        {
            Interstitials.showAd();
        }
        else if(currentTheme == 0 && currentLevel > 2)
        {
            Interstitials.showAd();
        }
    }
    /// <summary>
    /// Sums the saved stars of themes 0, 1 and 2, with level counts from ThemeLevelCounts. It
    /// assumes at least three themes.
    /// </summary>
    private int GetAllLevelsStarsCount()
    {
        int count = 0;
        for (int tt = 0; tt < 3; tt++)
        {
            for (int ld = 0; ld < ThemeLevelManager.ThemeLevelCounts[tt]; ld++)
            {
                
                    count +=  ThemeLevelManager.getStar(tt, ld);
            }
        }
        return count;
    }
    /// <summary>
    /// Success flow. Theme 1 unlock is checked first, then theme 2, then the all-levels-completed
    /// message shown once per theme, and the plain success panel last. The final level of the last
    /// theme shows the game-over panel only once, guarded by the "GameOver" key, and the plain
    /// success panel after that.
    /// </summary>
    public void IFinishSuccess()
    {
        // Every root object gets "starsLerpReset" before the panels are chosen.
        BroadcastAll("starsLerpReset", string.Empty);
        GoogleAnalytics.trackScene("Level_Success_" + currentTheme.ToString() + "_" + currentLevel.ToString());
        GoogleAnalytics.dispatchHits();
        gameIsSuccess = true;
        soundManager.easeOutMainSound(); if (!isGameOver())
        {
            print("################ current theme : " + currentTheme);
            // This level's saved stars are left out where this run's stars stand in for them, so a
            // replay counts the level once, at the higher of the two.
            int tcs = this.GetAllLevelsStarsCount() - Mathf.Min(ThemeLevelManager.getStar(currentTheme, currentLevel), collectedStars.Count);
            print("totalCollectedStarCount :" + tcs.ToString());
            print("collectedStars :" + collectedStars.Count.ToString());
            print("Constants.themeUnlockStarCounts[1]:" + Constants.themeUnlockStarCounts[1].ToString());
            // Example: the threshold is 30 and the saved total is 27, including 1 star for this
            // level, and this run took 3. tcs is 26, and 26 + 3 = 29, which stays under the
            // threshold. A saved total of 28 would reach 30 and unlock.
            if (!ThemeLevelManager.GetThemeStatus(1) && tcs + collectedStars.Count >= Constants.themeUnlockStarCounts[1])
            {
                ThemeLevelManager.UnlockTheme(1);
                themeUnlockedMessage();
            }
            else
            {
                if (!ThemeLevelManager.GetThemeStatus(2) && tcs + collectedStars.Count >= Constants.themeUnlockStarCounts[2])
                {
                    ThemeLevelManager.UnlockTheme(2);
                    themeUnlockedMessage();
                }
                else
                {
                    if (allLevelsCompleted() && PlayerPrefs.GetInt("locked_theme_message_" + currentTheme, 0) == 0)
                    {
                        allLevelsCompletedAttraction();
                    }
                    else
                    {
                        justFinishAttraction();

                    }
                }
            }
        }
        else        
        {
            if (!PlayerPrefs.HasKey("GameOver"))
            {
                gameOverAttraction();
            }
            else
            {
                justFinishAttraction();
            }
                
        }
    }
    /// <summary>
    /// Also unlocks currentTheme + 1 on top of whatever theme the caller unlocked. Stars for the
    /// level are saved only once the panel's close button runs justFinishAttraction.
    /// </summary>
    void themeUnlockedMessage()
    {
        gameStatus = false;

        soundManager.PlaySfx("themeUnlocked");
        ThemeLevelManager.UnlockTheme(currentTheme + 1);

        themeUnlockedPanel.SetActiveRecursively(true);
    }
    /// <summary>
    /// True when the next theme is already open, or when its saved stars plus this run's stars meet
    /// its unlock count.
    /// </summary>
    public bool themeUnlocked()
    {
        int count = collectedStars.Count;
        if (ThemeLevelManager.GetThemeStatus(currentTheme + 1))
        {
            return true;
        }
        if (ThemeLevelManager.GetTotalStarsFromTheme(currentTheme + 1) + count >= ThemeLevelManager.GetTotalUnlockStarCount(currentTheme + 1))
        {
            return true;
        }
        return false;

    }
    /// <summary>
    /// True when the theme's last level is unlocked. For a theme of 20 levels, that means the last
    /// unlocked index is 19.
    /// </summary>
    public bool allLevelsCompleted()
    {
        print("allLevelsCompleted");
        int currentMaxLevelCount = ThemeLevelManager.GetLevelCount(currentTheme) - 1;
        int lastUnlockedLevel = ThemeLevelManager.GetLastUnlockedLevel(currentTheme);
        if (currentMaxLevelCount == lastUnlockedLevel)
        {

            return true;
        }
        return false;
    }
    void allLevelsCompletedAttraction()
    {
        // The key is written before the panel check, so a null panel still marks the message as
        // shown and unlocks the theme.
        PlayerPrefs.SetInt("locked_theme_message_" + currentTheme, 1);
        ThemeLevelManager.UnlockTheme(currentTheme + 1);

        if (allLevelsFinishedPanel != null)
        {
            allLevelsFinishedPanel.SetActiveRecursively(true);
            gameStatus = false;
            soundManager.PlaySfx("themeFinished");
        }
    }

    /// <summary>
    /// Only theme index 2, level index 19 counts. By the parsing in Start, that is the scene
    /// "theme3_level20".
    /// </summary>
    public bool isGameOver()
    {
        print(levelstring);
        if (currentLevel == 19 && currentTheme == 2)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Saves the stars directly, because justFinishAttraction does not run on this path. The
    /// "GameOver" key sends later successes on this level down the plain path.
    /// </summary>
    void gameOverAttraction()
    {

        gameOverPanel.SetActiveRecursively(true);
        gameStatus = false;
        soundManager.PlaySfx("gameFinished");
        PlayerPrefs.SetInt("GameOver", 1);
        ThemeLevelManager.setStar(currentTheme, currentLevel, collectedStars.Count);

    }



    #endregion
    /// <summary>
    /// IFinishSuccess runs 0.4 s later in scaled time, so a nearly frozen time scale would delay it
    /// greatly.
    /// </summary>
    public void FinishSuccess()
    {
        Invoke("IFinishSuccess", 0.4f);
        soundManager.easeOutMainSound();
    }

    public void SuccesStarsActivate()
    {
        print("SuccesStarsActivate");
        int sCount= collectedStars.Count;
        // The run's count is saved before the panel stars are lit.
        ThemeLevelManager.setStar(currentTheme, currentLevel, sCount);
        for (int i = 0; i < finishPanelStars.Count; i++)
        {
            // Example: with 3 stars, indexes 0 to 2 are on and the rest are off.
            finishPanelStars[i].GetComponent<UISprite>().spriteName = i < sCount ? "ui_star_on" : "ui_star_off";
        }



    }


    /// <summary>
    /// True shows both Next and Replay, for success and pause. False hides Next and keeps Replay,
    /// for fail.
    /// </summary>
    private void FinishPanelButtonsOrganize(bool s)
    {
        if (s)
        {
            GameObject.Find("Button_Next").transform.gameObject.SetActiveRecursively(true);
            GameObject.Find("Button_Replay").transform.gameObject.SetActiveRecursively(true);
            return;
        }
        GameObject.Find("Button_Next").transform.gameObject.SetActiveRecursively(false);
        GameObject.Find("Button_Replay").transform.gameObject.SetActiveRecursively(true);
    }
    public UISprite finishPanelTitleSprite;
    public bool levelFailed;
    public UISprite buttonSfxSprite;
    public UISprite buttonMusicSprite;
    public GameObject buttonMainMenu;
    public GameObject buttonReplay;
    public GameObject buttonSfx;
    public GameObject buttonSound;
    /// <summary>
    /// Each mode switches the title labels, sound buttons and title sprite, and places Main Menu
    /// and Replay. The fail layout uses its own button positions, and the other layouts share one
    /// set.
    /// </summary>
    private void setUI(string a)
    {
        if (a == "fail")
        {
            failTitleLabel.SetActiveRecursively(true);
            pauseTitleLabel.SetActiveRecursively(false);
            successTitleLabel.SetActiveRecursively(false);

            FailStars.SetActiveRecursively(true);

            buttonSfx.SetActiveRecursively(false);
            buttonSound.SetActiveRecursively(false);

            Button_Pause.SetActiveRecursively(false);
            buttonMainMenu.transform.localPosition = new Vector3(-203.2699f, 22.11036f, 0);
            buttonReplay.transform.localPosition = new Vector3(-19.39892f, 22.11036f, 0);
            finishPanelTitleSprite.spriteName = "new_you_lose";
        }
        if (a == "prepare")
        {
            Button_Pause.SetActiveRecursively(true);
            buttonMainMenu.transform.localPosition = new Vector3(-293.4969f, 22.11036f, 0);
            buttonReplay.transform.localPosition = new Vector3(-115.0048f, 22.11036f, 0);
            finishPanelTitleSprite.spriteName = "new_top_sari";
        }
        if (a == "pause")
        {
            FailStars.SetActiveRecursively(false);
            failTitleLabel.SetActiveRecursively(false);
            pauseTitleLabel.SetActiveRecursively(true);
            successTitleLabel.SetActiveRecursively(false);
            
            buttonSfx.SetActiveRecursively(true);
            buttonSound.SetActiveRecursively(true);
            this.refreshSoundButtons();
            Button_Pause.SetActiveRecursively(true);
            buttonMainMenu.transform.localPosition = new Vector3(-293.4969f, 22.11036f, 0);
            buttonReplay.transform.localPosition = new Vector3(-115.0048f, 22.11036f, 0);
            finishPanelTitleSprite.spriteName = "new_pause_top";
            btnPause.SetActiveRecursively(false);
        }
        if (a == "success")
        {
            failTitleLabel.SetActiveRecursively(false);
            pauseTitleLabel.SetActiveRecursively(false);
            successTitleLabel.SetActiveRecursively(true);

            FailStars.SetActiveRecursively(false);
            buttonSfx.SetActiveRecursively(false);
            buttonSound.SetActiveRecursively(false);

            Button_Pause.SetActiveRecursively(true);
            buttonMainMenu.transform.localPosition = new Vector3(-293.4969f, 22.11036f, 0);
            buttonReplay.transform.localPosition = new Vector3(-115.0048f, 22.11036f, 0);
            finishPanelTitleSprite.spriteName = "new_top_sari";
        }
    }

    private void refreshSoundButtons()
    {
        // Both preferences default to 1, so missing keys show as on.
        if (getSfx() == 1)
        {
            buttonSfxSprite.spriteName = "new_ses_on";
        }
        else
        {
            buttonSfxSprite.spriteName = "new_ses_off";
        }

        if (getSound() == 1)
        {
            buttonMusicSprite.spriteName = "new_muzik_on";
        }
        else
        {
            buttonMusicSprite.spriteName = "new_muzik_off";
        }
    }

    private void setSound(int f)
    {
        PlayerPrefs.SetInt("music", f);
    }
    private void setSfx(int f)
    {
        PlayerPrefs.SetInt("sfx", f);
    }
    private int getSound()
    {
        return PlayerPrefs.GetInt("music", 1);

    }
    private int getSfx()
    {
        return PlayerPrefs.GetInt("sfx", 1);
    }


    #region failcontrollers
    /// <summary>
    /// When finishPanel is already active, for example from a pause, the fail UI is skipped. Sound
    /// effects are still disabled and the fail is still tracked.
    /// </summary>
    public void IFinishFail()
    {
        if (!this.finishPanel.active)
        {
            soundManager.PlaySfx("fail");
            this.gameStatus = false;
            this.levelFailed = true;
            LockBallon();
            this.escStatus = false;
            finishPanel.SetActiveRecursively(true);
            FinishPanelButtonsOrganize(false);
            setUI("fail");
            // Time freezes after the panel is set up. Time scale is 0.001 rather than 0, so scaled
            // timers still crawl forward.
            FreezeSceneObjects(true);
            ballonController.clearFingers();
            if (reklamCiksinmi())
            {
                Interstitials.showAd();
            }
            BroadcastAll("starsLerpReset", string.Empty);
        }
        soundManager.soundEffectsDisable();
        GoogleAnalytics.trackScene("Level_Fail_" + currentTheme.ToString() + "_" + currentLevel.ToString());
    }

    public void FinishFail()
    {
        soundManager.easeOutMainSound();
        // The 0.8 s delay lets the death animation play before the panel appears.
        Invoke("IFinishFail", 0.8f);
        ballonController.clearFingers();
    }
    #endregion


    #region freeze mechanics
    private void FreezeSceneObjects(bool s)
    {
        // At 0.001, one second of game time takes about 1000 real seconds, which halts physics and
        // scaled Invokes in practice.
        Time.timeScale = s ? 0.001f : 1;
    }
    private void ShowFinishMenu(bool status)
    {
        this.gameStatus = false;
    }
    #endregion

    /// <summary>
    /// Update applies v as a force every frame while escStatus is true. It stops only once the
    /// top's position equals v exactly.
    /// </summary>
    public void moveBallon(Vector3 v)
    {
        ballonMoveVector = v;
        ballonIsMoving = true;

    }
    bool ballonIsMoving;

    private void BallonCollidersActive()
    {
        ballonTop.GetComponent<SphereCollider>().enabled = true;
        mode = true;
    }
    /// <summary>
    /// The top collider is disabled and re-enabled 0.9 s later in scaled time.
    /// </summary>
    private void BallonCollidersPassive()
    {
        ballonTop.GetComponent<SphereCollider>().enabled = false;
        mode = false;
        Invoke("BallonCollidersActive", 0.9f);
    }

    private bool ballonTopPositionPatch;
    private float angleBetweenTopAndBottom;
    #region counter upper parts

    void UnLockGameStatus()
    {
        ballonTopLastPosFix = true;

    }

    #endregion x

    #region rescue
    /// <summary>
    /// Pushes the top upward with 10 units for 0.5 s. DisableRescueBallonForce then sets
    /// Constants.ballonDefaultCF.
    /// </summary>
    private void EnableRescueBallonForce()
    {
        print("EnableRescueBallonForce");
        ballonTopDefCF = ballonTop.transform.gameObject.rigidbody.constantForce.force;
        ballonTop.transform.gameObject.rigidbody.constantForce.force = new Vector3(0, 10f, 0);
        Invoke("DisableRescueBallonForce", 0.5f);
    }
    /// <summary>
    /// Clears the controller's finger tracking whenever this component is disabled, which includes
    /// scene unload.
    /// </summary>
    private void OnDisable()
    {
        ballonController.clearFingers();
    }
    private void DisableRescueBallonForce()
    {
        print("DisableRescueBallonForce");
        ballonTop.transform.gameObject.rigidbody.constantForce.force = Constants.ballonDefaultCF;
    }


    private Vector3 ballonTopDefCF = new Vector3();

    private Vector3 ballonTopLastPosition = new Vector3();

    private bool ballonTopLastPosFix = true;

    private bool rescueMode = true;

    private bool escStatus = true;
    private void ballonRescueMode()
    {
    }

    #endregion
    /// <summary>
    /// Escape or Q toggles pause while escStatus is true. The label state decides which way. This
    /// pause path leaves escStatus true, so a second key press resumes.
    /// </summary>
    private void Update()
    {
        if (escStatus == true)
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Q))
            {
                if(pauseTitleLabel.active)
                {                 
                    this.GameResume();
                    btnPause.SetActiveRecursively(true);
                }
                else
                {   
                    print("pause");
                    this.gameStatus = false;
                    LockBallon();
                    this.gameStatus = false;
                    finishPanel.SetActiveRecursively(true);
                    FinishPanelStarsStatus(false);
                    FinishPanelButtonsOrganize(true);
                    FreezeSceneObjects(true);
                    Button_Pause.SetActiveRecursively(false);
                    Button_Pause.active = false;
                    FailStars.SetActiveRecursively(false);
                    gamePaused = true;
                    setUI("pause");
                }
            }

            // A top that moved less than 0.001 units since the last frame sets rescueMode.
            if (Vector3.Distance(ballonTopLastPosition, ballonTop.transform.position) < 0.001)
            {
                rescueMode = true;
                ballonRescueMode();
            }

            if (ballonIsMoving)
            {
                ballonController.BallonTop.rigidbody.AddForce(ballonMoveVector, ForceMode.Force);
                if (ballonController.BallonTop.transform.position - ballonMoveVector == Vector3.zero)
                {
                    ballonIsMoving = false;
                }
            }


            // Stored after the checks, so the next frame compares against this frame's position.
            ballonTopLastPosition = ballonTop.transform.position;
        }
    }
    void ReactivateBallonPointsSpriteAnimation()
    {
        // Only a respawn resets the pads; on the level's first start they set themselves up.
        if (levelFailed || gameIsSuccess || gamePaused)
            BroadcastAll("ReactivateSpriteAnimation", string.Empty);
    }
}
