/*
 * Runs one gameplay session: it turns on the level chosen in PlayerPrefs, counts down the mission
 * time, tracks kills against the target count and ends the round as a loss or a win. Start loads
 * the mission settings saved in PlayerPrefs, Update drives the countdown, and getTarget or
 * getTargetKilledShotgun report kills. OnGameOver and OnGameUp write the result and any progress
 * back to PlayerPrefs, then call showLoadingBar, which returns to the Main scene. A pause flag
 * shared by Awake, Hud and setPauseStatus stops the countdown while a popup or the pause menu is
 * open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class GamePlayController : MonoBehaviour
{

	/// <summary>
	/// Static, so one value is shared by every instance and outlives the scene; Update stops
	/// counting once it is true.
	/// </summary>
	public static bool isOver = false;

	public int size;
	public AudioClip click;
    public GameObject pauseMenu;
    public NavMeshAgent agent;
    public int chiefs;
    public int rangers;
    public int commandors;
    public int soldiers;
    public float time;
    public GoogleAnalyticsV4 googleAnalytics;

    public AudioSource Musics;
    public GameObject PopObj;

    public GameObject[] Levels;
    public GameObject ObjectivePanel;
    public bool Over;


    bool isGameStarted;
    public Text GameTimerTxt;

    public int total_target;
    bool isLoading;
    public GameObject LoadingObj;

    public GameObject ControllerObj;

    public Text hitText;
    public Text targetText;
    public Text scoreTxt;
    public Image blacky;
    /// <summary>
    /// Set by pauseButtonsAction ("replay" or "main") before showLoadingBar("paused") reads it to
    /// choose the scene to load.
    /// </summary>
    string action;

    int targetKilled = 0;
    bool isGameUp = false;

    public Text progressTxt;
    int targetKilledShotgun = 0;
    int myScore;
    int myBonus;

    public GameObject CanvasObj;

    public bool isPause = false;

    /// <summary>
    /// The stored level number is 1-based, so a saved value of 3 enables Levels[2]. The key joins
    /// season, series and "_Level".
    /// </summary>
    void EnableLevel()
    {
        print("'***********************************************'");
        Levels[PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") - 1].SetActive(true);

    }


    /// <summary>
    /// Plays or stops the music from the saved setting and hides the black overlay and the hit text
    /// at once.
    /// </summary>
    void Awake()
    {

        if (PlayerPrefs.GetString("Musics").Equals("True"))
        {
            Musics.Play();
        }
        else
        {
            Musics.Stop();
        }
        blacky.CrossFadeAlpha(0.00f, 0.01f, true);

        // The Hint key is missing only on the first run. Saving it here means the sensitivity
        // popup appears once, and the round starts paused until that popup is dismissed.
        if (!PlayerPrefs.HasKey("Hint"))
        {

            PlayerPrefs.SetString("Hint", "NotDone");
            GameObject obj = Instantiate(PopObj) as GameObject;
            obj.name = "Hint";
            obj.GetComponent<PopUp>().setPopUp("Sensitivity Option", "*You can change the Aiming Sensitivity in Pause Menu", "OK", "sens");
            obj.gameObject.transform.SetParent(CanvasObj.gameObject.transform, false);

            isPause = true;

        }
        else
        {
            isPause = false;
        }
        hitText.CrossFadeAlpha(0.00f, 1f, true);

    }

    /// <summary>
    /// Clearing isGameStarted first stops Update from also ending the round when the timer runs
    /// out.
    /// </summary>
    public void PlayerDead()
    {
        isGameStarted = false;
        StartCoroutine(OnGameOver());
    }

    public void Start()
    {
        // The analytics component is optional: logging is skipped when none is found in the scene.
        googleAnalytics = FindObjectOfType<GoogleAnalyticsV4>();

        if (googleAnalytics != null)
        {
            googleAnalytics.LogScreen("Game Play Screen");
            googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Game Play  " + PlayerPrefs.GetString("GPSeries") + " Level " + PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level").ToString()).SetEventAction("Playing"));
        }
        print("==========================================");

        print("Mission " + PlayerPrefs.GetString("GPSeason"));
        print("Series " + PlayerPrefs.GetString("GPSeries"));
        print("Level " + PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level").ToString());
        print("Level Completed " + PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp").ToString());
        print("Chiefs " + PlayerPrefs.GetInt("GPChiefs"));
        print("Commandors " + PlayerPrefs.GetInt("GPCommandors"));
        print("Rangers " + PlayerPrefs.GetInt("GPRangers"));
        print("Soldiers " + PlayerPrefs.GetInt("GPSoldiers"));
        print("Main Target " + PlayerPrefs.GetString("GPTarget"));
        print("==========================================");

        EnableLevel();

        // The unit counts are copied from PlayerPrefs. The target total is read from the key "GP"
        // plus the saved target name, e.g. "GPSoldiers" when the target is "Soldiers".
        chiefs = PlayerPrefs.GetInt("GPChiefs");
        soldiers = PlayerPrefs.GetInt("GPSoldiers");
        rangers = PlayerPrefs.GetInt("GPRangers");
        commandors = PlayerPrefs.GetInt("GPCommandors");

        total_target = PlayerPrefs.GetInt("GP" + PlayerPrefs.GetString("GPTarget"));
        targetText.text = (total_target - targetKilled).ToString();
        progressTxt.text = PlayerPrefs.GetString("GPTarget") + " Remaining";


        // Resets the bonus saved for this level so addScoreBonus totals start from zero.
        PlayerPrefs.SetInt("LevelBonus", 0);
        // Hides the banner ad after 5 seconds, then again every 3 seconds for the rest of the
        // scene.
        InvokeRepeating("HideBanner", 5.0f, 3);
        // Sets the time scale to normal so Time.deltaTime, and with it the countdown, runs at full
        // rate.
        Time.timeScale = 1;
        time = PlayerPrefs.GetFloat("GPTime");
        isGameStarted = true;

    }

    void HideBanner()
    {
        AllAds.Instance.hideBanner();
    }

    /// <summary>
    /// Counts the mission time down each frame while not paused and the round is live.
    /// </summary>
    void Update()
    {
        if (isPause)
            return;
        if ((isGameStarted == true) && (isOver == false))
        {
            time -= Time.deltaTime;
            // Worked example: time 125.4 gives minutes 2, hours 0 and seconds floor(125.4 - 120) =
            // 5. The format then shows "00:2:05".
            int minutes = Mathf.FloorToInt(time / 60F);
            int hours = Mathf.FloorToInt(minutes / 60f);
            int seconds = Mathf.FloorToInt(time - minutes * 60);

            string niceTime = string.Format("{00:00}:{01:0}:{02:00}", hours, minutes, seconds);
            GameTimerTxt.text = niceTime;
            // Under one second left counts as zero. The timer is clamped and the round ends as a
            // loss; clearing isGameStarted keeps this from firing on later frames.
            if (time < 1)
            {
                time = 0;
                isGameStarted = false;
                StartCoroutine(OnGameOver());
            }
        }
    }

    public void getCountForAnimal()
    {

    }
    public void getHitPoint(string name)
    {
        hitText.text = name + " Shot";
        hitText.CrossFadeAlpha(1f, 0.2f, true);
        StartCoroutine(fadeHitText());
    }
    IEnumerator fadeHitText()
    {
        yield return new WaitForSeconds(2);
        hitText.CrossFadeAlpha(0f, 0.2f, true);
    }

    /// <summary>
    /// Adds the reported kills and shows how many remain, e.g. total 10 and killed 7 shows "3". The
    /// isGameUp check starts the win coroutine only once, even if more kills arrive.
    /// </summary>
    public void getTarget(int count)
    {
        targetKilled += count;

        targetText.text = (total_target - targetKilled).ToString();
        progressTxt.text = PlayerPrefs.GetString("GPTarget") + " Remaining";
        if (targetKilled >= total_target)
        {
            if (isGameUp == false)
                StartCoroutine(OnGameUp());
        }
    }

    /// <summary>
    /// Keeps its own kill count against the same total_target, separate from the count in
    /// getTarget.
    /// </summary>
    public void getTargetKilledShotgun(int kills)
    {
        targetKilledShotgun += kills;

        targetText.text = (total_target - targetKilledShotgun).ToString();
        progressTxt.text = " Remaining";
        if (targetKilledShotgun >= total_target)
        {
            if (isGameUp == false)
                StartCoroutine(OnGameUp());
        }


    }
    /// <summary>
    /// Score and bonus add up across the round. Both are saved on every call, so the values are
    /// current whenever the round ends.
    /// </summary>
    public void addScoreBonus(int score, int bonus)
    {
        myScore += score;
        myBonus += bonus;
        scoreTxt.text = (myScore).ToString();
        PlayerPrefs.SetInt("PlayerGameScore", myScore);
        PlayerPrefs.SetInt("LevelBonus", myBonus);
    }

    /// <summary>
    /// A loss: records the status, marks a Daily mission not done, disables the player controls and
    /// shows a video ad. It then waits one second before loading.
    /// </summary>
    public IEnumerator OnGameOver()
    {
        PlayerPrefs.SetString("GameStatus", "GameOver");
        isOver = true;
        if (PlayerPrefs.GetString("GPSeries") == "Daily")
        {
            GameConstants.setDailyMission("NotDone");
        }
        ControllerObj.SetActive(false);
        AllAds.Instance.HZVidoAdsShow();
        yield return new WaitForSeconds(1);
        showLoadingBar("gameover");
    }

    /// <summary>
    /// A win: sets every end flag and disables the controls, then updates progress for the current
    /// series before showing an ad and loading.
    /// </summary>
    IEnumerator OnGameUp()
    {
        Over = true;
        isGameUp = true;

        isOver = true;
        ControllerObj.SetActive(false);
        PlayerPrefs.SetString("GameStatus", "GameUp");
        isGameStarted = false;
        if (PlayerPrefs.GetString("GPSeries") == "Daily")
        {
            GameConstants.setDailyMission("Done");
            // Saves the current time and a 24-hour window (86400 seconds) for the daily mission.
            PlayerPrefs.SetString("DailyMissionTime", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetFloat("DailyMissionRemainingTime", 86400);
            if (PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") < 10)
            {
                // Progress moves only when the completed count is exactly one above the played
                // level. For example, Level 4 with LevelComp 5 becomes 6, while replaying an older
                // level leaves it unchanged.
                if (PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") - PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") == 1)
                {
                    PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") + 1);
                }
            }
            else
            {
                // At level 10 or above, the Daily series resets its completed count to 2.
                PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", 2 );
            }
        }
        else if (PlayerPrefs.GetString("GPSeries") == "Support")
        {
            // Support wins also call setGameContracts before the same progress rule runs.
            GameConstants.setGameContracts();
            if (PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") < 10)
            {
                if (PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") - PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") == 1)
                {
                    PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") + 1);
                }
            }
            else
            {
                PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", 2);
            }
        }
        else if (PlayerPrefs.GetString("GPSeries") == "Primary")
        {
            if (PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") < 10)
            {
                if (PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") - PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") == 1)
                {
                    PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") + 1);
                }
            }
        }
        AllAds.Instance.ShowUnityAds();
        yield return new WaitForSeconds(2);
        showLoadingBar("gameup");
    }
    /// <summary>
    /// Builds the loading overlay. Each path adds this scene's play time to the saved "Timer" total
    /// before leaving.
    /// </summary>
    public void showLoadingBar(string gameStatus)
    {
        if (gameStatus.Equals("paused"))
        {

            GameObject obj = Instantiate(LoadingObj) as GameObject;
            obj.name = "Loading...";
            // Replay reloads the current scene. Main goes back to the menu and clears the saved
            // game status.
            if (action.Equals("replay"))
            {
                PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);
                obj.GetComponent<Loading>().levelName(Application.loadedLevelName);
            }
            else if (action.Equals("main"))
            {
                PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);
                obj.GetComponent<Loading>().levelName("Main");
                PlayerPrefs.SetString("GameStatus", "NONE");
            }
            obj.gameObject.transform.SetParent(CanvasObj.transform, false);
        }
        else if ((gameStatus.Equals("gameover")) || (gameStatus.Equals("gameup")))
        {
            action = gameStatus;
            GameObject obj = Instantiate(LoadingObj) as GameObject;
            obj.name = "Loading...";

            PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);
            obj.GetComponent<Loading>().levelName("Main");
            obj.gameObject.transform.SetParent(CanvasObj.transform, false);
        }
    }
    /// <summary>
    /// Pause-menu buttons: plays the click if sounds are on, stores the choice in action, shows an
    /// interstitial ad and then loads through the "paused" path. Other values do nothing.
    /// </summary>
    public void pauseButtonsAction(string type)
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(click);
        }
        if (type.Equals("replay"))
        {
            action = type;
            AllAds.Instance.ShowInterstitialAd();
            showLoadingBar("paused");
        }
        else if (type.Equals("main"))
        {
            action = type;

            AllAds.Instance.ShowInterstitialAd();
            showLoadingBar("paused");
        }
    }

    /// <summary>
    /// Setting this to false is how the game resumes; the popups and the pause menu only set it to
    /// true.
    /// </summary>
    public void setPauseStatus(bool status)
    {
        isPause = status;
    }

    public bool getPauseStatus()
    {
        return isPause;
    }

    /// <summary>
    /// Only "pause" is handled. It sets isPause so Update freezes the timer, opens the pause menu
    /// under the canvas and shows an ad.
    /// </summary>
    public void Hud(string name)
    {
        if (name.Equals("pause"))
        {
            if (PlayerPrefs.GetString("Sounds").Equals("True"))
            {
                GetComponent<AudioSource>().PlayOneShot(click);
            }
            isPause = true;
            GameObject obj = Instantiate(pauseMenu) as GameObject;
            obj.transform.SetParent(CanvasObj.transform, false);
            obj.name = "PauseMenu";
            AllAds.Instance.ShowUnityAds();
        }
    }
}
