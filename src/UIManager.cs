/*
 * Drives the level-selection screen from PlayerPrefs and the level tables in GameDataReader. Keys
 * built from season + series + "_LevelComp" hold the count bound for unlocked levels, and "_Level"
 * keys hold the selected level. Start seeds defaults and restores the daily-mission countdown,
 * then DrawUI fills every field. Next, previous and series buttons change the level and redraw the
 * screen. PlayGame copies the drawn level's parameters into PlayerPrefs before loading gameplay.
 * Purchases arrive through IntegrationManager callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class UIManager : MonoBehaviour {

    public GameObject CanvasObject;
    public GameDataReader GameData;

    #region Text Fields
    [Space(10)]
    [Header("\t LEVEL SELECTION")]
    public Text SEASON, SERIES, LEVEL, OBJECTIVE, LEVEL_TIME,GOLD, CASH, XP, GUN, LEVEL_STATUS, CONTRACTS;
    public Image STATUS_BAR;
    [Space(20)]
    public Image GUN_IMG;
    [Space(20)]
    public Sprite[] GunSprites;
    public Sprite Locked, Unlocked;
    /// <summary>
    /// Enemy counts of the level last drawn by DrawUI. PlayGame stores them.
    /// </summary>
    public int Chiefs,Commandors,Rangers,Soldiers;
    public float GameTime;
    public string CurrentSeries;
    public string GunTypeNeed;
    public string maintarget, recommendedGun, CurrentSeason;
    [Space(20)]
    public GameObject EquipButton;

    
    #endregion

    public AudioClip click;
    public GunStore GS;
    public GameObject LoadingObj,PrimaryUIObj,DailyUIObj,SupportUIObj;
    /// <summary>
    /// Text typed so far by TypeMessage.
    /// </summary>
    private string message = string.Empty;
    private UIEffects Effects;
    public MissionsEffects[] AllEffects;
    /// <summary>
    /// Rewards of the drawn level. Cash and gold already include the 25% bonus added in DrawUI.
    /// </summary>
    private int cash, gold, xp;
    /// <summary>
    /// Level count of the drawn series, set in DrawUI.
    /// </summary>
    private int total_levels;
    /// <summary>
    /// Selected level number. Navigation keeps it between 1 and LevelComp − 1.
    /// </summary>
    private int level = 1;

    #region DailyMissionTaking

    public DateTime CurrentTime, PreviousTime;
    DateTime OldDate;
    DateTime currentDate;
    System.TimeSpan Difference;
    /// <summary>
    /// Seconds left on the daily-mission cooldown. Update counts it down while canPlayDailyMission
    /// is true.
    /// </summary>
    public float dailyMissionRemainingTime = 0;
    /// <summary>
    /// True only while the daily mission state is "Done", meaning the cooldown is running.
    /// </summary>
    public bool canPlayDailyMission = false;
    public float timer;

    #endregion

    void Awake()
    {
    }

	// Use this for initialization
	void Start ()
    {
        GS = FindObjectOfType<GunStore>();
        Effects = FindObjectOfType<UIEffects>();

        // On first run, each series gets LevelComp 2, so only level 1 is unlocked.
        if (!PlayerPrefs.HasKey("GlasgowPrimary_LevelComp"))
        {
            PlayerPrefs.SetInt("GlasgowPrimary_LevelComp", 2);
        }

        if (!PlayerPrefs.HasKey("GlasgowDaily_LevelComp"))
        {
            PlayerPrefs.SetInt("GlasgowDaily_LevelComp", 2);
        }

        if (!PlayerPrefs.HasKey("GlasgowSupport_LevelComp"))
        {
            PlayerPrefs.SetInt("GlasgowSupport_LevelComp", 2);
        }

        if (!PlayerPrefs.HasKey("GlasgowPrimary_Level"))
        {
            PlayerPrefs.SetInt("GlasgowPrimary_Level", 1);
        }

        if (!PlayerPrefs.HasKey("GlasgowDaily_Level"))
        {
            PlayerPrefs.SetInt("GlasgowDaily_Level", 1);
        }

        if (!PlayerPrefs.HasKey("GlasgowSupport_Level"))
        {
            PlayerPrefs.SetInt("GlasgowSupport_Level", 1);
        }

        if (!PlayerPrefs.HasKey("GPSeries"))
        {
            PlayerPrefs.SetString("GPSeries", "Primary");
        }

        if (!PlayerPrefs.HasKey("GPSeason"))
        {
            PlayerPrefs.SetString("GPSeason", "Glasgow");
        }

        // Saves the current time as DateTime.ToBinary text. dailyMissionSetting reads it back with
        // FromBinary.
        if (!PlayerPrefs.HasKey("DailyMissionTime"))
        {
            PlayerPrefs.SetString("DailyMissionTime", DateTime.Now.ToBinary().ToString());
        }

        if (!PlayerPrefs.HasKey("DailyMissionRemainingTime"))
        {
            // 86400 seconds is one full day of cooldown.
            PlayerPrefs.SetFloat("DailyMissionRemainingTime", 86400);
        }

       // Runs before DrawUI so the cooldown is restored from storage as soon as the screen opens.
       dailyMissionSetting();
        
        // Starts on the highest unlocked level. With LevelComp 2 this is level 1.
        level = PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") - 1;
        PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries")+"_Level",level);
        // GameData must be found before DrawUI, because DrawUI reads its season tables.
        GameData = FindObjectOfType<GameDataReader>();
        DrawUI(PlayerPrefs.GetString("GPSeason"), PlayerPrefs.GetString("GPSeries"), level);

        // The static flags from the pause and game-over screens ask for the remove-ads popup.
        // Clearing them means it shows once per request.
        if (PauseMenu.isShowRemoveAds || GameUp.isShow)
        {

            if (IntegrationManager.Instance)
            {
                IntegrationManager.Instance.ShowRemoveAdsPopUp();
                print("isShowRemoveAds = " + PauseMenu.isShowRemoveAds);
            }
            PauseMenu.isShowRemoveAds = false;
            GameUp.isShow = false;
        }
	}

    public void nextLevel()
    {
        level++;
        // Wraps past the highest unlocked level back to 1. With LevelComp 4, the levels cycle 1,
        // 2, 3, 1.
        if (level == PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp"))
        {
            level = 1;
        }
        PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level", level);

        DrawUI(PlayerPrefs.GetString("GPSeason"), PlayerPrefs.GetString("GPSeries"), level);
    }

    public void RemeveAds() {

        if (IntegrationManager.Instance)
        {

            // Subscribes right before purchasing. The handler unsubscribes itself after any result
            // arrives.
            IntegrationManager.Instance.OnItemPurchased += new IntegrationManager.OnInappItemPurchase(Instance_OnItemPurchased);

            IntegrationManager.Instance.Purchase_NonConsumable("remove_ads");

        }   
    }

    public void UnlockAll()
    {

        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.OnItemPurchased += new IntegrationManager.OnInappItemPurchase(Instance_OnItemPurchased);

            IntegrationManager.Instance.Purchase_NonConsumable("unlock_all");

        }
    }

    /// <summary>
    /// Handles the purchase result. A failed result or another product ID only unsubscribes.
    /// </summary>
    void Instance_OnItemPurchased(bool _result, string _productID)
    {
            
        if (_productID == "remove_ads" && _result) {

            PlayerPrefs.SetString("RemoveAds", "true");
            IntegrationManager.Instance.SetEvent("RemoveAdsPurchased");

        }else if(_productID == "unlock_all" && _result){

            PlayerPrefs.SetString("RemoveAds", "true");
            
            PlayerPrefs.SetString("UnlockAll", "Secessfull");

            // Unlocks 15 levels, but only for the season and series selected at the time of
            // purchase.
            PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", 16);
            
            IntegrationManager.Instance.SetEvent("UnlockAllPurchased");

            // Sets the three gun keys that the store code reads as owned.
            PlayerPrefs.SetInt("gun_1", 1);
            PlayerPrefs.SetInt("gun_2", 1);
            PlayerPrefs.SetInt("gun_3", 1);

            IntegrationManager.Instance.SetEvent("UnlockAllPurchased");

        }

        // C# delegate removal matches by target and method, so a newly created delegate removes
        // the earlier subscription.
        IntegrationManager.Instance.OnItemPurchased -= new IntegrationManager.OnInappItemPurchase(Instance_OnItemPurchased);
    }

    public void prevLevel()
    {
        level--;
        if (level < 1)
        {
            // Below level 1, wraps to the highest unlocked level, LevelComp − 1.
            level = PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") - 1;
        }

       
        PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level", level);
        DrawUI(PlayerPrefs.GetString("GPSeason"), PlayerPrefs.GetString("GPSeries"), level);
    }

    /// <summary>
    /// Switches to a series, jumps to its highest unlocked level, and redraws the screen.
    /// </summary>
    public void Draw(string series)
    {
        PlayerPrefs.SetString("GPSeries", series);
        level = PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") - 1;
        PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level", level);
        print("Season : " + PlayerPrefs.GetString("GPSeason"));
        print("Series : " + series);
        print("Level : " + level);
        DrawUI(PlayerPrefs.GetString("GPSeason"), series, level);
    }

    public void PlayGame()
    {
        // Plays the click only when the "Sounds" setting holds exactly "True".
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(click);
        }

        // The "Locked" label that DrawUI writes also serves as the lock check here.
        if (LEVEL_STATUS.text.Equals("Locked"))
        {

            GameObject popup = Instantiate(GameController.Instance.popup);
            popup.GetComponent<PopUp>().setPopUp("Locked", "Can't go way!", "OK", "ok");
            popup.transform.SetParent(GameController.Instance.gameObject.transform, false);
        }
        else
        {
            // Passes the drawn level's enemies, target, time and rewards through PlayerPrefs under
            // the GP*, *Reward keys.
            PlayerPrefs.SetInt("GPChiefs", Chiefs);
            PlayerPrefs.SetInt("GPCommandors", Commandors);
            PlayerPrefs.SetInt("GPRangers", Rangers);
            PlayerPrefs.SetInt("GPSoldiers", Soldiers);
            PlayerPrefs.SetString("GPTarget", maintarget);
            PlayerPrefs.SetFloat("GPTime", GameTime);
            PlayerPrefs.SetInt("CashReward", cash);
            PlayerPrefs.SetInt("GoldReward", gold);
            PlayerPrefs.SetInt("XpReward", xp);

            // The loading object is placed under GameController's object and given the level name
            // "GamePlay".
            GameObject loadingObj = Instantiate(LoadingObj);
            loadingObj.GetComponent<IM_Loading>().levelName("GamePlay");
            loadingObj.transform.SetParent(GameController.Instance.gameObject.transform, false);
            // Adds the seconds spent on this screen to the stored "Timer" total.
            PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);
        }
    }

    public void EquipAction()
    {
        GameController.Instance.OpenMenu("GunStore");
        // Opens the store on the gun type and recommended gun from the last DrawUI.
        GS.getDataForGun(GunTypeNeed,recommendedGun);
    }

    #region DailyMission
    /// <summary>
    /// Works out the remaining daily mission cooldown from the stored time
    /// </summary>
    void dailyMissionSetting()
    {
        // In the "Done" state, the remaining time is the stored remaining time minus wall-clock
        // seconds since the stored moment. For example, 86400 stored and 3600 seconds elapsed
        // gives 82800.
        if (GameConstants.getDailyMission() == "Done")
        {
            currentDate = DateTime.Now;
            // Convert.ToInt64 throws if the stored text is not a number.
            long DailyMissionTimeIntLong = System.Convert.ToInt64(PlayerPrefs.GetString("DailyMissionTime"));
            DateTime DailyMissionTimeIntLongFrombinary = DateTime.FromBinary(DailyMissionTimeIntLong);
            Difference = currentDate.Subtract(DailyMissionTimeIntLongFrombinary);

            dailyMissionRemainingTime = PlayerPrefs.GetFloat("DailyMissionRemainingTime") - Convert.ToSingle(Difference.TotalSeconds);
           
            canPlayDailyMission = true;
        }
        else if (GameConstants.getDailyMission() == "NotDone")
        {
            // Leaving "Done" clears the countdown and restores the full day for the next cycle.
            canPlayDailyMission = false;
            dailyMissionRemainingTime = 0;
            PlayerPrefs.SetFloat("DailyMissionRemainingTime", 86400);
        }
        print(GameConstants.getDailyMission() + " Hello");
        
    }

    /// <summary>
    /// Store a current date for future reference when App is quited
    /// and get a remaining time from daily mission
    /// </summary>
    void OnApplicationQuit()
    {
        // Saves the quit time and the time still left. On the next start, dailyMissionSetting
        // subtracts the time spent away.
        if (GameConstants.getDailyMission() == "Done")
        {
            PlayerPrefs.SetString("DailyMissionTime", DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetFloat("DailyMissionRemainingTime", dailyMissionRemainingTime);
        }
        
    }

    /// <summary>
    /// Store a current date for future reference when App is Paused
    /// and get a remaining time from daily mission
    /// </summary>
    /// <param name="pause"></param>
    void OnApplicationPause(bool pause)
    {
        // Pausing saves the same pair as quitting. Resuming recomputes the remaining time from
        // wall-clock time, which covers time spent in the background.
        if (pause)
        {
            if (GameConstants.getDailyMission() == "Done")
            {
                PlayerPrefs.SetString("DailyMissionTime", DateTime.Now.ToBinary().ToString());
                PlayerPrefs.SetFloat("DailyMissionRemainingTime", dailyMissionRemainingTime);
            }
            
        }
        else
        {
            if (GameConstants.getDailyMission() == "Done")
            {
                dailyMissionSetting();
            }
            
        }

    }

    void Update()
    {
        if (canPlayDailyMission)
        {
            dailyMissionRemainingTime -= Time.deltaTime;
            // When the countdown passes zero, the state switches to "NotDone". dailyMissionSetting
            // then stops the countdown and resets the stored value to 86400.
            if (dailyMissionRemainingTime < 0)
            {
                GameConstants.setDailyMission("NotDone");
                dailyMissionSetting();
                
            }
        }
    }
    #endregion

    /// <summary>
    /// Types msg into OBJECTIVE one character at a time. Each step waits at least 0.01 s and at
    /// least one frame.
    /// </summary>
    IEnumerator TypeMessage(string msg) {

        // Short delay before typing starts.
        yield return new WaitForSeconds(0.2f);

        message = string.Empty;
        OBJECTIVE.text = string.Empty;
        foreach (char c in msg.ToCharArray()) { 

            message += (c);
            OBJECTIVE.text = message;
            yield return new WaitForSeconds(0.01f);
 
        }
          }

    /// <summary>
    /// Searches season, then series, then levelNo for the requested level. If nothing matches, no
    /// field changes and the previous level's values stay.
    /// </summary>
    public void DrawUI(string seasonName, string seriesName, int levelNumber)
    {
    for (int i = 0; i < GameData.AllSeason.Count;i++ ){
        
    if(GameData.AllSeason[i].Name.Equals(seasonName))
    {
        for(int j = 0; j < GameData.AllSeason[i].listOfSeries.Count;j++){
            
            if(GameData.AllSeason[i].listOfSeries[j].Name.Equals(seriesName))
            {
                for (int k = 0; k < GameData.AllSeason[i].listOfSeries[j].listOfLevels.Count;k++ )
                {

                            if ((GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].levelNo) == levelNumber)
                    {
                                LEVEL.text = (GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].levelNo.ToString() + "/" + GameData.AllSeason[i].listOfSeries[j].listOfLevels.Count.ToString());
                                // Stops any typing still running, so two messages never interleave
                                // in OBJECTIVE.
                                StopAllCoroutines();
                                StartCoroutine(TypeMessage(GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Objective.ToString()));
                        total_levels = GameData.AllSeason[i].listOfSeries[j].listOfLevels.Count;
                        // Shows only the panel for the Primary, Daily or Support series. The
                        // Support panel also shows the contract count.
                        if(seriesName == "Primary"){
                            PrimaryUIObj.SetActive(true);
                            DailyUIObj.SetActive(false);
                            SupportUIObj.SetActive(false);
                        } 
                        else if(seriesName == "Daily"){
                            PrimaryUIObj.SetActive(false);
                            DailyUIObj.SetActive(true);
                            SupportUIObj.SetActive(false);
                        } else if(seriesName == "Support"){
                            PrimaryUIObj.SetActive(false);
                            DailyUIObj.SetActive(false);
                            SupportUIObj.SetActive(true);
                            CONTRACTS.text = GameConstants.getGameContracts().ToString();
                        }

                                // For LevelTime 3725: minutes = 62, hours = 1, seconds = 5, giving
                                // 01:02:05.
                                int minutes = Mathf.FloorToInt((GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].LevelTime)/ 60F);
                                int hours = Mathf.FloorToInt(minutes / 60F);
                                int seconds = Mathf.FloorToInt((GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].LevelTime) - minutes * 60);
                                // The item index comes first and the "00" format pads each value
                                // to two digits.
                                string niceTime = string.Format("{00:00}:{01:00}:{02:00}", hours, minutes % 60, seconds);



                                LEVEL_TIME.text = niceTime;
                                GameTime = (GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].LevelTime);
                                cash = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].CashReward;
                                gold = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].GoldReward;
                                // Adds a 25% bonus, rounded down. For example, 10 becomes 12 and
                                // 100 becomes 125.
                                cash = cash + Mathf.FloorToInt(cash * .25f);
                                gold = gold + Mathf.FloorToInt(gold * .25f);
                                GOLD.text = gold.ToString();
                                CASH.text = cash.ToString();
                                XP.text = (GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Xp.ToString());
                                xp = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Xp;

                                GUN.text = (GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Gun);
                                recommendedGun = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Gun;
                                // Picks the sprite whose name equals the level's gun. Without a
                                // match, GUN_IMG keeps its earlier sprite.
                                foreach (var item in GunSprites)
                                {
                                    if (item.name == GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Gun)
                                    {
                                        GUN_IMG.sprite = item;
                                        recommendedGun = item.name;
                                    }
                            }

                                Commandors = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Commandors;
                                Soldiers = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Soldiers;
                                Chiefs = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Chiefs;
                                Rangers = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Rangers;
                                maintarget = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].MainTarget;
                                GunTypeNeed = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].GunType;
                                SEASON.text = (seasonName);
                                SERIES.text = (seriesName);
                                CurrentSeason = seasonName;
                                CurrentSeries = seriesName;

                                // Levels numbered below the series' LevelComp are playable.
                                // Otherwise the level is shown as "Locked", which PlayGame checks.
                                if(levelNumber < PlayerPrefs.GetInt(seasonName + seriesName + "_LevelComp"))
                        {
                                    LEVEL_STATUS.text = (" ");
                            // Progress fill is levelNo / level count. For example, level 3 of 15
                            // gives 0.2. It is updated only for unlocked levels.
                            STATUS_BAR.fillAmount = (GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].levelNo*1.0f / GameData.AllSeason[i].listOfSeries[j].listOfLevels.Count);
                                }
                                else {
                                    LEVEL_STATUS.text = ("Locked");
                                    LEVEL_STATUS.color = Color.red;
                                }
                                
                    }

                }


            }
        }
    }
}

      }

      /// <summary>
      /// Serializable, so entries of AllEffects can be edited in the inspector: a name plus two
      /// GameObjects.
      /// </summary>
      [System.Serializable]
      public class MissionsEffects{
          public string name;
          public GameObject Selector,Rounder;
      }
}
