/*
 * Drives the in-game HUD: a task countdown, the task description tween, and the game-over,
 * level-complete and pause panels, which freeze play by setting Time.timeScale to 0. TaskTimerShow
 * starts a countdown that Update runs each frame. When the countdown reaches zero, the player is
 * released, the task counter advances and a completion message is shown. Start resets the shared
 * static flags for the new run, plays in-game music if a SoundController exists, shows the
 * controls popup once ever, and counts sessions for the rate-us prompt in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public GameObject gameOver;
    public GameObject levelComplete;
    public GameObject pause;
    public GameObject controlSettings;
    public GameObject taskTimerPanel;
    public Text gameTotalTask_txt;
    public Text eachTaskTimer_txt;
    [HideInInspector]
    public bool istasktimerStart;
    float localtasktimer;

    /// <summary>
    /// Indexed by counterOfTaskDone, which selects the task in progress.
    /// </summary>
    string[] TaskDescriptionList = new string[] { "Hi,\n Car Painting Start", "Hi,\n Car Washing Start", "Hi,\n Car Suspension Start", "Hi,\n Car Oil Changing Start", "Hi,\n Car Engine Repair Start" };
    string[] TaskDescriptionList2 = new string[] { "Proceed to the Paint Booth", "Proceed to the Wash and Vacuum Bay", "Proceed to the Scissor Lift for Suspension Repair", "Proceed to the Oil Change Bay", "Proceed to the Engine Tuning Bay" };
    /// <summary>
    /// Starts at -1 because Start calls UIGameTotalTask once, which makes the first task index 0.
    /// Each finished countdown adds one more.
    /// </summary>
    int counterOfTaskDone = -1;

    LevelManager levelManager;
    SoundController soundController;

    public GameObject VehicleControlsPanel;
    public TweenPosition taskDesPanel;
    public Text msgTaskDoing;


    public GameObject crashedImg;
    public GameObject Rate_us;

    VehicleCamera vehicleCamera;
    PlayerController playerController;


    bool isGameOver;
    /// <summary>
    /// These are static, so their values outlive this object and are shared with other scripts.
    /// Start resets the star and ring values on every scene load.
    /// </summary>
    public static bool isStarCollect;
    public static bool isPlayerDieOnce = false;            // player first time die
    public static int RingCrossingCounter;

    public GameObject crashPopUp;
    public GameObject mainCam;
    public GameObject storeUI;
    public GameObject vehiclesBtn;

    GameObject genPopUpObj;

    void OnEnable()
    {
    }


    // Use this for initialization
    void Awake()
    {
        levelManager = FindObjectOfType<LevelManager>();
        vehicleCamera = FindObjectOfType<VehicleCamera>();
    }


    void Start()
    {
        UIGameTotalTask();
        soundController = FindObjectOfType<SoundController>();

        if (soundController != null)
        {
            soundController.IngameMusicPlay();
        }

        playerController = FindObjectOfType<PlayerController>();

        // Only a saved 0 clears the flag. Otherwise the static keeps whatever value it already
        // held.
        if (PlayerPrefs.GetInt("isPlayerDieOnce") == 0)
        {
            isPlayerDieOnce = false;
        }
        // no star collect
        isStarCollect = false;
        RingCrossingCounter = 0;

        ControlsSettingsPopUp();

        InvokeRepeating("delay", 1f, 3f);

        InitRateUs();
    }


    void InitRateUs()
    {

        // Missing keys are created at 0, so the increment below reaches 1 on the first session.
        if (!PlayerPrefs.HasKey("rate_us_popUp"))
        {
            PlayerPrefs.SetInt("rate_us_popUp", 0);
        }

        if (!PlayerPrefs.HasKey("rate_us_status"))
        {
            PlayerPrefs.SetInt("rate_us_status", 0);
        }

        // Each Start adds one, so the counter records how many times the scene has begun.
        PlayerPrefs.SetInt("rate_us_popUp", PlayerPrefs.GetInt("rate_us_popUp") + 1);

        print("pop up counter " + PlayerPrefs.GetInt("rate_us_popUp"));
    }

    void ControlsSettingsPopUp()
    {
        // The 1 is saved right after the popup is created, so later sessions skip it.
        if (PlayerPrefs.GetInt("ControlsPopUpOnceShow", 0) == 0)
        {
            var popUp = Instantiate(controlSettings);
            popUp.transform.SetParent(transform, false);

            PlayerPrefs.SetInt("ControlsPopUpOnceShow", 1);
        }
    }

    void Update()
    {
        if (istasktimerStart)
        {

            // While the timer runs, the frame time is subtracted every frame. For example, 7.4
            // seconds left formats as 00h:00m:07s.
            localtasktimer -= Time.deltaTime;

            System.TimeSpan t = System.TimeSpan.FromSeconds(localtasktimer);

            eachTaskTimer_txt.text = string.Format("{0:D2}h:{1:D2}m:{2:D2}s", t.Hours, t.Minutes, t.Seconds);

            eachTaskTimer_txt.color = Color.green;
            // The description is reissued every frame while the timer runs, and the vehicle
            // controls stay hidden until the task ends.
            PopUpShow_TaskDesciptionPanel(1, TaskDescriptionList[counterOfTaskDone]);
            VehicleControlsPanel.SetActive(false);

            if (localtasktimer <= 0)
            {
                // On completion the player's Rigidbody resumes physics, and the player is detached
                // from whatever parent held it during the task.
                FindObjectOfType<PlayerController>().GetComponent<Rigidbody>().isKinematic = false;
                if (FindObjectOfType<PlayerController>() != null)
                {
                    FindObjectOfType<PlayerController>().transform.parent = null;
                }

                istasktimerStart = false;
                taskTimerPanel.SetActive(false);

                // Advancing the counter here makes the next countdown show the next description.
                UIGameTotalTask();

                PopUpShow_TaskDesciptionPanel(2, "Task Completed!");
                VehicleControlsPanel.SetActive(true);
            }
        }
    }

    public void PopUpShow_TaskDesciptionPanel(int val, string des)
    {
        // A value of 1 plays the panel tween forward to show it. Any other value plays it in
        // reverse.
        if (val == 1)
        {
            taskDesPanel.enabled = true;
            taskDesPanel.PlayForward();
            msgTaskDoing.text = des;
        }
        else
        {
            taskDesPanel.enabled = true;
            taskDesPanel.PlayReverse();
            msgTaskDoing.text = des;
        }
    }

    public void TaskTimerShow()
    {
        istasktimerStart = true;
        // A new random length is picked only when no time is left, so a call during a running task
        // keeps its remaining time. The int overload gives 5 to 9 seconds.
        if (localtasktimer <= 0)
        {
            localtasktimer = Random.Range(5, 10);
        }

        print("CounterOfTaskDone " + counterOfTaskDone);
        taskTimerPanel.SetActive(true);
    }



    public void SkipToContinueClick()
    {
        // Requires more than 10 cash, so exactly 10 is refused. Zeroing the timer lets the next
        // Update finish the task.
        if (istasktimerStart && Constants.GetTotalCash() > 10)
        {
            localtasktimer = 0;
            Constants.ConsumeTotalCash(10);
        }
        else
        {
            print("popup show not enough cash");
        }
    }

    public void UIGameTotalTask()
    {
        counterOfTaskDone++;
    }

    void CurrentTaskMsg(string val)
    {
        print("index = " + counterOfTaskDone);
        gameTotalTask_txt.text = val;
        gameTotalTask_txt.color = Color.white;
    }

    public void VideoPopUpDelay()
    {
        Invoke("WatchVideoPopUpShow", 4f);
    }

    public void WatchVideoPopUpShow()
    {
        crashPopUp.SetActive(true);
        vehiclesBtn.SetActive(false);
    }

    public void DelayPopUpShow(string val, float timeVal)
    {
        // Invoke calls by method name, so val must name a method on this component.
        Invoke(val, timeVal);
        print("GameOver");
    }


    void InstantiatePopUp(GameObject obj)
    {
        var popUp = Instantiate(obj);
        popUp.transform.SetParent(gameObject.transform, false);
    }


    public void GameOver()
    {
        // Latches on the first call, so the sound, the pause and the saved flag happen once per
        // run.
        if (!isGameOver)
        {
            isGameOver = true;
        }
        else
        {
            return;
        }
        Time.timeScale = 0f;

        gameOver.SetActive(true);

        if (soundController != null)
        {
            soundController.GameOverSound();
        }

        PlayerPrefs.SetInt("isPlayerDieOnce", 1);
        isPlayerDieOnce = true;
    }

    public void LevelComplete()
    {
        Time.timeScale = 0f;

        levelComplete.SetActive(true);
        if (soundController != null)
        {
            soundController.LevelCompleteSound();
        }
    }

    public void GamePause()
    {
        // The main camera is switched off while paused. MainCamStatus(true) turns it back on.
        MainCamStatus(false);
        Time.timeScale = 0f;
        pause.SetActive(true);
    }

    public void Rateus_Yes()
    {
        //store url for review our app 
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        // Status 1 records that the player went to rate the app. No and Later only hide the popup.
        PlayerPrefs.SetInt("rate_us_status", 1);
        Rate_us.SetActive(false);
    }

    public void Rateus_No()
    {
        Rate_us.gameObject.SetActive(false);
    }

    public void Rateus_Later()
    {
        Rate_us.gameObject.SetActive(false);
    }

    public void MainCamStatus(bool val)
    {
        mainCam.SetActive(val);
    }

    void delay()
    {

    }
}
