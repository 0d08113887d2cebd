/*
 * Runs one gameplay level: it shows the level objective, counts down a timer once gun selection
 * raises its event, and plays an end sequence on success, failure or time-out. Awake reads the
 * level, target count and time from PlayerPrefs, and GunSelectionScript's event then starts the
 * clock that Update drives. PlayerDead, timer expiry and LevelCompleted lead into the OnGameOver
 * or OnGameUp coroutines. These animate the status popup, stars and a typewriter message, update
 * saved progress, and load the main menu through showLoadingBar. Update checks isPause, which Hud
 * sets along with a zero time scale.
 */
using UnityEngine;
using System;
using System.Collections;

using UnityEngine.UI;

	using UnityEngine.SceneManagement;

using UnityEngine.AI;

public class GamePlayController : MonoBehaviour {
    public int level;

    public int size;
    public AudioClip click;

	/// <summary>
	/// Static singleton reference, assigned by the first instance to wake; later instances leave it
	/// unchanged.
	/// </summary>
	public static GamePlayController Instance=null;
	public GameObject pauseMenu;

    public NavMeshAgent agent;

    public int chiefs;

    public int rangers;

    public int commandors;

    public int soldiers;

    /// <summary>
    /// Remaining level time in seconds, counted down in Update while the game runs.
    /// </summary>
    public float time;
	public AudioSource Musics;
	public AudioSource popupMusic;

	public GameObject PopObj;

	public GameObject ObjectivePanel;


     public GameObject pointer;
    /// <summary>
    /// Set only from the gun selection event until the level ends or the player dies; Update's
    /// countdown runs only while it is true.
    /// </summary>
    bool isGameStarted;

	public Text GameTimerTxt;

	public int total_target;
	bool isLoading;
	public GameObject LoadingObj;

	public GameObject ControllerObj;

	public Text hitText,targetText,scoreTxt;

	public Image blacky;
    /// <summary>
    /// Holds the chosen button action ("replay" or "main") or the end status, and showLoadingBar
    /// reads it to decide where to go.
    /// </summary>
    string action;
    /// <summary>
    /// Static, so its value is shared by every instance. Both end sequences set it to stop the
    /// countdown.
    /// </summary>
    public static bool isOver;

    private int targetKilled;

    bool isTimeUp;

    //Remaining Targets
    public Text progressTxt;
    int targetKilledShotgun;

    //Grenate Text
    public Text GrenateText;
    public GameObject GrenateButton,fireButton;

    //Mission complete popup
    public GameObject MissionStatusPopUp;
    public GameObject levelObejectivePopup;

    /// <summary>
    /// Indexed by the level number, with one success or failure message per level.
    /// </summary>
    public string[] MissionCompleteMsg,MissionFailedMsg;

    /// <summary>
    /// Star images in display order; both end sequences activate them from index 0 upward.
    /// </summary>
    public GameObject[] StarsActive;

    public Text LevelStatusText,missionObjectiveText;
    public Text LevelStatusMsg;

    /// <summary>
    /// Created in Awake: one source plays level sounds and the other plays the typewriter click, so
    /// the click's isPlaying can be checked on its own.
    /// </summary>
    AudioSource LevelAudio,LevelStatusTypeWrite;

    /// <summary>
    /// Index 0 plays on mission complete and index 1 on game over.
    /// </summary>
    public AudioClip[] LevelStatusAudios;
    public AudioClip LevelSound,typeWriteAudio;

    /// <summary>
    /// Objective text per level, indexed by the level read in Awake.
    /// </summary>
    public string[] missionObjectiveMsg;

    /// <summary>
    /// For example, a value of 3 shows "3 Enemies left".
    /// </summary>
    public void UpdateProgressText(int value)
    {
        progressTxt.text = value+" Enemies left";
    }

    /// <summary>
    /// Clearing isGameStarted first stops Update's countdown, so a time-out cannot start a second
    /// OnGameOver alongside this one.
    /// </summary>
    public void PlayerDead()
    {
        isGameStarted = false;
        StartCoroutine(OnGameOver());
    }
      
