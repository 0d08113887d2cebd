/*
 * Runs the end-of-level results screen. Start reads the stored results from PlayerPrefs and, when
 * GameStatus is "GameUp" or "GameOver", starts a coroutine that pops in the title, score, bonus
 * and continue button in turn with LeanTween scale tweens while counting each number up from zero.
 * On the win path, Start also hands the XP reward to GameController and turns on isBoost, which
 * makes Update fill the XP bar. collectReward or Continue then pays out through GameController and
 * calls reset, which broadcasts UpdateRecords, deletes the result keys and destroys the screen. A
 * finished rewarded video raises rewardMultiplier before collectReward applies it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUp : MonoBehaviour
{

    //Moving Transforms
    public GameObject Title;
    public GameObject ScoreObject;
    public GameObject BonusObject;
    public GameObject ContinueBtn;

    //Script References-
    public GameController GameC;


    //Texts
    public Text LevelRewardCash;
    public Text LevelRewardGold;
    public Text BonusRewardCash;
    public Text XPReward;
    public Text XPNeededTxt;
    public Text LvLTxt;
    public Text ScoreTxt;


    //Rewards
    public int cashreward;
    public int goldreward, bonus, xp, score;
    string series;

    /// <summary>
    /// Starts at 1 and gains 1 for each finished rewarded video in doubleReward. After one video it
    /// is 2, so a stored CashReward of 150 pays 300 in collectReward.
    /// </summary>
    private int rewardMultiplier = 1;

    //XP Bars
    public Image xpBar;

    //Buttons
    public GameObject CollectButtton;

    //Particles
    public ParticleSystem LvLParticles;

    /// <summary>
    /// XP shown on the bar; Update raises it from 0 and clamps it to targetXp.
    /// </summary>
    public int xpBoost;
    /// <summary>
    /// XP reward read in Start; the bar animation stops once xpBoost reaches it.
    /// </summary>
    public int targetXp;
    /// <summary>
    /// True only while the XP bar animates: set on the win path in Start, cleared by Update at the
    /// level threshold or at targetXp.
    /// </summary>
    bool isBoost = false;

    //Message box
    public GameObject messageBox;

    //AudioStuff
    public AudioSource audioSource, audioSource2;
    public AudioClip LevelTitle, hitSound, TypeWriteSound;

    /// <summary>
    /// Displayed values of the three count-ups; each loop ends only when its value equals the
    /// target passed to the coroutine.
    /// </summary>
    private int totalScore;
    private int totalBonus;
    private int TotalCashReward;
    /// <summary>
    /// Float accumulator for the count-ups, so fractional steps are kept: at 60 frames per second
    /// each step is about 11.67, which truncating to an int every frame would cut to 11.
    /// </summary>
    private float tempVal;
    /// <summary>
    /// Seconds since the XP animation began; it is never reset here, so after the first half second
    /// Update advances the bar once per frame.
    /// </summary>
    float timer;

    /// <summary>
    /// Set by the first GameUp to run Awake; later instances leave it unchanged.
    /// </summary>
    public static GameUp Instance = null;
    /// <summary>
    /// Set true by collectReward and Continue on odd-numbered levels; nothing in this class sets it
    /// back to false.
    /// </summary>
    public static bool isShow;


    /// <summary>
    /// Stops the level-up particles whenever the screen is enabled, so they play only when Update
    /// reaches the level threshold; the null check allows the field to be unassigned.
    /// </summary>
    void OnEnable()
    {
        if (LvLParticles != null)
        {
            LvLParticles.Stop();
        }
    }

    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Win-path reveal: after a one-second pause it pops in the title, then counts score, bonus and
    /// cash one after another at 700 units per second with half-second gaps. It then shows the
    /// continue button and, 1.5 seconds later, reports completion to IntegrationManager.
    /// </summary>
    public IEnumerator ShowMissionComplete(int score, int bonus, int RewardCash)
    {

        Title.SetActive(false);
        ScoreObject.SetActive(false);
        BonusObject.SetActive(false);
        ContinueBtn.SetActive(false);

        yield return new WaitForSeconds(1);

        // Every sound in these coroutines plays only when the "Sounds" preference is exactly
        // "True".
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            audioSource.PlayOneShot(LevelTitle);
        }
        // Each element pops in the same way: scale 2, activate, then tween back to 1 over half a
        // second with an easeOutBack overshoot.
        Title.transform.localScale = Vector3.one * 2;
        Title.SetActive(true);
        LeanTween.scale(Title, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);

        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            audioSource.PlayOneShot(hitSound);
        }

        yield return new WaitForSeconds(.5f);
        ScoreObject.transform.localScale = Vector3.one * 2;
        ScoreObject.SetActive(true);
        LeanTween.scale(ScoreObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);


        // MoveTowards never passes the target, so the value lands exactly on score; 1400 points
        // take about two seconds at 700 per second. A score of 0 skips the loop.
        while (totalScore != score)
        {
            // The typing tick goes to audioSource2 and only while audioSource is silent, so it
            // does not layer over the title and hit sounds.
            if (!audioSource.isPlaying)
            {
                if (PlayerPrefs.GetString("Sounds").Equals("True"))
                {
                    audioSource2.PlayOneShot(TypeWriteSound);
                }
            }
            tempVal = Mathf.MoveTowards(tempVal, score, 700 * Time.deltaTime);
            totalScore = (int)tempVal;
            ScoreTxt.text = totalScore.ToString();
            yield return null;
        }
        yield return new WaitForSeconds(.5f);

        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            audioSource.PlayOneShot(hitSound);
        }

        BonusObject.transform.localScale = Vector3.one * 2;
        BonusObject.SetActive(true);
        LeanTween.scale(BonusObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);

        // tempVal still holds the final score, so it is reset to make the bonus count start at 0.
        tempVal = 0;
        while (totalBonus != bonus)
        {
            if (!audioSource.isPlaying)
            {
                if (PlayerPrefs.GetString("Sounds").Equals("True"))
                {
                    audioSource2.PlayOneShot(TypeWriteSound);
                }
            }
            tempVal = Mathf.MoveTowards(tempVal, bonus, 700 * Time.deltaTime);
            totalBonus = (int)tempVal;
            BonusRewardCash.text = totalBonus.ToString();
            yield return null;
        }
        yield return new WaitForSeconds(.5f);

        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            audioSource.PlayOneShot(hitSound);
        }

        tempVal = 0;
        while (TotalCashReward != RewardCash)
        {
            if (!audioSource.isPlaying)
            {
                if (PlayerPrefs.GetString("Sounds").Equals("True"))
                {
                    audioSource2.PlayOneShot(TypeWriteSound);
                }
            }
            tempVal = Mathf.MoveTowards(tempVal, RewardCash, 700 * Time.deltaTime);
            TotalCashReward = (int)tempVal;
            LevelRewardCash.text = TotalCashReward.ToString();
            yield return null;
        }
        yield return new WaitForSeconds(.5f);

        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            audioSource.PlayOneShot(hitSound);
        }

        ContinueBtn.transform.localScale = Vector3.one * 2;
        ContinueBtn.SetActive(true);
        LeanTween.scale(ContinueBtn, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(.5f);
        yield return new WaitForSeconds(1.0f);

        // Odd levels also ask for a rating: level 3 gives 3 % 2 == 1 and shows the popup, level 4
        // does not.
        if (IntegrationManager.Instance)
        {
            if (uh_LevelManager.Instance.currentLevel % 2 == 1)
            {
                IntegrationManager.Instance.ShowRateUsPopUp();
            }

            IntegrationManager.Instance.OnGameCompleted();
        }

        yield return null;
    }

    /// <summary>
    /// Loss-path reveal, shorter than ShowMissionComplete: a half-second opening pause, no gap
    /// between score and bonus, and no cash count. It reports failure instead of completion.
    /// </summary>
    public IEnumerator GameOver(int score, int bonus)
    {
        Title.SetActive(false);
        ScoreObject.SetActive(false);
        BonusObject.SetActive(false);
        ContinueBtn.SetActive(false);

        yield return new WaitForSeconds(.5f);

        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            audioSource.PlayOneShot(LevelTitle);
        }
        Title.transform.localScale = Vector3.one * 2;
        Title.SetActive(true);
        LeanTween.scale(Title, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(.5f);

        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            audioSource.PlayOneShot(hitSound);
        }

        ScoreObject.transform.localScale = Vector3.one * 2;
        ScoreObject.SetActive(true);
        LeanTween.scale(ScoreObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);
        // tempVal is not reset before this loop; it starts from its field value, which is 0 on a
        // fresh screen.
        while (totalScore != score)
        {
            if (!audioSource.isPlaying)
            {
                if (PlayerPrefs.GetString("Sounds").Equals("True"))
                {
                    audioSource2.PlayOneShot(TypeWriteSound);
                }
            }
            tempVal = Mathf.MoveTowards(tempVal, score, 700 * Time.deltaTime);
            totalScore = (int)tempVal;
            ScoreTxt.text = totalScore.ToString();
            yield return null;
        }
        BonusObject.transform.localScale = Vector3.one * 2;
        BonusObject.SetActive(true);
        LeanTween.scale(BonusObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);
        tempVal = 0;
        while (totalBonus != bonus)
        {
            if (!audioSource.isPlaying)
            {
                if (PlayerPrefs.GetString("Sounds").Equals("True"))
                {
                    audioSource2.PlayOneShot(TypeWriteSound);
                }
            }
            tempVal = Mathf.MoveTowards(tempVal, bonus, 700 * Time.deltaTime);
            totalBonus = (int)tempVal;
            BonusRewardCash.text = totalBonus.ToString();
            yield return null;
        }

        yield return new WaitForSeconds(.2f);

        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            audioSource.PlayOneShot(hitSound);
        }

        ContinueBtn.transform.localScale = Vector3.one * 2;
        ContinueBtn.SetActive(true);
        LeanTween.scale(ContinueBtn, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(1.0f);

        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.OnGameFailed();
        }
        yield return null;
    }

    /// <summary>
    /// Seeds the review keys if missing, then routes on GameStatus; any other or missing status
    /// starts no coroutine. ReviewCount rises by one on every start of this screen.
    /// </summary>
    void Start()
    {
        if (!PlayerPrefs.HasKey("Review"))
        {
            PlayerPrefs.SetString("Review", "NotDone");
        }

        if (!PlayerPrefs.HasKey("ReviewCount"))
        {
            PlayerPrefs.SetInt("ReviewCount", 0);
        }

        GameC = FindObjectOfType<GameController>();
        if (PlayerPrefs.GetString("GameStatus").Equals("GameUp"))
        {
            StartCoroutine(ShowMissionComplete(PlayerPrefs.GetInt("PlayerGameScore"), PlayerPrefs.GetInt("LevelBonus"), PlayerPrefs.GetInt("CashReward")));

            // The XP is credited to GameController at once; the bar in Update only animates it
            // afterward.
            GameC.UpdateXP(PlayerPrefs.GetInt("XpReward"));

            isBoost = true;
            targetXp = PlayerPrefs.GetInt("XpReward");
            // Shows the full reward over the next threshold, e.g. "50/120", until the first step
            // in Update overwrites it.
            XPNeededTxt.text = PlayerPrefs.GetInt("XpReward").ToString() + "/" + GameC.nextTargetXp.ToString();
            CollectButtton.SetActive(false);
        }
        else if (PlayerPrefs.GetString("GameStatus").Equals("GameOver"))
        {
            // Final values are written first, but the GameOver coroutine then overwrites both
            // labels as it counts up from 0.
            BonusRewardCash.text = PlayerPrefs.GetInt("LevelBonus").ToString();
            ScoreTxt.text = PlayerPrefs.GetInt("PlayerGameScore").ToString();
            StartCoroutine(GameOver(PlayerPrefs.GetInt("PlayerGameScore"), PlayerPrefs.GetInt("LevelBonus")));
        }

        PlayerPrefs.SetInt("ReviewCount", PlayerPrefs.GetInt("ReviewCount") + 1);

    }

    void Update()
    {

        if (isBoost == true)
        {
            timer += Time.deltaTime;
            if (timer >= 0.5f)
            {
                xpBoost++;
                // Multiplying by 1f forces float division: 30 of 120 XP gives 0.25, where int
                // division would give 0.
                xpBar.fillAmount = (xpBoost * 1f) / (GameC.nextTargetXp * 1f);
                XPReward.text = "LvL " + GameC.currentLvl.ToString();
                XPNeededTxt.text = xpBoost.ToString() + "/" + GameC.nextTargetXp.ToString();

                // Reaching the level threshold stops the fill, plays the level-up particles and
                // shows the collect button, even when the reward is larger than the threshold.
                if (xpBoost >= GameC.nextTargetXp)
                {
                    xpBar.fillAmount = 1;
                    isBoost = false;
                    LvLParticles.Play();
                    XPReward.text = "LvL " + GameC.currentLvl.ToString();
                    CollectButtton.SetActive(true);
                }

                // With a reward below the threshold the bar stops short; a reward of 50 against a
                // threshold of 120 leaves it at about 0.42.
                if (xpBoost >= targetXp)
                {
                    xpBoost = targetXp;
                    isBoost = false;
                    CollectButtton.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Pays cash, gold and score times rewardMultiplier, so a doubled reward applies to all three.
    /// It then clears the stored results and destroys this screen.
    /// </summary>
    public void collectReward()
    {
        // The null check lets collection go ahead without a level manager.
        if (uh_LevelManager.Instance != null && uh_LevelManager.Instance.currentLevel % 2 == 1)
        {
            isShow = true;
            print("isShowRemoveAds = " + isShow);
        }

        GameC.UpdateCash(PlayerPrefs.GetInt("CashReward") * rewardMultiplier);
        GameC.UpdateGold(PlayerPrefs.GetInt("GoldReward") * rewardMultiplier);
        GameC.UpdateScore(PlayerPrefs.GetInt("PlayerGameScore") * rewardMultiplier);
        // The game-over flag is cleared before reset destroys this screen.
        GamePlayController.isOver = false;
        reset();
    }

    /// <summary>
    /// Shows the message box and writes one message per outcome; any other string only shows the
    /// box. Only "completed" changes state.
    /// </summary>
    public void doubleReward(string msg)
    {
        messageBox.SetActive(true);
        if (msg.Equals("failed"))
        {
            messageBox.GetComponent<MessageBoxZalrotro>().UpdateMessage("failed! reward can't be doubled.");
        }
        else if (msg.Equals("completed"))
        {
            messageBox.GetComponent<MessageBoxZalrotro>().UpdateMessage("congrats! reward has been doubled.");

            // Only the labels are multiplied here. The real payout happens in collectReward
            // through rewardMultiplier.
            rewardMultiplier++;//to get double on collect button
            // For example, CashReward 200 with multiplier 2 shows 400. The bonus label is
            // multiplied too, though collectReward pays no LevelBonus.
            LevelRewardCash.text = (PlayerPrefs.GetInt("CashReward") * rewardMultiplier).ToString();
            LevelRewardGold.text = (PlayerPrefs.GetInt("GoldReward") * rewardMultiplier).ToString();
            BonusRewardCash.text = (PlayerPrefs.GetInt("LevelBonus") * rewardMultiplier).ToString();
            ScoreTxt.text = (PlayerPrefs.GetInt("PlayerGameScore") * rewardMultiplier).ToString();
        }
        else if (msg.Equals("incomplete"))
        {
            messageBox.GetComponent<MessageBoxZalrotro>().UpdateMessage("Interupted! reward can't be doubled");
        }
    }

    public void doublerewardBtn()
    {
        // Without an IntegrationManager the button does nothing.
        if (IntegrationManager.Instance)
        {
            // The handler is attached just before the video and removes itself in the callback; it
            // is detached first, so a second press before the callback does not attach it twice.
            IntegrationManager.Instance.OnRewardedVideoCallBack -= Instance_OnRewardedVideoCallBack;
            IntegrationManager.Instance.OnRewardedVideoCallBack += Instance_OnRewardedVideoCallBack;
            IntegrationManager.Instance.ShowRewardedVideo(RewardType.DoubleReward, 100);
            
        }
    }

    void Instance_OnRewardedVideoCallBack(RewardVideoResults _result, RewardType _rewardType, int _valueOfReward)
    {
        // Any result other than a finished DoubleReward video is treated as failed, so this
        // handler never sends "incomplete".
        if (_rewardType == RewardType.DoubleReward && _result == RewardVideoResults.Finish)
        {
            doubleReward("completed");
        }
        else
        {
            doubleReward("failed");
        }

        IntegrationManager.Instance.OnRewardedVideoCallBack -= Instance_OnRewardedVideoCallBack;
    }

    public void Continue()
    {
        if (uh_LevelManager.Instance.currentLevel % 2 == 1)
        {
            isShow = true;
            print("isShowRemoveAds = " + isShow);
        }

        // Pays LevelBonus and score without rewardMultiplier; CashReward and GoldReward are not
        // paid on this path.
        GameC.UpdateCash(PlayerPrefs.GetInt("LevelBonus"));
        GameC.UpdateScore(PlayerPrefs.GetInt("PlayerGameScore"));
        GamePlayController.isOver = false;
        reset();
    }

    void reset()
    {
        // Records are updated while the result keys still exist. The keys are then removed so a
        // later Start finds no GameStatus, and the object is destroyed at the end of the frame.
        updateAchAndTasks();

        PlayerPrefs.DeleteKey("CashReward");
        PlayerPrefs.DeleteKey("GoldReward");
        PlayerPrefs.DeleteKey("LevelBonus");
        PlayerPrefs.DeleteKey("GameStatus");
        PlayerPrefs.DeleteKey("XpReward");
        PlayerPrefs.DeleteKey("PlayerGameScore");
        Destroy(gameObject);
    }

    void updateAchAndTasks()
    {
        // BroadcastMessage calls UpdateRecords on every component of the GameC object and its
        // children.
        GameC.gameObject.BroadcastMessage("UpdateRecords");
    }
}
