/*
 * Runs one play scene's mission flow. Start places the player at a random spawn point and resets
 * the panels. Update counts down the ad-prompt and mission timers and checks the kill, civilian
 * and reach counters against rules keyed on levelObjNo. Success goes through
 * SettingLevelCompeleteUI to a delayed LevelComplete, and failure goes through
 * SettingLevelFailedUI or the LevelFailed variants. The button handlers (Done, the OK buttons,
 * pause and resume) restore state and clear the one-shot guards so the next attempt can be judged.
 * Whenever a panel freezes play, tempVehicle's Rigidbody is made kinematic, and it is released
 * again when play resumes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Xml.Schema;
using UnityEngine.Advertisements;


public class LevelManager : MonoBehaviour 
{

	/// <summary>
	/// Update branches on Default (free roam with the ad prompt and police spawning), Start (the
	/// civilian check while driving) and GangsterFight (kill display and police removal); Complete
	/// and Failed are set when an outcome is reached.
	/// </summary>
	public enum LevelState
	{
		Default,
		Start,
		Complete,
		Failed,
        RampageStart,
        GangsterFight,
        FlyingMission
	};
	
	public enum PlayerState
	{
		CarDrive,
		BikeDrive,
		Walk,
        Fly,
	};


	public LevelState levelState;
    public PlayerState playerState = PlayerState.Walk;
	/// <summary>
	/// Set in OnEnable, so it refers to the most recently enabled LevelManager; Update reads
	/// playerState and police through it rather than through this.
	/// </summary>
	public static LevelManager _levelManager;

	public int killCounter;
	public int civilian_Police_Counter;
	/// <summary>
	/// Civilian hits; reaching 3 either fails a Start-state driving mission or, in Default state,
	/// spawns a police officer, and both paths reset it to 0.
	/// </summary>
	public int civilianCounter;
	public int rampage_Counter;
	public GameObject[] TotalLevelList;
	public GameObject[] PlayerPos;
	public GameObject Player;
	public GameObject ObjectivePanel;
	public GameObject GamePlayPanel;
	public GameObject okbutton;
	public GameObject pausePanel;
	public GameObject gameOverObj;
	public GameObject gameOverObj1;
    public GameObject timerGameOverObj;
    public GameObject levelCompleteObj;
	public string[] LevelObj;
    public GameObject policeMan;
	public GameObject loadingObj;
	public Transform[] policeManInst;

	string story; // The full text
	public Text LevelObjtxt;
	public GameObject tempVehicle;

	SoundController sC;
	private int MissionMode;

	private int selectedLevelNo;

	public bool isDead;
	public bool _police;

	public GameObject policeActiveImg;
	public GameObject CivilianKillImage;
	public GameObject playerKilledObj;

	PlayerDamage playerdmg;
	 
	public GameObject playerCar;
	public Text killsTxt;
	public Text healthTxt;
	public Text cashTxt;
	public Text rmpgKillTxt;
    public Text timerText;
	PickUpManager ref_PickUp;
	public GameObject rampageKillImg;
	public GameObject killCivilians;
	bool gameOver;
	public GameObject[] missionTarget;
	bool rampageComplete;

    public GameObject completeSelectedMission;
    public GameObject pickACar;
    public GameObject leftCar, leftBike;
    /// <summary>
    /// Seconds left before the remove-ads prompt; it counts down only in Default state while the
    /// RemoveAds pref is "false", and Start and both prompt answers reset it to 240.
    /// </summary>
    public float adsTimer;
    public GameObject removeAdsPanel;
    public GameObject pickUpButton;
    /// <summary>
    /// Mission countdown in seconds; Done sets it to 120 or 60 depending on the objective, and
    /// Update decrements it only while isTimerRunning is set.
    /// </summary>
    public float timer = 60f;
    public GameObject time_UI;
    public GameObject wave_no_1, wave_no_2, wave_no_3,wave_no_4, wave_no_5;
    public int GangsterKillCounter;
    DriveVehicle ref_DriveVehicle;
    GameControl ref_GameControl;
    public CheckTrigger ref_CheckTrigger;

    /// <summary>
    /// One-shot guards that keep a failure or ad call from firing on every frame while its
    /// condition holds; the game-over OK handlers clear all of them except oncead, which nothing
    /// here resets.
    /// </summary>
    bool oncead;
    bool onceCiv;
    bool onceDrive;
    bool onceReach;
    bool onceGangster;
    bool isTimerRunning;
    /// <summary>
    /// One-based objective number: CoroutinePlay reads LevelObj[levelObjNo - 1], so 0 is out of
    /// range there. Update's completion rules, Done's timer lengths and LevelComplete's trigger
    /// choice all branch on this value.
    /// </summary>
    public int levelObjNo;
    public GameObject police;

	void Awake()
	{
      
        if (AdsManager.Instance)
        { 
            // The null check lets the scene run without the ads singleton being present.
            AdsManager.Instance.HideBanner();
        }
        sC = FindObjectOfType<SoundController>();
	}

	void OnEnable()
	{
        // PauseButton sets timeScale to 0 and timeScale is global, so it is restored whenever this
        // manager becomes active.
        Time.timeScale = 1;
        _levelManager = this;
	}

	void Start()
	{
        removeAdsPanel.SetActive(false);
        adsTimer = 240f;
		loadingObj.SetActive (false);
        ref_DriveVehicle = FindObjectOfType<DriveVehicle>();
        ref_GameControl = FindObjectOfType<GameControl>();
		killCivilians.SetActive (false);
		rampageKillImg.SetActive (false);


		if(ref_PickUp==null)
			ref_PickUp = FindObjectOfType<PickUpManager>();

		Player = GameObject.FindGameObjectWithTag("Player"); 
		
		pausePanel.SetActive(false); 
		GamePlayPanel.SetActive (true);
		okbutton.SetActive (false);
		gameOverObj.SetActive (false);
		levelCompleteObj.SetActive (false);
		playerKilledObj.SetActive (false);

		// The integer Random.Range excludes its upper bound, so i is 0 to 4 and PlayerPos needs at
		// least five spawn points.
		int i = Random.Range (0, 5);
		Player.transform.position = PlayerPos [i].transform.position;
		Player.transform.rotation = PlayerPos [i].transform.rotation;

        playerdmg = FindObjectOfType<PlayerDamage>();


        // Seeds BuyAds with "NClicked" only on first run; RemoveAdsYes later overwrites it with
        // "Clicked".
        if (!PlayerPrefs.HasKey("BuyAds"))
        {
            PlayerPrefs.SetString("BuyAds", "NClicked");
        }
	}

    /// <summary>
    /// Shows the alternate game-over panel with its sound and the ad failure hook, and leaves level
    /// points and state untouched.
    /// </summary>
    public void LevelFailed1() {

        gameOverObj1.SetActive(true);
        if (sC != null)
        {
            sC.GameOverSound();
        }
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.OnGameFail();

        }

    }

    /// <summary>
    /// Invoked 2 s after SettingLevelFailedUI; because oncead is never cleared, only the first
    /// timed failure in this scene reaches the ad manager.
    /// </summary>
    public void TimerLevelFailed()
    {

        timerGameOverObj.SetActive(true);
        if (sC != null)
        {
            sC.GameOverSound();
        }
        if (AdsManager.Instance && !oncead)
        {
            oncead = true; 
            AdsManager.Instance.OnGameFail();

        }

    }
    /// <summary>
    /// Hides every mission target marker; each OK handler calls this so no marker from the finished
    /// or failed mission stays visible.
    /// </summary>
    void SettingMissionTarget()
    {
        for (int i = 0; i < missionTarget.Length; i++)
        {
            missionTarget[i].SetActive(false);
        }
    }

	public void LevelFailed() {
        // Re-enables the child checkpoint's trigger collider so the mission can be entered again;
        // this throws if there is no checkPoint child.
        gameObject.GetComponentInChildren<checkPoint>().GetComponent<BoxCollider>().enabled = true;

		//--This Section is for Rampage Kills = To Reset that Car in which player was driving right before attacking on thugs
		if(tempVehicle != null)
		{
			tempVehicle.GetComponent<Rigidbody>().isKinematic= true;
		}

		//Destroying Objects
		print ("Game Over");
		// Throws if no LevelPoints child exists, since lp is dereferenced without a check. An
		// earlier failure has hidden it, so inactive children are searched too.
		LevelPoints lp = GetComponentInChildren<LevelPoints> (true);
		if (lp.points != null ) {
			if (sC != null)
			{
				sC.GetComponent<AudioSource> ().Stop ();
			}
			// Hides only the points that are still active, leaving the already-collected ones as
			// they are.
			for (int i = 0; i <= lp.points.Length -1 ; i++) {
				if(lp.points[i].activeSelf == true)
				{
				lp.points[i].SetActive (false);
				print ("Points Lenght" + lp.points.Length );
				}
			}		
		}
		// Hides the whole points group as well, which is why the lookup above must include
		// inactive children.
		lp.gameObject.SetActive (false);
		
		gameOverObj.SetActive (true);
        if (sC != null)
        {
            sC.GameOverSound();
        }
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.OnGameFail();
        }

    }

    /// <summary>
    /// Records the choice in BuyAds, starts the remove_ads purchase and releases the vehicle that
    /// Update froze when the prompt appeared.
    /// </summary>
    public void RemoveAdsYes()
    {
        if (removeAdsPanel.activeSelf)
        {
            removeAdsPanel.SetActive(false);
        }
        adsTimer = 240f;
        PlayerPrefs.SetString("BuyAds", "Clicked");
        if (AdsManager.Instance)
        {
            AdsManager.Instance.PurchaseProduct("remove_ads");
        }
        if (tempVehicle != null)
        {

            tempVehicle.GetComponent<Rigidbody>().isKinematic = false;
        }
      
    }

    /// <summary>
    /// Declining only restarts the 240 s countdown, so the prompt returns after another four
    /// minutes of Default-state play.
    /// </summary>
    public void RemoveAdsNo()
    {
        adsTimer = 240f;
        if (removeAdsPanel.activeSelf)
        {
            removeAdsPanel.SetActive(false);
        }
        if (tempVehicle != null)
        {

            tempVehicle.GetComponent<Rigidbody>().isKinematic = false;
        }
        
    }


    void Update()
    {
        // The first branch counts down while adsTimer is at least 0. Once it drops below 0 (for
        // example 0.01 - 0.02 = -0.01), the else branch runs on every frame, showing the prompt
        // and freezing the vehicle until a RemoveAds handler resets the timer. Neither branch runs
        // unless RemoveAds is "false".
        if (adsTimer >= 0 && levelState == LevelState.Default && PlayerPrefs.GetString("RemoveAds").Equals("false"))
        {
            adsTimer -= Time.deltaTime;
        }
        else if (adsTimer <= 1 && levelState == LevelState.Default && PlayerPrefs.GetString("RemoveAds").Equals("false"))
        {
            if (removeAdsPanel)
            {
                removeAdsPanel.SetActive(true);
            }
            if (tempVehicle != null)
            {
                tempVehicle.GetComponent<Rigidbody>().isKinematic = true;
            }
           
        }

        // Three civilian hits during a Start-state drive set Failed at once and call LevelFailed 3
        // s later.
        if (levelState == LevelState.Start && _levelManager.playerState == LevelManager.PlayerState.CarDrive)
        {
            if (civilianCounter == 3 && !onceCiv)
            {
                onceCiv = true;
                levelState = LevelState.Failed;
                civilianCounter = 0;
                 Invoke("LevelFailed",3f);
            }

        }


        if (levelState == LevelState.GangsterFight && _levelManager.playerState == LevelManager.PlayerState.Walk)
        {
            // Only these objectives show the gangster kill count.
            if (levelObjNo == 1 || levelObjNo == 2 || levelObjNo == 3 || levelObjNo == 5 ||
                levelObjNo == 8 || levelObjNo == 9 ||  levelObjNo == 11)
            {
                rampageKillImg.SetActive(true);
                if (rampageKillImg.activeSelf)
                {
                    rmpgKillTxt.text = GangsterKillCounter.ToString();
                }
            }

            // Once a police officer has been spawned, every gangster-fight frame destroys each
            // Human-tagged object named as a police clone, so police do not join the fight.
            if (_levelManager.police != null)
            {
                GameObject[] humans = GameObject.FindGameObjectsWithTag("Human");
                if (humans != null)
                    foreach (GameObject go in humans)
                    {
                        if (go.gameObject.name == "Police(Clone)")
                        {
                            Destroy(go, 0.0f);
                        }
                    }
                print("policeman destroy");
            }

        }

        if (isTimerRunning)
        {
            timer -= Time.deltaTime;
            // The cast truncates toward zero, so 59.7 is shown as 59.
            timerText.text = ((int)timer).ToString();
        }

        // Kill targets per objective: objective 1 needs 3, objectives 2 and 9 need 4, objective 3
        // needs 4 plus the pickup, and objective 8 needs 6. rampageComplete blocks a second
        // completion until LevelCompleteOKButton clears it.
        if ((levelObjNo == 1 && GangsterKillCounter == 3 && !rampageComplete)
            || (levelObjNo == 2 && GangsterKillCounter == 4 && !rampageComplete)
            || (levelObjNo == 3 && GangsterKillCounter == 4 && ref_GameControl.IsPickup && !rampageComplete)
            || (levelObjNo == 8 && GangsterKillCounter == 6 && !rampageComplete)
            || (levelObjNo == 9 && GangsterKillCounter == 4 && !rampageComplete))
        {
            ref_DriveVehicle.IsReached = true;
            SettingLevelCompeleteUI();

        }
        else
            if (levelObjNo == 4 && !rampageComplete)
            {
                // Objective 4 is a timed drive: reaching the goal before time runs out completes
                // it; otherwise, once the timer hits 0, it fails once through onceDrive.
                if (timer > 0 && ref_DriveVehicle.IsReached)
                {
                    SettingLevelCompeleteUI();
                }
                else if (timer <= 0 && !ref_DriveVehicle.IsReached && !onceDrive)
                {
                    onceDrive = true;
                    SettingLevelFailedUI();
                }

            }
            else
                if (levelObjNo == 7 || levelObjNo == 6 || levelObjNo == 10)
                {
                    // Objectives 6, 7 and 10 need the vehicle trigger reached in time with the
                    // player in a car or on a bike. Reaching it on foot neither completes nor
                    // fails while time remains.
                    if (timer > 0 && ref_CheckTrigger.IsVehicleReached)
                    {
                        if (_levelManager.playerState == LevelManager.PlayerState.CarDrive || _levelManager.playerState == LevelManager.PlayerState.BikeDrive)
                        {
                            SettingLevelCompeleteUI();
                        }
                    }
                    else
                        if (timer <= 0 && !ref_CheckTrigger.IsVehicleReached && !onceReach)
                        {
                            onceReach = true;

                            SettingLevelFailedUI();
                        }

                }
                else
                    if (levelObjNo == 5)
                    {
                        // Objective 5 switches from the wave 1 marker to wave 2 at 3 kills and
                        // completes at 6 kills within its 120 s.
                        if (GangsterKillCounter == 3)
                        {
                            wave_no_2.SetActive(true);
                            wave_no_1.SetActive(false);
                        }
                        if (timer > 0 && GangsterKillCounter == 6 && !rampageComplete)
                        {
                            SettingLevelCompeleteUI();
                            print("Level 6th Compeleted");
                        }
                        else if (timer <= 0 && GangsterKillCounter != 6 && !onceGangster)
                        {
                            onceGangster = true;
                            SettingLevelFailedUI();
                        }
                    }
                    else if(levelObjNo == 11)
                    {
                        // Objective 11 has no timer; it moves from wave 3 to 4 at 5 kills and from
                        // 4 to 5 at 10 kills, and completes at 14 kills.
                        if (GangsterKillCounter == 5)
                        {
                            wave_no_4.SetActive(true);
                            wave_no_3.SetActive(false);
                           
                        }
                        else if (GangsterKillCounter == 10)
                        {
                            wave_no_5.SetActive(true);
                            wave_no_4.SetActive(false);
                           
                        }
                        else if (GangsterKillCounter == 14)
                        {
                            SettingLevelCompeleteUI();
                            print("Level 11th Compeleted");
                        }
                    }



        if (levelState == LevelState.Default)
        {

            // Flying is excluded. Because PoliceManSpawner resets civilianCounter, a new officer
            // spawns for every three civilian hits.
            if (_levelManager.playerState== PlayerState.CarDrive || _levelManager.playerState== LevelManager.PlayerState.BikeDrive || _levelManager.playerState== LevelManager.PlayerState.Walk)
            {
                if (civilianCounter >= 3)
                {
                    PoliceManSpawner();
                }
               
                
                
            }
        }

        // Refreshes the HUD every frame; playerdmg must have been found in Start or this throws.
        healthTxt.text = playerdmg.playerHealth.ToString();
        killsTxt.text = killCounter.ToString();
        cashTxt.text = Constants.GetTotalCash().ToString();
    }

    /// <summary>
    /// Marks completion and schedules LevelComplete in 2 s. Clearing GangsterKillCounter and
    /// IsReached, and stopping the timer, keeps the next frames from matching the same rule again.
    /// </summary>
    private void SettingLevelCompeleteUI()
    {
        rampageComplete = true;
        _levelManager.levelState = LevelManager.LevelState.Complete;
        Invoke("LevelComplete", 2f);
        GangsterKillCounter = 0;
        ref_DriveVehicle.IsReached = false;
        time_UI.SetActive(false);
        isTimerRunning = false;

    }

    private void SettingLevelFailedUI()
    {
        // Schedules the timed game-over panel in 2 s and stops the countdown.
        Invoke("TimerLevelFailed", 2f);
        GangsterKillCounter = 0;
        time_UI.SetActive(false);
        isTimerRunning = false;
        // Ends the objective, so the run-out timer does not fail it again once the guards are reset.
        levelObjNo = 0;
        _levelManager.levelState = LevelManager.LevelState.Failed;

    }

	/// <summary>
	/// Re-enables a Rampage trigger chosen by levelObjNo and shows the rate prompt after objectives
	/// 2, 4, 6, 8, 10 and 12. It then calls Constants.SetTotalCash with 1000, restores health to
	/// 100 and swaps the gameplay panel for the complete panel. GameObject.Find sees only active
	/// objects, so the named trigger must be active.
	/// </summary>
	public void LevelComplete()
	{
        if (tempVehicle != null)
        {

            tempVehicle.GetComponent<Rigidbody>().isKinematic = true;
        }
        if (levelObjNo == 1)
        {
            GameObject.Find("Rampage1").GetComponent<BoxCollider>().enabled = true;
        }
        else if (levelObjNo == 2)
        {
            GameObject.Find("Rampage2").GetComponent<BoxCollider>().enabled = true;
            if (AdsManager.Instance)
            {

                AdsManager.Instance.ShowRateUsPopUp();
            }

        }
        else if (levelObjNo == 3)
        {
            GameObject.Find("Rampage3").GetComponent<BoxCollider>().enabled = true;
        }
        else if (levelObjNo == 4)
        {
            GameObject.Find("Rampage4").GetComponent<BoxCollider>().enabled = true;
            if (AdsManager.Instance)
            {

                AdsManager.Instance.ShowRateUsPopUp();
            }

        }
        else if (levelObjNo == 5)
        {
            GameObject.Find("Rampage5").GetComponent<BoxCollider>().enabled = true;
        }
        else if (levelObjNo == 6)
        {
            GameObject.Find("Rampage6").GetComponent<BoxCollider>().enabled = true;
            if (AdsManager.Instance)
            {

                AdsManager.Instance.ShowRateUsPopUp();
            }
        }
        else if (levelObjNo == 7)
        {
            GameObject.Find("Rampage7").GetComponent<BoxCollider>().enabled = true;
        }
        else if (levelObjNo == 8)
        {
            GameObject.Find("Rampage8").GetComponent<BoxCollider>().enabled = true;
            if (AdsManager.Instance)
            {

                AdsManager.Instance.ShowRateUsPopUp();
            }

        }
        else if (levelObjNo == 9)
        {
            GameObject.Find("Rampage9").GetComponent<BoxCollider>().enabled = true;
        }
        else if (levelObjNo == 10)
        {
            GameObject.Find("Rampage10").GetComponent<BoxCollider>().enabled = true;
            if (AdsManager.Instance)
            {

                AdsManager.Instance.ShowRateUsPopUp();
            }

        }
        else if (levelObjNo == 11)
        {
            GameObject.Find("Rampage11").GetComponent<BoxCollider>().enabled = true;
        }
        else if (levelObjNo == 12)
        {
            GameObject.Find("Rampage11").GetComponent<BoxCollider>().enabled = true;
            if (AdsManager.Instance)
            {

                AdsManager.Instance.ShowRateUsPopUp();
            }

        }
        if (sC)
        {
            sC.GetComponent<AudioSource>().Stop();
        }
        levelState = LevelState.Complete;
        levelCompleteObj.SetActive (true);
		GamePlayPanel.SetActive (false);

		Player.GetComponent<ThirdPersonUserControl> ().h = 0;
		Player.GetComponent<ThirdPersonUserControl> ().v = 0;

		Constants.SetTotalCash (1000);
		if (rampageKillImg.activeSelf) 
		rampageKillImg.SetActive (false);

		if (killCivilians.activeSelf)
			killCivilians.SetActive (false);
		
		playerdmg.playerHealth = 100;

		if (sC != null) {
			sC.LevelCompleteSound ();
		}
		if (AdsManager.Instance != null) {
			AdsManager.Instance.OnGameComplete ();
		}
    }




	/// <summary>
	/// Closes the objective panel and starts the mission countdown at 120 s for objectives 4 and 5
	/// and at 60 s for 6, 7 and 10; all other objectives run untimed.
	/// </summary>
	public void Done () 
	{
        if (tempVehicle != null)
        {

            tempVehicle.GetComponent<Rigidbody>().isKinematic = false;
        }
		 ObjectivePanel.SetActive (false);
		 GamePlayPanel.SetActive (true);

        if (levelObjNo == 4 || levelObjNo == 5)
        {
            timer = 120f;
            time_UI.SetActive(true);
            isTimerRunning = true;
        }
        if (levelObjNo == 6 || levelObjNo == 7 || levelObjNo == 10)
        {
            timer = 60f;
            time_UI.SetActive(true);
            isTimerRunning = true;
        }


        if (sC)
        {
            sC.ButtonSoundPlay();
        }
        print("Ok Button Pressed");

        if (sC)
        {
            sC.IngameMusicPlay();
        }
        else if (sC != null)
        {
            sC.StopMusicCheck();
        }
	}

	
	/// <summary>
	/// StopAllCoroutines cancels a typewriter that is still running, so two of them never write
	/// into the same text.
	/// </summary>
	public void CoroutinePlay()
	{
		story = LevelObj [levelObjNo - 1];
        print("Level Objective Index :" + levelObjNo);
		StopAllCoroutines ();
		StartCoroutine(PlayText());
	}

	/// <summary>
	/// Clears every once-guard except oncead and returns to Default so the ad prompt and police
	/// logic resume.
	/// </summary>
	public void GameOverOKButton()
	{
        if (tempVehicle != null)
        {

            tempVehicle.GetComponent<Rigidbody>().isKinematic = false;
        }
        onceGangster = false;
        onceReach = false;
        onceDrive = false;
        onceCiv = false;
		gameOverObj.SetActive (false);
        levelState = LevelState.Default;
        playerdmg.playerHealth = 100;
		
 		if (sC != null) 
 		{
			sC.ButtonSoundPlay();
		}
        SettingMissionTarget();
	}

	/// <summary>
	/// Unlike GameOverOKButton, this also resets the civilian count, the player's death flag and
	/// animator, and hides the killed panel after 1 s.
	/// </summary>
	public void PlayerGameOverOkButton()
	{

        if (sC != null) 
        {
			sC.ButtonSoundPlay();
		}
 
            levelState = LevelState.Default;
            playerdmg.playerHealth = 100;
        
        if (tempVehicle != null)
        {

            tempVehicle.GetComponent<Rigidbody>().isKinematic = false;
        }
        onceGangster = false;
        onceReach = false;
        onceDrive = false;
        onceCiv = false;
        civilianCounter = 0;
        playerdmg.anim.SetInteger("Player", 0);
        playerdmg.isDied = false;
        Invoke("replay", 1f);
        SettingMissionTarget();
	}

    void replay()
    {
        playerKilledObj.SetActive(false);
    }



	public void BackToMenu()
	{
        if (sC != null) 
 		{
			sC.ButtonSoundPlay();
		}
        // A static counter that survives the scene change.
        MainMenuScript.removeAdsPopupCheck++;
       
		// LoadScene takes effect after the current frame, so the lines below still run in this
		// scene.
		SceneManager.LoadScene("Main_Menu");
		loadingObj.SetActive (true);
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.OnHomeButton();
        }
        // timeScale persists across scenes, so leaving from the pause panel would otherwise carry
        // 0 into the menu.
        Time.timeScale = 1;

	}

	public void RestartButton()
	{
        if (sC != null)
        {
			sC.ButtonSoundPlay();
		}
        // Reloads the current scene by its build index.
        SceneManager.LoadScene(Application.loadedLevel);
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.OnReplayButton();

        }

	}

	public void PauseButton()
	{

        if (sC != null) 
 		{
			sC.ButtonSoundPlay();
		}

        pausePanel.SetActive(true);

        if (tempVehicle != null)
        {

            tempVehicle.GetComponent<Rigidbody>().isKinematic = true;
        }

        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.OnGamePause();

        }
        // With timeScale at 0, deltaTime is 0, so the countdowns in Update stop and WaitForSeconds
        // in PlayText stalls.
        Time.timeScale = 0;
	}

	public void ResumeButton()
	{
        if (sC != null)
        {
			sC.ButtonSoundPlay();
		}
        pausePanel.SetActive(false);

        if (tempVehicle != null)
        {

            tempVehicle.GetComponent<Rigidbody>().isKinematic = false;
        }
        Time.timeScale = 1;
	}

	public void LevelCompleteOKButton()
	{
		// Lets the next objective's completion rule fire again.
		rampageComplete = false;
        if (sC != null)
        {
			sC.ButtonSoundPlay();
		}
		GamePlayPanel.SetActive (true);
		levelCompleteObj.SetActive (false);
        levelState = LevelState.Default;
        if (tempVehicle != null)
        {

            tempVehicle.GetComponent<Rigidbody>().isKinematic = false;
        }

        SettingMissionTarget();
	}

	void deactivated()
	{
	policeActiveImg.SetActive (false);
	}

	//--Police Section which will Start and activeate
	void PoliceManSpawner()
	{
        //InstantiatingPoliceMan
		int i = Random.Range (0, 2);
        // i is 0 or 1, so policeManInst needs two spawn transforms. The clone is kept in police,
        // which Update's gangster-fight branch checks.
        if (policeMan != null)
        {
            police = Instantiate(policeMan, policeManInst[i].transform.position, policeManInst[i].transform.rotation);
            print("Police Activate");
            _levelManager.isDead = false;
        }
        //PoliceUI Activation

		policeActiveImg.SetActive (true);
		// Resetting the counter here is what limits spawns to one per three civilian hits.
		civilianCounter = 0;
		// Hides the police alert after 3 s.
		Invoke ("deactivated", 3f); 
	}

	/// <summary>
	/// Plays the rampage or checkpoint cue, then types story one character every 0.03 s, so a
	/// 100-character objective takes about 3 s, and shows the OK button at the end.
	/// </summary>
	IEnumerator PlayText()
	{
        if (levelState == LevelState.RampageStart)
        {
            if (sC != null)
            {
                sC.RampageObjectiveSound();
            }
        }
        else
        {
            if (sC != null)
            {
                sC.CheckPointObjSound();
            }
        }
                 
		LevelObjtxt.text = string.Empty;
        foreach (char c in story.ToCharArray())
		{
			LevelObjtxt.text += c;
            if (sC != null)
            {
                sC.TypeWriterSound();
            }
            yield return new WaitForSeconds(0.03f); 
		}
		okbutton.SetActive (true);
		yield return null;
	}
}