	void Awake(){

        // Only the first instance becomes Instance.
        if (!Instance)
		{
			Instance = this;
		}
      

        LevelAudio = gameObject.AddComponent<AudioSource>();

        LevelStatusTypeWrite = gameObject.AddComponent<AudioSource>();




        // Music plays only when the saved "Musics" string is exactly "True"; a missing key counts
        // as off.
        if (PlayerPrefs.GetString("Musics").Equals("True"))
        {
            Musics.Play();
            popupMusic.playOnAwake = true;
        }

        else
        {
            Musics.Stop();
            popupMusic.playOnAwake = false;
        }

        // The lookup is done here because Unity calls Awake before OnEnable, and OnEnable
        // subscribes to this script's event.
        if (ref_GunSelectionScript == null)
            ref_GunSelectionScript = FindObjectOfType<GunSelectionScript>();

        // A 0.01 s fade to alpha 0 hides the black overlay almost at once. The true argument makes
        // the fade ignore Time.timeScale.
        blacky.CrossFadeAlpha(0f, 0.01f, true);
        isPause = false;
        hitText.CrossFadeAlpha(0f, 1f, true);
        // The saved "CurrentLevel" indexes the objective, success and failure message arrays.
        level = PlayerPrefs.GetInt("CurrentLevel");

        StartCoroutine(LevelObjective(level));
            
        // Calls HideBanner first after 5 seconds and then every 3 seconds.
        InvokeRepeating("HideBanner", 5, 3);
        // The key is "GP" followed by the saved "GPTarget" string; for example, GPTarget "Chief"
        // reads the key "GPChief".
        total_target = PlayerPrefs.GetInt("GP"+PlayerPrefs.GetString("GPTarget"));
        // The bonus restarts at 0 for each level before addBonus or addScoreBonus add to it.
        PlayerPrefs.SetInt("LevelBonus", 0);

		// Restores normal time, which Hud sets to 0 when pausing.
		Time.timeScale=1;

		time = PlayerPrefs.GetFloat("GPTime");
		// A missing or non-positive "GPTime" falls back to level 0 with 90 seconds.
		if(time <=0){
			
			level=0;
			time = 90;
		}

        UpdateGrenateText();
 
	}

    public GunSelectionScript ref_GunSelectionScript;

    void OnEnable()
    {
        // GameStart is attached while this component is enabled and removed in OnDisable, so a
        // disabled controller does not start the clock.
        ref_GunSelectionScript.GunSelectionClicked += GameStart;
    }

    void OnDisable()
    {
        ref_GunSelectionScript.GunSelectionClicked -= GameStart;
    }


