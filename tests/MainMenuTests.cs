/*
 * Drives the main menu scene through the Play helpers and checks the saved state in PlayerPrefs
 * alongside the text on screen. The tests cover first-start defaults, the back and Escape chain
 * down to the exit dialog, currency, experience and levels, sound settings, mission selection
 * across series, the daily cooldown, purchases and videos gated by IntegrationManager flags, the
 * gun store, and the results screen a finished level leads to. Most tests start with Menu(). Those
 * that need prefs in place before the scene starts call Reset, set the prefs and then Load the
 * MainMenu.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MainMenuTests
{
    /// <summary>
    /// Read on every use so that it is the controller of the scene now loaded.
    /// </summary>
    static GameController GC { get { return GameController.Instance; } }

    static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    [Fact]
    public void FirstStartShowsTheDefaultHeaderAndOpensLevelOne()
    {
        Menu();
        Wait(0.5f);

        // A first start shows 1000 cash, 100 gold, score 0, level 1 and 0 of the 100 XP that level
        // 1 needs. Level 1 is open and level 2 is locked.
        Assert.Equal(new[] { "1000", "100", "0", "1", "0/100" }, new[] { Text("Cash"), Text("Gold"), Text("Score"), Text("PlayerLevel"), Text("PlayerXP") });
        Assert.Equal("NotDone", GameConstants.getDailyMission());
        Assert.True(PlayerPrefs.HasKey("Game_Enemy_kills"));
        Assert.Equal("false", PlayerPrefs.GetString("Level2_Completed"));
        Assert.Equal(new[] { "MainMenu" }, OpenMenus());
        Assert.Equal(new[] { true, false }, GC.levels.Take(2).Select(l => l.GetComponent<Button>().interactable));
        Assert.Equal(new[] { "", "Locked" }, GC.levelStatusText.Take(2).Select(t => t.text));
        Assert.True(GC.UnlockAllButton.activeSelf);
    }

    [Fact]
    public void BackAndEscapeWalkBackToTheExitDialog()
    {
        Menu();
        ButtonClickActions buttons = Find<ButtonClickActions>();
        Wait(0.5f);

        // Escape from the store goes back to mission selection, not to the main menu, and back
        // from there reaches the main menu.
        buttons.actionOfButton("StorePage");
        Wait(0.5f);
        Assert.Equal(new[] { "StorePage" }, OpenMenus());
        Engine.PressKey(KeyCode.Escape);
        Wait(0.5f);
        Assert.Equal(new[] { "MissionSelection" }, OpenMenus());
        buttons.actionOfButton("back");
        Wait(0.5f);
        Assert.Equal(new[] { "MainMenu" }, OpenMenus());

        // Two quick backs from the main menu open the exit dialog only once.
        buttons.actionOfButton("back");
        buttons.actionOfButton("back");
        Wait(0.1f);
        Assert.Equal("Exit", Find<DialogBox>().name);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<DialogBox>());
        // No closes the dialog. Escape opens it again, and Yes requests quit.
        Find<DialogBox>().No();
        Wait(0.1f);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<DialogBox>());

        Engine.PressKey(KeyCode.Escape);
        Wait(0.1f);
        Find<DialogBox>().Yes();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void EachMenuGoesBackWhereItBelongsAndTasksShowTheirPanel()
    {
        Menu();
        // Each pair is a menu and where back leads from it: the skin page returns to the store,
        // and the others return to the main menu.
        foreach (string[] step in new[] { new[] { "SkinPage", "StorePage" }, new[] { "Settings", "MainMenu" }, new[] { "MoreGames", "MainMenu" }, new[] { "Tasks", "MainMenu" } })
        {
            GC.OpenMenu(step[0]);
            Wait(0.5f);
            GC.Back();
            Wait(0.5f);
            Assert.Equal(new[] { step[1] }, OpenMenus());
        }

        // The tasks page shows the first panel at alpha 1 and hides the second. Achievements swaps
        // them.
        Find<ButtonClickActions>().actionOfButton("game_tasks");
        Wait(0.5f);
        Assert.Equal(new[] { "Tasks" }, OpenMenus());
        Assert.Equal(new[] { 1f, 0f }, GC.Tasks.Select(t => t.GetComponent<CanvasGroup>().alpha));
        Find<ButtonClickActions>().actionOfButton("achievements");
        Assert.Equal(new[] { 0f, 1f }, GC.Tasks.Select(t => t.GetComponent<CanvasGroup>().alpha));
    }

    [Fact]
    public void CashAndGoldButtonsCountUpAndSave()
    {
        Menu();
        ButtonClickActions buttons = Find<ButtonClickActions>();

        // The cash text counts up before the total is saved. A tenth of a second after a press it
        // reads 1030 while the pref is still 1000; half a second after a second press, both read
        // 1100.
        buttons.actionOfButton("cash");
        Wait(0.1f);
        Assert.Equal("1030", Text("Cash"));
        Assert.Equal(1000, Pref("total_cash"));
        buttons.actionOfButton("cash");
        Wait(0.5f);
        Assert.Equal(1100, Pref("total_cash"));
        Assert.Equal("1100", Text("Cash"));

        // Two gold presses take gold from 100 to 300 within a second.
        buttons.actionOfButton("gold");
        Wait(0.1f);
        buttons.actionOfButton("gold");
        Wait(1f);
        Assert.Equal(300, Pref("total_gold"));
        Assert.Equal("300", Text("Gold"));

        // UpdateScore saves and shows the score at once. The free-cash button adds a child named
        // FreeCash.
        GC.UpdateScore(40);
        Assert.Equal(40, Pref("player_score"));
        Assert.Equal("40", Text("Score"));
        GC.freeCashButton();
        Assert.NotNull(GC.transform.Find("FreeCash"));
    }

    [Fact]
    public void BuyingSpendsOnlyWhatTheBalanceCovers()
    {
        Menu();

        // A price above the balance is refused and charges nothing. A price equal to the balance
        // is accepted and leaves 0. Gold works the same way.
        Assert.False(GC.buyFromCash(1001));
        Assert.Equal(1000, Pref("total_cash"));
        Assert.True(GC.buyFromCash(1000));
        Assert.Equal("0", Text("Cash"));
        Assert.False(GC.buyFromGold(101));
        Assert.Equal(100, Pref("total_gold"));
        Assert.True(GC.buyFromGold(100));
        Assert.Equal(0, Pref("total_gold"));
    }

    [Fact]
    public void PassingXpTargetsRaisesOneLevelEachAndKeepsTheOverflow()
    {
        Menu();

        // The target is 100 XP per level. 250 XP at level 1 passes 100 and leaves 150 of level 2's
        // 200. 350 more makes 500, which passes 200 (300 left) and then exactly 300 (0 left),
        // reaching level 4 at 0/400.
        GC.UpdateXP(250);
        Assert.Equal(new[] { 150, 2 }, new[] { Pref("curr_xp"), Pref("curr_lvl") });
        Assert.Equal(new[] { "2", "150/200" }, new[] { Text("PlayerLevel"), Text("PlayerXP") });
        GC.UpdateXP(350);
        Assert.Equal(new[] { "4", "0/400" }, new[] { Text("PlayerLevel"), Text("PlayerXP") });
        GC.UpdateLevel(2);
        Assert.Equal("Level 2 Up", Text("LevelUpMessage"));
    }

    [Fact]
    public void XpBelowTheTargetKeepsTheLevelAndTheTargetItselfIsEnough()
    {
        Menu();

        // 99 XP stays under the target of 100. One more meets it exactly, which is enough to reach
        // level 2 with 0 left.
        GC.UpdateXP(99);
        Assert.Equal(new[] { 99, 1 }, new[] { Pref("curr_xp"), Pref("curr_lvl") });
        Assert.Equal("99/100", Text("PlayerXP"));
        GC.UpdateXP(1);
        Assert.Equal(new[] { 0, 2 }, new[] { Pref("curr_xp"), Pref("curr_lvl") });
    }

    [Fact]
    public void LevelButtonsSelectAndTheSavedLevelNeverDrops()
    {
        Menu();

        // Choosing level 3 shows the next button and sets CurrentLevel to 3.
        GC.SelectLevel(3);
        Assert.True(GC.nextButton.activeSelf);
        Assert.Equal(3, Pref("CurrentLevel"));
        // SetLevel(2) saves level 2 and pulls CurrentLevel down to 2. SetLevel(1) then changes
        // neither, since the saved level only rises.
        GC.SetLevel(2);
        Assert.Equal(new[] { 2, 2 }, new[] { Pref("level"), Pref("CurrentLevel") });
        GC.SetLevel(1);
        Assert.Equal(new[] { 2, 2 }, new[] { Pref("level"), Pref("CurrentLevel") });
    }

    [Fact]
    public void SoundAndMusicSettingsSwitchTheirIndicatorsAndSources()
    {
        Menu();
        ButtonClickActions buttons = Find<ButtonClickActions>();
        AudioSource clicks = buttons.GetComponent<AudioSource>();
        Assert.True(buttons.MusicSource.isPlaying);

        // With sound off, a click plays no one-shot, the pref holds the string False, and the
        // first SoundOn indicator is on while the second is off.
        buttons.setSound(false);
        buttons.click();
        Assert.Equal(0, clicks.oneShots);
        Assert.Equal("False", PlayerPrefs.GetString("Sounds"));
        Assert.Equal(new[] { true, false }, buttons.SoundOn.Select(o => o.activeSelf));
        buttons.setSound(true);
        buttons.click();
        Assert.Equal(1, clicks.oneShots);

        // Turning music off stops the music source itself as well as saving False.
        buttons.setMusic(false);
        Assert.False(buttons.MusicSource.isPlaying);
        Assert.Equal("False", PlayerPrefs.GetString("Musics"));
        Assert.Equal(new[] { true, false }, buttons.MusicOn.Select(o => o.activeSelf));
    }

    [Fact]
    public void MissionSelectionShowsTheLevelAndPlaysIt()
    {
        Menu();
        UIManager ui = Find<UIManager>();
        Wait(2f);

        // This is the first Primary level: 00:02:15 is its 135 s limit, it pays 125 cash, 15 gold
        // and 60 XP, its gun is MP5, and an open level shows a blank status. The progress bar is
        // at 1/15.
        Assert.Equal(new[] { "1/15", "Eliminate 1 enemy soldier at the docks.", "00:02:15", "125", "15", "60", "MP5", " " },
            new[] { "MissionLevel", "Objective", "MissionTime", "MissionCash", "MissionGold", "MissionXP", "MissionGun", "MissionStatus" }.Select(Text));
        Assert.Equal(1f / 15f, ui.STATUS_BAR.fillAmount);

        ui.EquipAction();
        Wait(0.5f);
        Assert.Equal(new[] { "GunStore" }, OpenMenus());
        Assert.Equal("MP5", Text("GunName"));

        // Playing hands the level to the gameplay scene through prefs: one soldier and no chiefs
        // as targets, the rewards and the 135 s limit.
        ui.PlayGame();
        Wait(0.1f);
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Assert.Equal(new[] { 1, 0, 125, 15, 60 }, new[] { "GPSoldiers", "GPChiefs", "CashReward", "GoldReward", "XpReward" }.Select(Pref));
        Assert.Equal("Soldiers", PlayerPrefs.GetString("GPTarget"));
        Assert.Equal(135f, PlayerPrefs.GetFloat("GPTime"));
    }

    [Fact]
    public void MissionNavigationWrapsOverTheUnlockedLevelsAndSwitchesSeries()
    {
        Reset();
        // Progress 4 opens levels up to 3, so selection starts at 3/15. Next wraps from 3 to 1,
        // and previous wraps back to 3.
        PlayerPrefs.SetInt("GlasgowPrimary_LevelComp", 4);
        Load("MainMenu");
        UIManager ui = Find<UIManager>();
        Assert.Equal("3/15", Text("MissionLevel"));

        ui.nextLevel();
        Assert.Equal("1/15", Text("MissionLevel"));
        ui.prevLevel();
        Assert.Equal("3/15", Text("MissionLevel"));

        // Draw switches series. Daily starts at level 1 of its 5 and shows its own panel. Support
        // shows the contract count and is saved as the series to play.
        ui.Draw("Daily");
        Assert.Equal(new[] { "Daily", "1/5" }, new[] { Text("Series"), Text("MissionLevel") });
        Assert.Equal(new[] { false, true }, new[] { ui.PrimaryUIObj.activeSelf, ui.DailyUIObj.activeSelf });
        ui.Draw("Support");
        Assert.Equal("0", Text("Contracts"));
        Assert.Equal("Support", PlayerPrefs.GetString("GPSeries"));
    }

    [Fact]
    public void LockedLevelsRefuseToPlayAndLaterStartsGoToTheSelection()
    {
        Menu();
        UIManager ui = Find<UIManager>();

        // Level 5 on fresh progress is locked. Playing it shows a Locked popup and stays in the
        // main menu.
        ui.DrawUI("Glasgow", "Primary", 5);
        Assert.Equal("Locked", Text("MissionStatus"));
        ui.PlayGame();
        Wait(0.1f);
        Assert.Equal("Locked", Find<PopUp>().titleText.text);
        Assert.Equal("MainMenu", Application.loadedLevelName);

        // Once Level_Completed is true, the Play button opens mission selection instead of
        // starting a level.
        PlayerPrefs.SetString("Level_Completed", "true");
        Find<ButtonClickActions>().PlayButtonPressed();
        Wait(0.5f);
        Assert.Equal(new[] { "MissionSelection" }, OpenMenus());
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void DoneDailyMissionCountsItsCooldownAndSavesItOnQuitAndPause()
    {
        Reset();
        // The mission was done an hour ago with a full day of 86400 s stored. The cooldown reads
        // 86400 - 3600 = 82800 s, less the few seconds of loading, and counts down one second per
        // second of play.
        PlayerPrefs.SetString("Game_Daily_Mission", "Done");
        PlayerPrefs.SetString("DailyMissionTime", DateTime.Now.AddHours(-1).ToBinary().ToString());
        PlayerPrefs.SetFloat("DailyMissionRemainingTime", 86400);
        Load("MainMenu");
        UIManager ui = Find<UIManager>();

        Assert.True(ui.canPlayDailyMission);
        Assert.InRange(ui.dailyMissionRemainingTime, 82790f, 82800f);
        float left = ui.dailyMissionRemainingTime;
        Wait(1f);
        Assert.InRange(left - ui.dailyMissionRemainingTime, 0.9f, 1.1f);

        // Pausing the app and quitting each save the remaining time. Quitting also saves the
        // current time as a binary DateTime string, which lets the next start subtract the time
        // spent away.
        Engine.Pause(true);
        Assert.Equal(ui.dailyMissionRemainingTime, PlayerPrefs.GetFloat("DailyMissionRemainingTime"));
        Wait(1f);
        Engine.Quit();
        Assert.Equal(ui.dailyMissionRemainingTime, PlayerPrefs.GetFloat("DailyMissionRemainingTime"));
        DateTime saved = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("DailyMissionTime")));
        Assert.True((DateTime.Now - saved).TotalSeconds < 5);
    }

    [Fact]
    public void DailyCooldownAtZeroOpensTheMissionForAFreshDay()
    {
        Reset();
        PlayerPrefs.SetString("Game_Daily_Mission", "Done");
        PlayerPrefs.SetString("DailyMissionTime", DateTime.Now.ToBinary().ToString());
        // With 0.5 s left, one second of play ends the cooldown. The daily mission is NotDone
        // again, canPlayDailyMission is false, and a fresh 86400 s is stored.
        PlayerPrefs.SetFloat("DailyMissionRemainingTime", 0.5f);
        Load("MainMenu");

        Wait(1f);
        Assert.Equal("NotDone", GameConstants.getDailyMission());
        Assert.False(Find<UIManager>().canPlayDailyMission);
        Assert.Equal(86400f, PlayerPrefs.GetFloat("DailyMissionRemainingTime"));
    }

    [Fact]
    public void PurchasesChangeNothingUntilPaid()
    {
        Menu();
        UIManager ui = Find<UIManager>();

        // Without a paid purchase, both calls write nothing.
        ui.RemeveAds();
        ui.UnlockAll();
        Assert.False(PlayerPrefs.HasKey("RemoveAds"));
        Assert.False(PlayerPrefs.HasKey("UnlockAll"));

        // Once paid, removing ads saves true. Unlocking all sets Primary progress to 16, which
        // opens all 15 levels, and marks guns 1 to 3.
        IntegrationManager.purchasesPaid = true;
        ui.RemeveAds();
        Assert.Equal("true", PlayerPrefs.GetString("RemoveAds"));
        ui.UnlockAll();
        Assert.Equal("Secessfull", PlayerPrefs.GetString("UnlockAll"));
        Assert.Equal(new[] { 16, 1, 1, 1 }, new[] { "GlasgowPrimary_LevelComp", "gun_1", "gun_2", "gun_3" }.Select(Pref));
    }

    [Fact]
    public void WatchVideoPopupPaysOnlyForAFinishedVideo()
    {
        Menu();
        ButtonClickActions buttons = Find<ButtonClickActions>();

        buttons.actionOfButton("PopUpBeforeVideo");
        Assert.Equal("Watch Video!", Text("PopUpTitle"));
        // Pressing the popup's button after an unfinished video pays nothing but still closes the
        // popup. After a finished video it pays 100 cash.
        Find<PopUp>().ButtonPressed();
        Wait(1f);
        Assert.Equal(1000, Pref("total_cash"));
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<PopUp>());

        IntegrationManager.videosFinished = true;
        buttons.actionOfButton("PopUpBeforeVideo");
        Find<PopUp>().ButtonPressed();
        Wait(1f);
        Assert.Equal(1100, Pref("total_cash"));
    }

    [Fact]
    public void StoreLinksAndPanelButtonsDoWhatTheySay()
    {
        Menu();
        ButtonClickActions buttons = Find<ButtonClickActions>();

        // Output captures the log. Rating opens the Play Store page for this app's identifier, and
        // the leaderboard logs build index 3 while the loaded scene stays MainMenu.
        string log = Output(() =>
        {
            buttons.actionOfButton("rateus");
            buttons.actionOfButton("leaderboard");
            Wait(0.1f);
        });
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=" + Application.identifier, log);
        Assert.Contains("build index 3", log);
        Assert.Equal("MainMenu", Application.loadedLevelName);

        buttons.OnMoreGame_Clicked();
        buttons.UnlockEverything();
        Assert.True(buttons.MoreGame.activeSelf);
        Assert.True(buttons.UnlockAllPopUp.activeSelf);
    }

    [Fact]
    public void GunStoreShowsBuysEquipsAndReportsAnEquippedGun()
    {
        Menu();
        GunStore store = Find<GunStore>();
        Image button = store.buyBtn.GetComponent<Image>();

        // AK47 is a Rifle priced at 60 gold. The gold icon shows, its range bar is at 0.6, and the
        // button shows the buy sprite.
        store.getDataForGun("Rifle", "AK47");
        Assert.Equal(new[] { "AK47", "60" }, new[] { Text("GunName"), Text("GunPrice") });
        Assert.Same(store.goldIcon, store.priceIcon.sprite);
        Assert.Equal("AK47", store.GunImg.sprite.name);
        Assert.Equal(0.6f, store.rangeBar.fillAmount);
        Assert.Same(store.buySprite, button.sprite);

        // The first press buys the gun (100 - 60 = 40 gold left) and unlocks the Rifle type. The
        // second press equips it, and the third only reports that it is already equipped. The
        // button sprite follows each state.
        store.buyGun();
        Assert.Equal(40, Pref("total_gold"));
        Assert.Equal(new[] { "purchased", "Unlocked", "Congratulations!" }, new[] { PlayerPrefs.GetString("AK47_status"), PlayerPrefs.GetString("Rifle_Gun"), Find<PopUp>().titleText.text });
        Assert.Same(store.equipSprite, button.sprite);
        store.buyGun();
        Assert.Equal(new[] { "equiped", "AK47" }, new[] { PlayerPrefs.GetString("AK47_status"), PlayerPrefs.GetString("Rifle_CurrentGunName") });
        Assert.Same(store.equippedSprite, button.sprite);
        store.buyGun();
        Assert.Equal("Already Equiped", Find<PopUp>().titleText.text);

        // Opening the Rifle type shows its first gun, MP5, priced in cash, and does not change
        // which rifle is equipped.
        store.openGunType("Rifle");
        Assert.Equal("MP5", Text("GunName"));
        Assert.Same(store.cashIcon, store.priceIcon.sprite);
        Assert.Equal("AK47", PlayerPrefs.GetString("Rifle_CurrentGunName"));
    }

    [Fact]
    public void SnipersMustBePaidForAndShortBalancesAreRefused()
    {
        Menu();
        GunStore store = Find<GunStore>();

        // AWM costs more than the 1000 cash held and Barrett more than the 100 gold, so both are
        // refused and nothing is spent or marked.
        store.getDataForGun("Sniper", "AWM");
        store.buyGun();
        Assert.Equal("Insufficient Cash", Find<PopUp>().titleText.text);
        Assert.Equal("unpurchased", PlayerPrefs.GetString("AWM_status"));
        Assert.Equal(1000, Pref("total_cash"));

        store.getDataForGun("Sniper", "Barrett");
        store.buyGun();
        Assert.Equal("Insufficient Gold", Find<PopUp>().titleText.text);

        // Dragunov costs 80 gold, so 100 - 80 = 20 is left. It is marked purchased and the Sniper
        // type is unlocked; the next press equips it.
        store.getDataForGun("Sniper", "Dragunov");
        store.buyGun();
        Assert.Equal(20, Pref("total_gold"));
        Assert.Equal(new[] { "purchased", "Unlocked" }, new[] { PlayerPrefs.GetString("Dragunov_status"), PlayerPrefs.GetString("Sniper_Gun") });
        store.buyGun();
        Assert.Equal("Dragunov", PlayerPrefs.GetString("Sniper_CurrentGunName"));
    }

    /// <summary>
    /// Stores the results that a finished level leaves behind: the status, score 150, bonus 40,
    /// rewards of 125 cash and 15 gold, and the given XP. It then loads the main menu, which shows
    /// the results screen.
    /// </summary>
    static void MissionResults(string status, int xp = 60)
    {
        PlayerPrefs.SetString("GameStatus", status);
        PlayerPrefs.SetInt("PlayerGameScore", 150);
        PlayerPrefs.SetInt("LevelBonus", 40);
        PlayerPrefs.SetInt("CashReward", 125);
        PlayerPrefs.SetInt("GoldReward", 15);
        PlayerPrefs.SetInt("XpReward", xp);
        Load("MainMenu");
    }

    [Fact]
    public void ResultsScreenCountsUpCreditsXpAndCollects()
    {
        Reset();
        MissionResults("GameUp");
        Wait(6f);

        Assert.Equal("GameUp Menu", Find<GameUp>().name);
        Assert.Equal(new[] { "MissionSelection" }, OpenMenus());
        // The XP is already credited while the screen shows: 60 of level 1's 100.
        Assert.Equal(new[] { "150", "40", "125", "60/100", "LvL 1" },
            new[] { "ResultScore", "ResultBonus", "ResultCash", "ResultXP", "ResultLevel" }.Select(Text));
        Assert.Equal(60, Pref("curr_xp"));
        Assert.True(Obj("CollectButton").activeSelf);

        // Collecting adds 125 cash and 15 gold to the starting 1000 and 100, and adds the 150
        // score. The 40 bonus is not paid as cash here, and GameStatus is deleted.
        Find<GameUp>().collectReward();
        Wait(2f);
        Assert.Equal(new[] { 1125, 115, 150 }, new[] { "total_cash", "total_gold", "player_score" }.Select(Pref));
        Assert.False(PlayerPrefs.HasKey("GameStatus"));
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<GameUp>());

        // A reward past the next level's whole target still ends with the collect button.
        MissionResults("GameUp", 210);
        // After 7.5 s the count shows 200/200 at level 2.
        Wait(7.5f);
        Assert.Equal(new[] { "200/200", "LvL 2" }, new[] { "ResultXP", "ResultLevel" }.Select(Text));
        Assert.True(Obj("CollectButton").activeSelf);
    }

    [Fact]
    public void DoubleRewardNeedsAFinishedVideo()
    {
        Reset();
        MissionResults("GameUp");
        Wait(6f);
        GameUp screen = Find<GameUp>();

        // Without a finished video the reward stays at 125 cash.
        screen.doublerewardBtn();
        Assert.Equal("failed! reward can't be doubled.", Text("Message"));
        Assert.Equal("125", Text("ResultCash"));

        IntegrationManager.videosFinished = true;
        // With a finished video, cash, gold, bonus and score all double: 125, 15, 40 and 150
        // become 250, 30, 80 and 300. Collecting then pays 1250 cash, 130 gold and a score of 300.
        screen.doublerewardBtn();
        Assert.Equal("congrats! reward has been doubled.", Text("Message"));
        Assert.Equal(new[] { "250", "30", "80", "300" }, new[] { "ResultCash", "ResultGold", "ResultBonus", "ResultScore" }.Select(Text));
        screen.collectReward();
        Wait(2f);
        Assert.Equal(new[] { 1250, 130, 300 }, new[] { "total_cash", "total_gold", "player_score" }.Select(Pref));
    }

    [Fact]
    public void GameOverScreenPaysTheBonusAsCashOnContinue()
    {
        Level();
        MissionResults("GameOver");
        Wait(3f);

        Assert.Equal(new[] { "150", "40" }, new[] { Text("ResultScore"), Text("ResultBonus") });
        Assert.True(Obj("ContinueButton").activeSelf);
        // Continue after a failed level pays the 40 bonus as cash (1000 + 40 = 1040), adds the 150
        // score and clears GameStatus.
        Find<GameUp>().Continue();
        Wait(1f);
        Assert.Equal(new[] { 1040, 150 }, new[] { "total_cash", "player_score" }.Select(Pref));
        Assert.False(PlayerPrefs.HasKey("GameStatus"));
    }

    [Fact]
    public void CashAndGoldBurstsStopAfterASecondWhileEnergyKeepsPlaying()
    {
        Menu();
        UIEffects effects = Find<UIEffects>();

        // The cash and gold bursts are playing at 0.5 s and have stopped by 1.2 s, about a second
        // after starting. The energy effect keeps playing.
        effects.Show("cash");
        effects.Show("gold");
        effects.Show("energy");
        Wait(0.5f);
        Assert.True(effects.CashEffect.isPlaying && effects.GoldEffect.isPlaying);
        Wait(0.7f);
        Assert.False(effects.CashEffect.isPlaying || effects.GoldEffect.isPlaying);
        Assert.True(effects.EnergyEffect.isPlaying);
    }
}
