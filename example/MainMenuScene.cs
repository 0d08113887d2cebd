/*
 * Builds the main menu scene. A GameController on the canvas is wired to header labels, nine menus
 * hidden through CanvasGroup alpha, ten locked level buttons and popup prefabs. UIManager sits on
 * the missions menu and GunStore on the gun store menu. ButtonClickActions holds references to
 * both the controller and the UIManager. Placeholders runs last to give every empty art field a
 * blank asset.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The "MainMenu" scene: the objects the menu's scripts expect, with the references Unity's
/// inspector would set.
/// </summary>
public static class MainMenuScene
{
    /// <summary>
    /// Six names. The first three are rifles and the last three snipers, as the Take(3) and Skip(3)
    /// in Create split them; each name also becomes a sprite name.
    /// </summary>
    static readonly string[] GunNames = { "MP5", "AK47", "M4A1", "AWM", "Dragunov", "Barrett" };

    public static void Create()
    {
        // These two manager objects are created before the canvas and take no references.
        Add<IntegrationManager>(Obj("IntegrationManager"));
        Add<GameDataReader>(Obj("GameDataReader"));

        GameObject canvas = Ui("Canvas", null);
        GameController gc = Add<GameController>(canvas);
        gc.callback = Label("LevelUpMessage", canvas.transform);

        Transform header = Ui("Header", canvas.transform).transform;
        gc.UserName = Label("UserName", header, "Player");
        gc.lvlTxt = Label("PlayerLevel", header);
        gc.xpText = Label("PlayerXP", header);
        gc.xpBar = Picture("XPBar", header);
        gc.energyBar = Picture("EnergyBar", header);
        gc.cashTxt = Label("Cash", header);
        gc.goldTxt = Label("Gold", header);
        gc.scoreTxt = Label("Score", header);
        gc.CashEffect = Particles("CashCounterEffect", header);
        gc.GoldEffect = Particles("GoldCounterEffect", header);

        // The order is significant: indices 0, 1, 4, 5, 7 and 8 are read back just below.
        // Reordering the names would hand scripts and buttons to the wrong menu.
        string[] menuNames = { "MainMenu", "MissionSelection", "StorePage", "SkinPage", "Tasks", "Settings", "MoreGames", "GunStore", "SeasonSelection" };
        gc.Menues = menuNames.Select(name => Menu(name, canvas.transform)).ToArray();
        Transform mainMenu = gc.Menues[0].transform, missions = gc.Menues[1].transform, tasks = gc.Menues[4].transform;
        Transform settings = gc.Menues[5].transform, store = gc.Menues[7].transform, seasons = gc.Menues[8].transform;
        // The two task pages are menus nested inside Tasks, so they also start at alpha 0.
        gc.Tasks = new[] { Menu("DailyTasks", tasks), Menu("GameAch", tasks) };
        Label("DailyTasksTitle", gc.Tasks[0].transform, "Daily Tasks");
        Label("AchievementsTitle", gc.Tasks[1].transform, "Achievements");
        Label("MainMenuTitle", mainMenu, "Main Menu");
        gc.UnlockAllButton = Ui("UnlockAllButton", mainMenu);
        gc.nextButton = Ui("NextButton", seasons);
        gc.ObjectsOnCanvas = new GameObject[0];
        gc.levels = new GameObject[10];
        gc.levelStatusText = new Text[10];
        // Ten buttons under SeasonSelection start non-interactable and labelled "Locked". For
        // example, i = 0 gives LevelButton1 with a child LevelButton1Status.
        for (int i = 0; i < 10; i++)
        {
            gc.levels[i] = Ui("LevelButton" + (i + 1), seasons);
            Add<Button>(gc.levels[i]).interactable = false;
            gc.levelStatusText[i] = Label("LevelButton" + (i + 1) + "Status", gc.levels[i].transform, "Locked");
        }
        gc.popup = Prefab(Dialog());
        // Both result screens come from Results with the same GameUp component. Only the name and
        // the title differ.
        gc.GameUp = Prefab(Results("GameUp", "Mission Complete"));
        gc.GameOver = Prefab(Results("GameOver", "Game Over"));
        // FreeCash is a root object passed to Prefab. gc.FreeCash keeps the object built here, not
        // Prefab's return value.
        gc.FreeCash = Ui("FreeCash", null);
        Label("FreeCashText", gc.FreeCash.transform, "Free Cash!");
        Prefab(gc.FreeCash);

        // The UIManager and an AudioSource go on the missions menu object. The controller links
        // back to the UIManager through ref_UiManager.
        UIManager ui = Add<UIManager>(missions.gameObject);
        Add<AudioSource>(missions.gameObject);
        gc.ref_UiManager = ui;
        ui.CanvasObject = canvas;
        ui.SEASON = Label("Season", missions);
        ui.SERIES = Label("Series", missions);
        ui.LEVEL = Label("MissionLevel", missions);
        ui.OBJECTIVE = Label("Objective", missions);
        ui.LEVEL_TIME = Label("MissionTime", missions);
        ui.CASH = Label("MissionCash", missions);
        ui.GOLD = Label("MissionGold", missions);
        ui.XP = Label("MissionXP", missions);
        ui.GUN = Label("MissionGun", missions);
        ui.LEVEL_STATUS = Label("MissionStatus", missions);
        ui.STATUS_BAR = Picture("ProgressBar", missions);
        ui.GUN_IMG = Picture("MissionGunImage", missions);
        // The mission screen gets all six gun sprites, in GunNames order.
        ui.GunSprites = GunNames.Select(Sprite).ToArray();
        ui.EquipButton = Ui("EquipButton", missions);
        ui.PrimaryUIObj = Ui("PrimarySeries", missions);
        ui.DailyUIObj = Ui("DailySeries", missions);
        ui.SupportUIObj = Ui("SupportSeries", missions);
        ui.CONTRACTS = Label("Contracts", ui.SupportUIObj.transform);
        ui.AllEffects = new UIManager.MissionsEffects[0];
        // This scene builds its own loading prefab; GamePlayScene calls LoadingScreen separately
        // for its own.
        ui.LoadingObj = Prefab(LoadingScreen());

        ButtonClickActions buttons = Add<ButtonClickActions>(Ui("Buttons", canvas.transform));
        Add<AudioSource>(buttons.gameObject);
        buttons.GC = gc;
        buttons.ref_UIManager = ui;
        // The unlock popup and the more-games panel start inactive.
        buttons.UnlockAllPopUp = Ui("UnlockAllPopUp", canvas.transform, false);
        buttons.UnlockText = Label("UnlockText", buttons.UnlockAllPopUp.transform, "Unlock every level and gun");
        buttons.MoreGame = Ui("MoreGamesPanel", canvas.transform, false);
        Label("MoreGamesText", buttons.MoreGame.transform, "More Games");
        // Each pair holds the "Off" object at index 0 and the "On" object at index 1.
        buttons.MusicOn = new[] { Ui("MusicOff", settings), Ui("MusicOn", settings) };
        buttons.SoundOn = new[] { Ui("SoundOff", settings), Ui("SoundOn", settings) };
        buttons.MusicSource = Add<AudioSource>(Obj("MenuMusic"));

        GunStore guns = Add<GunStore>(store.gameObject);
        Add<AudioSource>(store.gameObject);
        guns.CurrentGunName = Label("GunName", store);
        guns.CurrentGunPrice = Label("GunPrice", store);
        guns.priceIcon = Picture("PriceIcon", store);
        guns.GunImg = Picture("GunImage", store);
        guns.rangeBar = Picture("RangeBar", store);
        guns.clipBar = Picture("ClipBar", store);
        guns.accuracyBar = Picture("AccuracyBar", store);
        guns.damageBar = Picture("DamageBar", store);
        guns.buyBtn = Add<Button>(Ui("BuyButton", store));
        // The buy button also gets an Image.
        Add<Image>(guns.buyBtn.gameObject);
        guns.RifleContent = Ui("RifleContent", store);
        guns.SniperContent = Ui("SniperContent", store);
        guns.RifleGuns = Add<Button>(Ui("RifleTab", store));
        guns.SniperGuns = Add<Button>(Ui("SniperTab", store));
        // The rifle tab gets MP5, AK47 and M4A1; the sniper tab gets AWM, Dragunov and Barrett.
        guns.RifleSprites = GunNames.Take(3).Select(Sprite).ToArray();
        guns.SniperSprites = GunNames.Skip(3).Select(Sprite).ToArray();

        UIEffects effects = Add<UIEffects>(Ui("Effects", canvas.transform));
        effects.CashEffect = Particles("CashBurst", effects.transform);
        effects.GoldEffect = Particles("GoldBurst", effects.transform);
        effects.EnergyEffect = Particles("EnergyBurst", effects.transform);

        Placeholders();
    }

    /// <summary>The popup prefab: a DialogBox, which is also the PopUp that one-button popups use.</summary>
    static GameObject Dialog()
    {
        GameObject root = Ui("PopUp", null);
        DialogBox box = Add<DialogBox>(root);
        box.titleText = Label("PopUpTitle", root.transform);
        box.messageText = Label("PopUpMessage", root.transform);
        box.buttonText = Label("PopUpButton", root.transform);
        box.noText = Label("PopUpNo", root.transform);
        return root;
    }

    /// <summary>
    /// It is public because GamePlayScene also uses it for its loading prefab.
    /// </summary>
    public static GameObject LoadingScreen()
    {
        GameObject root = Ui("Loading", null);
        Add<IM_Loading>(root);
        Label("LoadingText", root.transform, "Loading...");
        return root;
    }

    /// <summary>The results screens: GameUp after a won mission, GameOver after a lost one.</summary>
    static GameObject Results(string name, string title)
    {
        GameObject root = Ui(name, null);
        GameUp screen = Add<GameUp>(root);
        // Title stores the label's GameObject rather than its Text.
        screen.Title = Label(name + "Title", root.transform, title).gameObject;
        screen.ScoreObject = Ui("ScoreRow", root.transform);
        screen.ScoreTxt = Label("ResultScore", screen.ScoreObject.transform, "0");
        screen.BonusObject = Ui("BonusRow", root.transform);
        screen.BonusRewardCash = Label("ResultBonus", screen.BonusObject.transform, "0");
        screen.LevelRewardCash = Label("ResultCash", root.transform, "0");
        screen.LevelRewardGold = Label("ResultGold", root.transform);
        screen.XPReward = Label("ResultLevel", root.transform);
        screen.XPNeededTxt = Label("ResultXP", root.transform);
        screen.LvLTxt = Label("ResultLvl", root.transform);
        screen.xpBar = Picture("ResultXPBar", root.transform);
        screen.ContinueBtn = Ui("ContinueButton", root.transform);
        screen.CollectButtton = Ui("CollectButton", root.transform);
        screen.LvLParticles = Particles("LevelUpParticles", root.transform);
        // The message box starts inactive, and its MessageBoxZalrotro writes into the child label.
        screen.messageBox = Ui("MessageBox", root.transform, false);
        Add<MessageBoxZalrotro>(screen.messageBox).messageText = Label("Message", screen.messageBox.transform);
        screen.audioSource = Add<AudioSource>(root);
        // The second audio source sits on a child named "Ticker".
        screen.audioSource2 = Add<AudioSource>(Obj("Ticker", root.transform));
        return root;
    }
}