    public void HideBanner()
    {
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.HideBanner();
        }
    }

    void Start(){

        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.SetEvent("GamePlay Scene");
        }

        

	}

    void GameStart(){

        isGameStarted = true;
    }

    public void LevelObjectiveOkButton(){

        levelObejectivePopup.SetActive(false);
    }

    public void UpdateGrenateText(){

    }
	
    public GameObject CanvasObj;
	// Update is called once per frame
	void Update () {

		
		// While paused, neither the countdown nor the time-out check runs.
		if(isPause)
			return;

		if(isGameStarted && !isOver)

        {
			
			// deltaTime is scaled, so the clock also stops when Time.timeScale is 0.
			time-=Time.deltaTime;

            // Example: time 125.4 gives minutes 2, hours 0 and seconds 5. The minutes field is
            // wrapped at 60.
            int minutes = (Mathf.FloorToInt(time / 60));

            int hours = (Mathf.FloorToInt(minutes / 60));

            int seconds = (Mathf.FloorToInt(time - minutes * 60));

            // Hours are padded to two digits and minutes are not. For example, 3725 s shows
            // "01:2:05".
            GameTimerTxt.text = string.Format("{00:00}:{01:0}:{02:00}", hours, minutes % 60, seconds);
            

			// Below one second the clock is clamped to 0 and isGameStarted is cleared, so
			// OnGameOver starts once and later frames skip this block.
			if(time < 1) {

				time =0;

				isGameStarted =false;

                StartCoroutine(OnGameOver());
				
			
			
			}

		}
	
	}



	/// <summary>
	/// Adds straight to the stored "LevelBonus" value, which Awake reset to 0.
	/// </summary>
	public void addBonus(int value){
            
            PlayerPrefs.SetInt("LevelBonus",PlayerPrefs.GetInt("LevelBonus")+value);
	}

	/// <summary>
	/// Fades the hit label in over 0.2 s, and delayed fades it out 2 s later. Each call starts its
	/// own fade-out coroutine.
	/// </summary>
	public void getHitPoint(string name){
		
		hitText.text = name +" Shot";
		hitText.CrossFadeAlpha(1f, 0.2f, true);

		StartCoroutine(delayed());

	}

    int myScore, myBonus;

    IEnumerator delayed(){
        yield return new WaitForSeconds(2);
        hitText.CrossFadeAlpha(0f, 0.2f, true);
    }

	/// <summary>
	/// Shows the value passed in without touching myScore.
	/// </summary>
	public void getHitScore(int score){
		scoreTxt.text = score.ToString();
	}

    /// <summary>
    /// Keeps running totals in myScore and myBonus and stores both. "LevelBonus" is overwritten
    /// with this total instead of being added to the stored value as addBonus does.
    /// </summary>
    public void addScoreBonus(int score, int bonus)
    {
        myScore += score;
        myBonus += bonus;
        scoreTxt.text = myScore.ToString();

        PlayerPrefs.SetInt("PlayerGameScore", myScore);
        PlayerPrefs.SetInt("LevelBonus", myBonus);
    }

    public IEnumerator OnGameOver()
    {
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.SetEvent("Game Failed on Level No :" + uh_LevelManager.Instance.currentLevel);
        }

        
        // Marks the run as over in PlayerPrefs and stops the countdown through the static isOver
        // flag.
        PlayerPrefs.SetString("GameStatus", "GameOver");
        isOver = true;


        // A lost daily mission is recorded as not done.
        if (PlayerPrefs.GetString("GPSeries") == "Daily")
            GameConstants.setDailyMission("NotDone");

        // Stops the background music and, when sounds are on, plays the failure sting (index 1) on
        // the same source at full volume.
        Musics.Stop();
        Musics.volume=1f;
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
            Musics.PlayOneShot(LevelStatusAudios[1]);
        
        // The texts are hidden first so they can be revealed later with their animations.
        LevelStatusText.gameObject.SetActive(false);
        LevelStatusMsg.gameObject.SetActive(false);


        // WaitForSeconds uses scaled time, so these delays stall while Time.timeScale is 0.
        yield return new WaitForSeconds(1f);

        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            LevelAudio.PlayOneShot(LevelSound);
            LevelAudio.PlayOneShot(LevelSound);
        }
        MissionStatusPopUp.SetActive(true);
        // Slides the popup to its anchored origin with an overshooting ease.
        LeanTween.move(MissionStatusPopUp.GetComponent<RectTransform>(), Vector3.zero, 0.5f).setEase(LeanTweenType.easeInOutBack);



        yield return new WaitForSeconds(1f);


        // The text starts at double size and shrinks back to normal over 0.5 s.
        LevelStatusText.transform.localScale = Vector3.one * 2f;
        LevelStatusText.gameObject.SetActive(true);
        LevelStatusText.text = "Game Over";

        LeanTween.scale(LevelStatusText.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);




        // Integer Random.Range excludes its upper bound, so with 3 star images this gives 0 or 1
        // stars.
        int randomStars = UnityEngine.Random.Range(0, StarsActive.Length - 1);

        int updateIndex = 0;

        // Each pass activates the next star from index 0, animates it and waits 0.5 s.
        while (randomStars > 0)
        {
            StarsActive[updateIndex].SetActive(true);

            LeanTween.move(StarsActive[updateIndex].GetComponent<RectTransform>(), Vector3.zero, 0.5f).setEase(LeanTweenType.easeInOutBack);

            if (PlayerPrefs.GetString("Sounds").Equals("True"))
                LevelAudio.PlayOneShot(LevelSound);

            yield return new WaitForSeconds(0.5f);
            randomStars--;
            updateIndex++;
        }



        LevelStatusMsg.gameObject.SetActive(true);

        // The failure message is chosen by level. It is typed one character every 0.02 s and
        // appended to whatever the label already holds.
        string msgMissionFailed = MissionFailedMsg[level];

        foreach (char letter in msgMissionFailed.ToCharArray())
        {
            LevelStatusMsg.text += letter;

            // The click restarts only after the previous one has finished, so clicks do not
            // overlap.
            if (!LevelStatusTypeWrite.isPlaying)
            {
                if (PlayerPrefs.GetString("Sounds").Equals("True"))
                    LevelStatusTypeWrite.PlayOneShot(this.typeWriteAudio);
            }

            yield return new WaitForSeconds(0.02f);
        }

        yield return new WaitForSeconds(2f);
        // After a 2 s pause, showLoadingBar loads the main menu.
        showLoadingBar("gameover");

    }

    /// <summary>
    /// On a first completion, with the key missing or "NotSet", this stores "true". When the key is
    /// already "true", it stores the second flag instead. The success sequence then starts.
    /// </summary>
    public void LevelCompleted()
    {


        if (!PlayerPrefs.HasKey("Level_Completed") || PlayerPrefs.GetString("Level_Completed").Equals("NotSet"))
        {
            PlayerPrefs.SetString("Level_Completed","true");

        }
        else if (PlayerPrefs.GetString("Level_Completed").Equals("true"))
        {
            PlayerPrefs.SetString("Level2_Completed","true");
        }

        StartCoroutine(OnGameUp());
    }

    /// <summary>
    /// Shows the objective popup and types the level's objective into it at one character per 0.02
    /// s; LevelObjectiveOkButton hides the popup.
    /// </summary>
    IEnumerator LevelObjective(int levelNo){

        levelObejectivePopup.SetActive(true);

        string msg = missionObjectiveMsg[levelNo];

        foreach (char letter in msg.ToCharArray())
        {
            missionObjectiveText.text += letter;

            if (!LevelStatusTypeWrite.isPlaying)
            {
                if (PlayerPrefs.GetString("Sounds").Equals("True"))
                    LevelStatusTypeWrite.PlayOneShot(typeWriteAudio);
            }

            yield return new WaitForSeconds(0.02f);
        }

    }

    IEnumerator OnGameUp()
    {
        // isOver is set before anything else so Update stops the countdown at once.
        isOver = true;
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.SetEvent("Game Complete on Level No :" + uh_LevelManager.Instance.currentLevel);
        }
        PlayerPrefs.SetString("GameStatus", "GameUp");
        isGameStarted = false;

        LevelStatusText.gameObject.SetActive(false);
        LevelStatusMsg.gameObject.SetActive(false);


        Musics.Stop();
        Musics.volume=1f;
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
            Musics.PlayOneShot(LevelStatusAudios[0]);

        yield return new WaitForSeconds(1f);

        if (PlayerPrefs.GetString("Sounds").Equals("True"))
            LevelAudio.PlayOneShot(LevelSound);
        MissionStatusPopUp.SetActive(true);
        LeanTween.move(MissionStatusPopUp.GetComponent<RectTransform>(), Vector3.zero, 0.5f).setEase(LeanTweenType.easeInOutBack);




        yield return new WaitForSeconds(1f);


        if (PlayerPrefs.GetString("Sounds").Equals("True"))
            LevelAudio.PlayOneShot(LevelSound);

        LevelStatusText.transform.localScale = Vector3.one * 2f;
        LevelStatusText.gameObject.SetActive(true);
        LevelStatusText.text = "Mission Complete";

        LeanTween.scale(LevelStatusText.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);



        LevelStatusMsg.gameObject.SetActive(true);

        int stars;
        // Stars depend on the player's falldamage value: above 100 gives 3, above 50 up to 100
        // gives 2, and 50 or less gives 1. For example, 75 gives 2.
        float health = playercontroller.Instance.falldamage;

        if (health > 100)
        {
            stars = 3;
        }
        else if (health > 50)
        {
            stars = 2;
        }
        else
        {
         

            stars = 1;

        }

        int updateIndex = 0;

        while (stars > 0) {
            StarsActive[updateIndex].SetActive(true);

            LeanTween.move(StarsActive[updateIndex].GetComponent<RectTransform>(), Vector3.zero, 0.5f).setEase(LeanTweenType.easeInOutBack);
            if (PlayerPrefs.GetString("Sounds").Equals("True"))
                LevelAudio.PlayOneShot(LevelSound);

            yield return new WaitForSeconds (0.5f);
            stars--;
            updateIndex++;
        }

 
        // The success message is chosen by level and typed like the failure message.
        string msg = MissionCompleteMsg[level];

        foreach (char letter in msg.ToCharArray()) {
            LevelStatusMsg.text += letter;

            if (!LevelStatusTypeWrite.isPlaying)
            {
                if (PlayerPrefs.GetString("Sounds").Equals("True"))
                    LevelStatusTypeWrite.PlayOneShot(typeWriteAudio);
            }
                
            
            yield return new WaitForSeconds(0.02f);
        }


        yield return new WaitForSeconds(2f);

    



        //Changes for each mode and series specific mode changing code
        if (PlayerPrefs.GetString("GPSeries")=="Daily")
        {
            // A finished daily mission is stored as done, with the current time in DateTime binary
            // form and 24*60*60 = 86400 seconds remaining.
            GameConstants.setDailyMission("Done");
            PlayerPrefs.SetString("DailyMissionTime", DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetFloat("DailyMissionRemainingTime", 24*60*60);

            // Keys join the saved season and series; for example, season "S1" and series "Daily"
            // give "S1Daily_Level" and "S1Daily_LevelComp". LevelComp advances by 1 only when it
            // is exactly one above _Level. So _Level 3 with _LevelComp 4 gives 5, while _LevelComp
            // 6 stays 6. Once _Level reaches 5, LevelComp is set to 2.
            if (PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") < 5)
            {
                if ((PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") - PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level")) == 1)
                    PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") + 1);
            }else
            {
                PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", 2);
            }
        }
        else if (PlayerPrefs.GetString("GPSeries") == "Support")
        {
            // The Support series also calls setGameContracts, and its cap is 16 instead of 5.
            GameConstants.setGameContracts();

            if (PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") < 16)
            {
                if ((PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") - PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level")) == 1)
                    PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") + 1);
            }
            else
            {
                PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", 2);
            }
        }
        else if (PlayerPrefs.GetString("GPSeries") == "Primary")
        {
            // Primary uses the same advance rule with a cap of 16 but has no reset branch, so at
            // 16 or above nothing changes.
            if (PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") < 16)
            {
                if ((PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") - PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level")) == 1)
                    PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") + 1);
            }
        }

        yield return new WaitForSeconds(2f);
        showLoadingBar("gameup");
    }


	/// <summary>
	/// For "paused", a loading popup is created first: "replay" passes the current scene name to
	/// it, while "main" loads MainMenu directly and resets GameStatus. For "gameover" or "gameup",
	/// the status is stored in action and MainMenu loads. Each handled branch adds
	/// Time.timeSinceLevelLoad to the saved "Timer" total. Any other status does nothing.
	/// </summary>
	public void showLoadingBar(string gameStatus){
        if (gameStatus.Equals("paused"))
        {

            GameObject popup = Instantiate(LoadingObj);
            popup.name = "Loading...";

            // action must already hold "replay" or "main", as pauseButtonsAction sets it before
            // calling.
            if (action.Equals("replay"))
            {
                PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);
                popup.GetComponent<IM_Loading>().levelName(Application.loadedLevelName);
            }

            else if (action.Equals("main"))
            {
                PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);
                SceneManager.LoadScene("MainMenu");
                PlayerPrefs.SetString("GameStatus", "NONE");

            }


            // Passing false keeps the popup's local layout values under the canvas instead of
            // preserving its world position.
            popup.transform.SetParent(CanvasObj.transform, false);


        }

        else if (gameStatus.Equals("gameover") || gameStatus.Equals("gameup"))
        {
            action = gameStatus;
            PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);
            SceneManager.LoadScene("MainMenu");
        }
 
    }

    /// <summary>
    /// Only "replay" and "main" are acted on. Both store the choice in action before showLoadingBar
    /// reads it.
    /// </summary>
    public void pauseButtonsAction(string type)
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
            GetComponent<AudioSource>().PlayOneShot(click);

        if (type.Equals("replay"))
        {
            action = type;
            showLoadingBar("paused");
        }
        else if (type.Equals("main"))
        {
            action = type;
            showLoadingBar("paused");
        }

    }

    public bool isPause;

	/// <summary>
	/// Sets isPause without changing Time.timeScale, unlike Hud.
	/// </summary>
	public void setPauseStatus(bool status){
        isPause = status;
	}

    public bool getPauseStatus(){
        return isPause;
    }

    /// <summary>
    /// Only "pause" is handled. It sets isPause, sets timeScale to 0, instantiates the pause menu
    /// under the canvas, and reports the pause to IntegrationManager when one exists.
    /// </summary>
    public void Hud(string name){

        if (name.Equals("pause"))
        {

            if (PlayerPrefs.GetString("Sounds").Equals("True"))
                GetComponent<AudioSource>().PlayOneShot(click);
            isPause = true;

            GameObject GO = Instantiate(pauseMenu);

            Time.timeScale = 0;
            GO.transform.SetParent(CanvasObj.transform, false);
            GO.name = "PauseMenu";


            if (IntegrationManager.Instance)
            {
                IntegrationManager.Instance.OnGamePause();
                IntegrationManager.Instance.SetEvent("Game Pause on Level No :" + uh_LevelManager.Instance.currentLevel);
            }

        } 
	  
	}





}
