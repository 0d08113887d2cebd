/*
 * Drives the menu scene. It seeds PlayerPrefs defaults, reads the XP target for the current level
 * from an XML resource, and shows cash, gold, level, XP and score in header labels. Menus are
 * CanvasGroups that Update fades with two alpha targets, one fading in and one fading out. Escape
 * or Back steps down from whichever menu is fully visible. Cash and gold changes are animated:
 * UpdateCash and UpdateGold set a target, Update counts the label up over frames and only then
 * writes the sum to PlayerPrefs through setHeaderUI. The per-type PlayerPrefs writes and label
 * refreshes are all done by setHeaderUI.
 */
using DG.Tweening;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Set by Awake to the first instance that wakes.
    /// </summary>
    public static GameController Instance;
    public Text callback;
    public GameObject popup;
    public GameObject FreeCash;

    //SPACE default is 5f
    [Space(10f)]
    [Header("	UI Level & XP ")]
    public Text lvlTxt;
    /// <summary>
    /// Mirrors curr_lvl after each setHeaderUI("lvl") call.
    /// </summary>
    public int currentLvl;
    public Text xpText;
    public int currentXp;
    public int nextTargetXp;
    public Image xpBar;

    //SPACE default is 5f
    [Space(10f)]
    [Header("	UI Energy ")]
    public int currentEnergy;
    public int TotalEnergy;
    public Image energyBar;

    //SPACE default is 5f
    [Space(10f)]
    [Header("	UI Assets ")]
    public Text goldTxt;
    public Text cashTxt;
    public Text scoreTxt;

    //SPACE default is 5f
    [Space(10f)]
    [Header("	UI Menues ")]
    public GameObject GameUp;
    public GameObject GameOver;
    public GameObject[] Tasks;
    public GameObject[] Menues;
    public Text UserName;
    public GameObject[] ObjectsOnCanvas;
    public GameObject UnlockAllButton;

    public GameObject nextButton;

    public UIManager ref_UiManager;


    //For in Level
    public int xpNeeded;
    public int levelNo;
    public GameObject[] levels;
    public Text[] levelStatusText;
    /// <summary>
    /// Holds the stored "level" value read by SetLevel.
    /// </summary>
    int lvl ;
    
    /// <summary>
    /// Seconds since the last counting step for each label. They are reset to 0 after each step.
    /// </summary>
    private float timerCash, timerGold;
    public ParticleSystem CashEffect;
    public ParticleSystem GoldEffect;


    public float timeToReachDefault = 2f;
    public float timeToReachfrom;
    public float timeToReach;
    public string CurrentMenuName =  string.Empty;
    public bool isReached;
    public bool isOnDefault = false;
    public bool goToDefault = false;

    public Transform CameraLookMenu;
    public GameObject[] cameraViewPoint;

    public Transform CameraDefaultaPos;

    /// <summary>
    /// currentAlphaObj fades toward nextTargetAlpha (1) and preAlphaObj fades toward preTargetAlpha
    /// (0). Both are set by OpenMenu and stepped in Update.
    /// </summary>
    private CanvasGroup currentAlphaObj, preAlphaObj;
    private float nextTargetAlpha, preTargetAlpha;

    /// <summary>
    /// Target is where the animated count stops, Current is the number on the label, and Value is
    /// the pending total, not yet saved, that gets added to PlayerPrefs when the count ends.
    /// </summary>
    private int cashTarget = 0, cashCurrent = 0, cashValue = 0;
    private int goldTarget = 0, goldCurrent = 0, goldValue = 0;
    private int xpTarget = 0, xpCurrent = 0, xpValue = 0;
    private int lvlTarget = 0, lvlCurrent = 0, lvlValue = 0;

    private bool isCounter, isCashUpdated, isGoldUpdated, isXpUpdated, isLevelUpdated;

    /// <summary>
    /// Reads getPath(file) + ".xml" only if it exists and passes its text to readingXmlData.
    /// Otherwise nothing changes.
    /// </summary>
    private void checkFileExists(string file)
    {
        if (File.Exists(getPath(file) + ".xml"))
        {
            readingXmlData(File.ReadAllText(getPath(file) + ".xml"));
        }
    }
    /// <summary>
    /// Returns the path where the file should be saved
    /// </summary>
    /// <returns></returns>
    string getPath(string name)
    {
        // Joins the name directly to persistentDataPath with no separator, so the name must carry
        // its own leading slash.
        return Application.persistentDataPath + name;
    }
    private void readingXmlData(string file)
    {
        XmlDocument myDoc = new XmlDocument();
        // LoadXml throws on malformed text, and int.Parse below throws on a non-numeric value.
        myDoc.LoadXml(file);

        // Entries are taken from the last child of the document's last child.
        XmlNode myNode = myDoc.LastChild.LastChild;

        int nodeCount = myNode.ChildNodes.Count;
        for (int i = 0; i < nodeCount; i++)
        {
            XmlNode node = myNode.ChildNodes.Item(i);
            
            // Only the entry named after the current curr_lvl is used, e.g. "xp_3" at level 3. If
            // no entry matches, xpNeeded and levelNo keep their previous values.
            if (node.Name.Equals("xp_" + PlayerPrefs.GetInt("curr_lvl").ToString()))
            {
                for(int j = 0; j < node.ChildNodes.Count; j++)
                {
                    XmlNode subNodeValue = node.ChildNodes.Item(j);
                    if(subNodeValue.Name == "xp_need")
                    {
                        xpNeeded = int.Parse(subNodeValue.InnerText);
                    }
                    else if (subNodeValue.Name == "player_level")
                    {
                        levelNo = int.Parse(subNodeValue.InnerText);
                    }
                }
            }
        }
    }
    private string GetiPhoneDocumentsPath()
    {
        // Drops the last five characters and then everything after the last remaining '/'. For
        // example, "/a/App.app/Data" becomes "/a/App.app" and then "/a", and the method returns
        // "/a/Documents".
        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        // Strip "/Data" from path 
        path = path.Substring(0, path.LastIndexOf('/'));
        // Then add "/Documents" 
        return path + "/Documents";
    }
    public void freeCashButton()
    {
        // Passing false to SetParent keeps the prefab's local layout instead of its world
        // position.
        GameObject free=  Instantiate(FreeCash);
        free.GetComponent<RectTransform>().SetParent(transform, false);
        free.name = "FreeCash";
    }

    /// <summary>
    /// Writes starting values only for keys that are missing: 1000 cash, 100 gold, 10 energy, 0 XP
    /// and level 1.
    /// </summary>
    private void setDefaultGamePrefs()
    {

        if (!PlayerPrefs.HasKey("hunt"))
            PlayerPrefs.SetInt("hunt", 0);
        if (!PlayerPrefs.HasKey("total_gold"))
            PlayerPrefs.SetInt("total_gold", 100);
        if (!PlayerPrefs.HasKey("total_cash"))
            PlayerPrefs.SetInt("total_cash", 1000);
        if (!PlayerPrefs.HasKey("total_energy"))
            PlayerPrefs.SetInt("total_energy", 10);
        if (!PlayerPrefs.HasKey("curr_energy"))
            PlayerPrefs.SetInt("curr_energy", 10);
        if (!PlayerPrefs.HasKey("curr_xp"))
            PlayerPrefs.SetInt("curr_xp", 0);
        if (!PlayerPrefs.HasKey("curr_lvl"))
            PlayerPrefs.SetInt("curr_lvl", 1);
    }

    /// <summary>
    /// Every branch adds value to a stored key and refreshes its label, so passing 0 only redraws
    /// the label. The type strings must match exactly; an unknown type does nothing.
    /// </summary>
    private void setHeaderUI(string type, int value)
    {
        if (type == "lvl")
        {
            // Level changes are not checked against the XML, so they are normally driven by the XP
            // branch below.
            PlayerPrefs.SetInt("curr_lvl", PlayerPrefs.GetInt("curr_lvl") + value);
            currentLvl = PlayerPrefs.GetInt("curr_lvl");
            lvlTxt.text = currentLvl.ToString();
        }
        if (type == "xp")
        {
            PlayerPrefs.SetInt("curr_xp", PlayerPrefs.GetInt("curr_xp") + value);
            currentXp = PlayerPrefs.GetInt("curr_xp");
            nextTargetXp = xpNeeded;// Setting the current xp required to level up to the next level
            xpText.text = currentXp.ToString() + "/" + nextTargetXp.ToString();
            // Uses >=, so reaching the target exactly also levels up and leaves 0 XP.
            if (currentXp >= nextTargetXp)
            {
                // Keeps the overflow, e.g. 130 XP against a target of 100 stores 30, and raises
                // curr_lvl so the XML lookup loads the next level's target.
                int delta = currentXp - nextTargetXp;
                PlayerPrefs.SetInt("curr_xp", delta);
                currentXp = PlayerPrefs.GetInt("curr_xp");
                setHeaderUI("lvl", 1);
                // Has to run after curr_lvl is raised so the lookup finds the next level's entry.
                readingXmlData((Resources.Load("CustomData/PlayerLevels") as TextAsset).text);
                // The recursive call with 0 reloads currentXp and repeats the check against the
                // next level's xpNeeded, so a gain past several targets raises one level each.
                setHeaderUI("xp", 0);
                
                nextTargetXp = xpNeeded;
                // Sets the label again after the recursive call.
                xpText.text = currentXp.ToString() + "/" + nextTargetXp.ToString();
            }
        }
        if (type == "gold")
        {
            PlayerPrefs.SetInt("total_gold", PlayerPrefs.GetInt("total_gold") + value);
            goldTxt.text = PlayerPrefs.GetInt("total_gold").ToString();
        }
        if (type == "cash")
        {
            PlayerPrefs.SetInt("total_cash", PlayerPrefs.GetInt("total_cash") + value);
            cashTxt.text = PlayerPrefs.GetInt("total_cash").ToString();
        }
        if (type == "score")
        {
            // player_score is never seeded, so it starts from GetInt's default of 0.
            PlayerPrefs.SetInt("player_score", PlayerPrefs.GetInt("player_score") + value);
            scoreTxt.text = PlayerPrefs.GetInt("player_score").ToString();
        }
    }
    private void Awake()
    {
        // A later instance does not replace the first one, and it is not destroyed here.
        if (!Instance)
        {
            Instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (!PlayerPrefs.HasKey("level"))
        {
            PlayerPrefs.SetInt("level", 0);
        }
        if (!PlayerPrefs.HasKey("CurrentLevel"))
        {
            PlayerPrefs.SetInt("CurrentLevel", 0);
        }

        // Only the constructor's side effect of seeding missing keys is needed; the object itself
        // is discarded.
        new GameConstants();

        setDefaultGamePrefs();

        // Must come before setHeaderUI("xp") below so that xpNeeded holds the current level's
        // target. Otherwise the XP label and the level-up check use a stale value.
        readingXmlData((Resources.Load("CustomData/PlayerLevels") as TextAsset).text);

        // An empty name matches no task panel, so every task panel is hidden.
        OpenTask(string.Empty);
        // With a value of 0 these calls only fill the header labels from saved values. For XP they
        // can still trigger a level-up if saved XP already meets the target.
        setHeaderUI("cash", 0);
        setHeaderUI("gold", 0);
        setHeaderUI("lvl", 0);
        setHeaderUI("xp", 0);
        setHeaderUI("score", 0);

        nextButton.SetActive(false);


        // GameUp and GameOver both instantiate their prefab under this object and open
        // MissionSelection through SetInitialReference. Any other status opens MainMenu.
        if (PlayerPrefs.GetString("GameStatus").Equals("GameUp"))
        {
            SetInitialReference();
            GameObject gmeUp = Instantiate(GameUp);
            gmeUp.name = "GameUp Menu";
            gmeUp.transform.SetParent(gameObject.transform, false);
        }

        else if (PlayerPrefs.GetString("GameStatus").Equals("GameOver"))
        {
            SetInitialReference();
            GameObject gmeOver = Instantiate(GameOver);
            gmeOver.name = "GameUp Menu";
            gmeOver.transform.SetParent(gameObject.transform, false);
        }

        else if (!PlayerPrefs.HasKey("Level_Completed") || PlayerPrefs.GetString("Level_Completed").Equals("NotSet"))
        { //Check whether level 1 is opened or not
            PlayerPrefs.SetString("Level_Completed", "NotSet");
            PlayerPrefs.SetString("Level2_Completed", "false");
            OpenMenu("MainMenu");
     
        }
        else if (!(PlayerPrefs.GetString("Level2_Completed").Equals("true")))
        { // Check whether level 2 is not completed then open mission selection
            OpenMenu("MainMenu");

            if (!PlayerPrefs.HasKey("Tutorial_Guide_PopUp"))
            {
            }

        }
        else
        {
            OpenMenu("MainMenu");
        }

        QualitySettings.vSyncCount = 0;
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.ShowBanner();
            IntegrationManager.Instance.SetEvent("Main Menu Screen");
        }


        if (PlayerPrefs.GetString("UnlockAll").Equals("Secessfull"))
        {
            UnlockAllButton.SetActive(false);
        }


        if (PlayerPrefs.GetString("Totallevel") != "true")
        {
            // Unlocks buttons 0 through the stored level inclusive, e.g. level 2 enables buttons
            // 0, 1 and 2. levels and levelStatusText must have more entries than the stored level.
            for (int i = 0; i <= PlayerPrefs.GetInt("level"); i++)
            {
                levels[i].GetComponent<Button>().interactable = true;
                levelStatusText[i].text = string.Empty;
            }
        }
        else
        {
            // When Totallevel is "true", the first ten buttons (0 to 9) are unlocked.
            for (int i = 0; i <= 9; i++)
            {
                levels[i].GetComponent<Button>().interactable = true;
                levelStatusText[i].text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Records the chosen button in CurrentLevel and shows the next button. The stored "level"
    /// progress is not changed.
    /// </summary>
    public void SelectLevel(int number)
    {
        levelNo = number;
        nextButton.SetActive(true);
        PlayerPrefs.SetInt("CurrentLevel", levelNo);
        print("Level Button Click Number is =" + levelNo);
    }

    public int getCurrentLevel() { return PlayerPrefs.GetInt("CurrentLevel"); }


    /// <summary>
    /// Keeps the higher of the stored level and the argument. For example, stored 3 and SetLevel(2)
    /// keep 3, while SetLevel(5) stores 5. Both branches copy the result to CurrentLevel.
    /// </summary>
    public void SetLevel(int level)
    {
        lvl = PlayerPrefs.GetInt("level");
        if (lvl >= level)
        {
            levelNo = lvl;
            PlayerPrefs.SetInt("level", levelNo);
            print("Level number is =" + level);
            print("Lvl number is =" + lvl);
            
            PlayerPrefs.SetInt("CurrentLevel", lvl);
        }
        else
        {
            levelNo = level;
            PlayerPrefs.SetInt("level", levelNo);
            print("Level number is =" + levelNo);
          
            PlayerPrefs.SetInt("CurrentLevel", levelNo);
        }
    }

    public void DisableTutorialPopUp()
    {
        PlayerPrefs.SetString("Tutorial_Guide_PopUp", "Set");
    }

    /// <summary>
    /// Each branch opens MissionSelection; the first one also seeds the completion keys, like the
    /// chain in Start.
    /// </summary>
    private void SetInitialReference()
    {
        if (!PlayerPrefs.HasKey("Level_Completed") || PlayerPrefs.GetString("Level_Completed").Equals("NotSet"))
        { //Check whether level 1 is opened or not
            PlayerPrefs.SetString("Level_Completed", "NotSet");
            PlayerPrefs.SetString("Level2_Completed", "false");
            OpenMenu("MissionSelection");

        }
        else if (!(PlayerPrefs.GetString("Level2_Completed").Equals("true")))
        { // Check whether level 2 is not completed then open mission selection
            OpenMenu("MissionSelection");

            if (!PlayerPrefs.HasKey("Tutorial_Guide_PopUp"))
            {
            }
        }
        else
        {
            OpenMenu("MissionSelection");
        }
    }


    private void OnEnable()
    {
        // Particles play only while a cash or gold count is running, so they start stopped.
        CashEffect.Stop();
        GoldEffect.Stop();
    }
    private void Update()
    {
        // Escape is ignored while a PopUp or Loading object exists. The branches below do the same
        // thing as Back.
        if (Input.GetKeyUp(KeyCode.Escape) && !FindObjectOfType<PopUp>() && !FindObjectOfType<Loading>())
        {
            foreach (GameObject elements in Menues)
            {
                // Only a menu at exactly alpha 1 matches, so a press during a fade does nothing
                // until the fade finishes.
                if (elements.GetComponent<CanvasGroup>().alpha == 1)
                {
                    if (elements.name == "MainMenu")
                    {
                        if (!GameObject.Find("Exit") && !FindObjectOfType<Loading>())
                        {
                            GameObject popUp = Instantiate(popup);
                            popUp.name = "Exit";
                            popUp.GetComponent<RectTransform>().SetParent(this.transform, false);
                            popUp.GetComponent<DialogBox>().SetPopUpDetails("Exit",
                                "Exit", "Yes", "No",
                                "Do you want to exit?");

                            if (IntegrationManager.Instance)
                            {
                                IntegrationManager.Instance.OnExitScreen();
                            }
                        }
                        break;
                    }
                    if (elements.name == "MissionSelection")
                    {
                        OpenMenu("MainMenu");
                       
                        break;
                    }
                    if (elements.name == "Tasks")
                    {
                        OpenMenu("MainMenu");
                       
                        break;
                    }
                    if (elements.name == "StorePage")
                    {
                        OpenMenu("MissionSelection");
                        break;
                    }
                    if (elements.name == "SkinPage")
                    {
                        OpenMenu("StorePage");
                        break;
                    }
                    if (elements.name == "MoreGames")
                    {
                        OpenMenu("MainMenu");
                        break;
                    }
                    if (elements.name == "Settings")
                    {
                        OpenMenu("MainMenu");
                        break;
                    }
                }
            }
        }

        if (isCounter)
        {
            timerCash += Time.deltaTime;
            timerGold += Time.deltaTime;

            if (isCashUpdated)
            {
                // The threshold is below any normal frame time, so the label effectively grows by
                // 10 every frame.
                if (timerCash >= 0.0001f)
                {
                    timerCash = 0;
                    cashCurrent += 10;
                    cashTxt.color = Color.cyan;
                    cashTxt.text = cashCurrent.ToString();
                }

                // The count can pass the target in steps of 10. For example, 1000 with 25 pending
                // shows 1010, 1020 and then 1030, and stops there. setHeaderUI then saves 1025 and
                // shows it. A negative amount ends after the first step.
                if(cashCurrent >= cashTarget)
                {
                    isCashUpdated = false;
                    setHeaderUI("cash", cashValue);
                    cashTxt.color = Color.white;

                    // Clearing cashValue means the next UpdateCash starts from the saved total
                    // with nothing pending.
                    cashTarget = 0;
                    cashValue = 0;
                    CashEffect.Stop();
                }
            }

            // Gold counts up and is saved the same way as cash.
            if (isGoldUpdated)
            {
                if (timerGold >= 0.0001f)
                {
                    timerGold = 0;
                    goldCurrent += 10;
                    goldTxt.color = Color.cyan;
                    goldTxt.text = goldCurrent.ToString();
                }

                if (goldCurrent >= goldTarget)
                {
                    isGoldUpdated = false;
                    setHeaderUI("gold", goldValue);
                    goldTxt.color = Color.white;

                    goldTarget = 0;
                    goldValue = 0;
                    GoldEffect.Stop();
                }
            }
        }
        if (currentAlphaObj &&  currentAlphaObj.alpha != nextTargetAlpha)
        {
            // At 10 alpha units per second, a full fade from 0 to 1 takes about 0.1 seconds.
            currentAlphaObj.alpha = Mathf.MoveTowards(currentAlphaObj.alpha, nextTargetAlpha, Time.deltaTime * 10);
        }


        if (preAlphaObj && preAlphaObj.alpha != preTargetAlpha)
        {
            preAlphaObj.alpha = Mathf.MoveTowards(preAlphaObj.alpha, preTargetAlpha, Time.deltaTime * 10);
        }
    }
    /// <summary>
    /// Shows only the panel whose name matches and hides every other one, including its input. An
    /// unmatched name hides them all.
    /// </summary>
    public void OpenTask(string name)
    {
        if (name.Equals("daily_tasks") && IntegrationManager.Instance)
        {
            IntegrationManager.Instance.SetEvent("Daily Task Screen");
        }
        else if (name.Equals("achievements") && IntegrationManager.Instance)
        {
            IntegrationManager.Instance.SetEvent("Game Achevements Screen");
        }
        foreach (GameObject element in Tasks)
        {
            if (element.name == name)
            {
                CanvasGroup temp = element.GetComponent<CanvasGroup>();
                temp.alpha = 1f;
                temp.interactable = true;
                temp.blocksRaycasts = true;
            }
            else
            {
                CanvasGroup temp = element.GetComponent<CanvasGroup>();
                temp.alpha = 0f;
                temp.interactable = false;
                temp.blocksRaycasts = false;
            }
        }
    }
    /// <summary>
    /// A menu still fading out is hidden at once; the menu shown or still fading in starts fading
    /// out.
    /// </summary>
    public void OpenMenu(string name)
    {
        // Finishing the previous fade-out at once means a new call cannot leave two menus
        // half-visible from earlier switches.
        if (preAlphaObj)
            preAlphaObj.alpha = preTargetAlpha;
        if (IntegrationManager.Instance)
        {
            if (name.Equals("MainMenu"))
            {
                IntegrationManager.Instance.SetEvent("Home Screen");
            }
            else if (name.Equals("MissionSelection"))
            {
                IntegrationManager.Instance.SetEvent("MissionSelectionScreen");
            }
            else if (name.Equals("SkinPage"))
            {
                IntegrationManager.Instance.SetEvent("Skin Screen");
            }
            else if (name.Equals("StorePage"))
            {
                IntegrationManager.Instance.SetEvent("GunStore Screen");
            }
            else if (name.Equals("Settings"))
            {
                IntegrationManager.Instance.SetEvent("settings Screen");
            }
            else if (name.Equals("MoreGames"))
            {
                IntegrationManager.Instance.SetEvent("MoreGames Screen");
            }
        }

        foreach (GameObject element in Menues)
        {
            // The matching menu takes input at once and starts fading in from whatever alpha it
            // has now.
            if (element.name == name)
            {
                CanvasGroup temp = element.GetComponent<CanvasGroup>();
                currentAlphaObj = temp;
                nextTargetAlpha = 1f;
                temp.interactable = true;
                temp.blocksRaycasts = true;

            }
            else if (element.GetComponent<CanvasGroup>().alpha > 0)
            {
                CanvasGroup temp = element.GetComponent<CanvasGroup>();
                preAlphaObj = temp;
                preTargetAlpha = 0f;
                temp.interactable = false;
                temp.blocksRaycasts = false;
            }
        }
    }

    private void DisablAll()
    {
        foreach(GameObject element in ObjectsOnCanvas)
        {
            element.SetActive(false);
        }
    }
    /// <summary>
    /// Deactivates every canvas object and then activates the ones whose name matches the menu.
    /// Menus not listed in the switch fall back to "F_k".
    /// </summary>
    private void Enable3dObjects(string Menu)
    {
        DisablAll();
        string name = "F_k";
        switch (Menu)
        {
            case "MainMenu": { name = "Girl"; break; }
            case "StorePage": { name = "weapons"; break; }
            case "SkinPage": { name = "GunSkined"; break; }
        }

        foreach (GameObject element in ObjectsOnCanvas)
        {
            if (element.name.Equals(name))
            {
                element.SetActive(true);
            }
        }

    }
    /// <summary>
    /// Same step-down as the Escape handling in Update, but it is not blocked by PopUp or Loading
    /// objects.
    /// </summary>
    public void Back()
    {
        foreach (GameObject elements in Menues)
        {
            if (elements.GetComponent<CanvasGroup>().alpha == 1)
            {
                if (elements.name == "MainMenu")
                {
                    if (!GameObject.Find("Exit") && !FindObjectOfType<Loading>())
                    {
                        GameObject popUp = Instantiate(popup);
                        popUp.name = "Exit";
                        popUp.GetComponent<RectTransform>().SetParent(this.transform, false);
                        popUp.GetComponent<DialogBox>().SetPopUpDetails("Exit",
                            "Exit", "Yes", "No",
                            "Do you want to exit?");

                        if (IntegrationManager.Instance)
                        {
                            IntegrationManager.Instance.OnExitScreen();
                        }
                    }
                    break;
                }
                if (elements.name == "MissionSelection")
                {
                    OpenMenu("MainMenu");

                    break;
                }
                if (elements.name == "Tasks")
                {
                    OpenMenu("MainMenu");
                    break;
                }
                if (elements.name == "StorePage")
                {
                    OpenMenu("MissionSelection");
                    break;
                }
                if (elements.name == "SkinPage")
                {
                    OpenMenu("StorePage");
                    break;
                }
                if (elements.name == "MoreGames")
                {
                    OpenMenu("MainMenu");
                    break;
                }
                if (elements.name == "Settings")
                {
                    OpenMenu("MainMenu");
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Only starts the animation; total_cash changes when Update finishes counting. A second call
    /// mid-count restarts from the saved total and adds to the pending amount.
    /// </summary>
    public void UpdateCash(int inc) {
        isCounter = true;
        // Counting restarts from the saved total even when a count is already running. The target
        // adds the earlier pending amount and the new one, e.g. 1000 saved, 50 pending and inc 30
        // give a target of 1080.
        cashCurrent = PlayerPrefs.GetInt("total_cash");
        cashTarget = PlayerPrefs.GetInt("total_cash") + cashValue + inc;
        isCashUpdated = true;
        cashValue += inc;
        CashEffect.Play();
    }
    /// <summary>
    /// Like UpdateCash: total_gold changes when Update finishes counting.
    /// </summary>
    public void UpdateGold(int inc) {
        isCounter = true;
        goldCurrent = PlayerPrefs.GetInt("total_gold");
        // Same restart-and-accumulate rule as UpdateCash.
        goldTarget = PlayerPrefs.GetInt("total_gold") + goldValue + inc;
        goldValue += inc;
        isGoldUpdated = true;
        GoldEffect.Play();
    }
    public void UpdateEnergy(int inc) {
         
    }
    /// <summary>
    /// XP and score are saved at once through setHeaderUI, with no counting animation.
    /// </summary>
    public void UpdateXP(int inc) { setHeaderUI("xp", inc); }
    public void UpdateLevel(int inc)
    {
        // Only sets the callback text; nothing is stored.
        callback.text = "Level "+ inc +" Up";
    }
    public void UpdateScore(int inc) { setHeaderUI("score", inc); }
    public bool buyFromCash(int cost)
    {
        // Checks against the saved total, which does not include amounts still pending from a
        // running count. A cost equal to the total is allowed and leaves 0.
        if (cost <= PlayerPrefs.GetInt("total_cash"))
        {
            PlayerPrefs.SetInt("total_cash", (PlayerPrefs.GetInt("total_cash") - cost));
            setHeaderUI("cash", 0);
           
            return true;
        }
        return false;
    }
    public bool buyFromGold(int cost) {
        // Same check as buyFromCash, applied to total_gold.
        if (cost <= PlayerPrefs.GetInt("total_gold"))
        {
            PlayerPrefs.SetInt("total_gold", (PlayerPrefs.GetInt("total_gold") - cost));
            setHeaderUI("gold", 0);
            return true;
        }
        return false;
        }



}
