/*
 * Keeps persistent kill counters, a contract count and a daily mission flag in Unity PlayerPrefs,
 * and reads the player's cash, gold and level. The constructor only seeds keys that are not yet
 * stored; the static methods work either way, since PlayerPrefs.GetInt returns 0 for a missing
 * key. The daily counters take any increment and can be zeroed together by resetDailyPrefs, while
 * the game-wide counters only ever go up by one. Every setter reads the current value, adds to it
 * and writes it back.
 */
using UnityEngine;

public class GameConstants
{
    /// <summary>
    /// Seeds only the keys that do not exist yet. GameController.Start constructs this on every
    /// launch, and saved progress survives because existing keys are left alone.
    /// </summary>
    public GameConstants()
    {
        if (!PlayerPrefs.HasKey("Daily_Chiefs_kills"))
        {
            PlayerPrefs.SetInt("Daily_Chiefs_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Daily_Soldiers_kills"))
        {
            PlayerPrefs.SetInt("Daily_Soldiers_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Daily_Rangers_kills"))
        {
            PlayerPrefs.SetInt("Daily_Rangers_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Daily_Enemy_kills"))
        {
            PlayerPrefs.SetInt("Daily_Enemy_kills", 0);
        }

        if (!PlayerPrefs.HasKey("Game_Chiefs_kills"))
        {
            PlayerPrefs.SetInt("Game_Chiefs_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Game_Soldiers_kills"))
        {
            PlayerPrefs.SetInt("Game_Soldiers_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Game_Rangers_kills"))
        {
            PlayerPrefs.SetInt("Game_Rangers_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Game_Enemy_kills"))
        {
            PlayerPrefs.SetInt("Game_Enemy_kills", 0);
        }

        if (!PlayerPrefs.HasKey("Game_Contracts"))
        {
            PlayerPrefs.SetInt("Game_Contracts", 0);
        }

        if (!PlayerPrefs.HasKey("Game_Daily_Mission"))
        {
            PlayerPrefs.SetString("Game_Daily_Mission", "NotDone");
        }
    }

    //DAILY TASKS
    public static int getDailyChiefs()
    {
        return PlayerPrefs.GetInt("Daily_Chiefs_kills");
    }
    /// <summary>
    /// Adds inc to the stored count instead of replacing it, e.g. 3 stored and inc 2 gives 5. A
    /// negative inc subtracts, which is how resetDailyPrefs zeroes the counter.
    /// </summary>
    public static void setDailyChiefs(int inc)
    {
        PlayerPrefs.SetInt("Daily_Chiefs_kills", getDailyChiefs() + inc  );
    }

    public static int getDailySoldiers()
    {
        return PlayerPrefs.GetInt("Daily_Soldiers_kills");
    }

    /// <summary>
    /// Adds to the stored count like setDailyChiefs, so a negative inc subtracts.
    /// </summary>
    public static void setDailySoldiers(int inc)
    {
        PlayerPrefs.SetInt("Daily_Soldiers_kills", getDailySoldiers() + inc);
    }

    public static int getDailyRangers()
    {
        return PlayerPrefs.GetInt("Daily_Rangers_kills");
    }
    public static void setDailyRangers(int inc)
    {
        PlayerPrefs.SetInt("Daily_Rangers_kills", getDailyRangers() + inc);
    }

    public static int getDailyEnemy()
    {
        return PlayerPrefs.GetInt("Daily_Enemy_kills");
    }
    public static void setDailyEnemy(int inc)
    {
        PlayerPrefs.SetInt("Daily_Enemy_kills", getDailyEnemy() + inc);
    }
    /// <summary>
    /// Each counter is zeroed by adding its own negation, e.g. 7 + (7 * -1) = 0, and the daily
    /// mission is marked not done.
    /// </summary>
    public static void resetDailyPrefs() // reset to 0 or default permanently
    {
        // Each getter runs before its setter, so the negation uses the value stored at this
        // moment.
        setDailySoldiers(getDailySoldiers() * -1 ) ;
        setDailyChiefs(getDailyChiefs() * -1 ) ;
        setDailyRangers(getDailyRangers() * -1 );
        setDailyEnemy(getDailyEnemy() * -1 );
        PlayerPrefs.SetString("Game_Daily_Mission", "NotDone");
    }


    // GAME TASKS
    public static int getGameChiefs()
    {
        return PlayerPrefs.GetInt("Game_Chiefs_kills");
    }
    /// <summary>
    /// Takes no argument and always adds exactly one to the stored count.
    /// </summary>
    public static void setGameChiefs()  // this it to set the global achivement after cond
    {
        PlayerPrefs.SetInt("Game_Chiefs_kills", getGameChiefs() + 1);
    }

    public static int getGameSoldiers()
    {
        return PlayerPrefs.GetInt("Game_Soldiers_kills");
    }
    public static void setGameSoldiers()
    {
        PlayerPrefs.SetInt("Game_Soldiers_kills", getGameSoldiers() + 1);
    }

    public static int getGameRangers()
    {
        return PlayerPrefs.GetInt("Game_Rangers_kills");
    }
    public static void setGameRangers()
    {
        PlayerPrefs.SetInt("Game_Rangers_kills", getGameRangers() + 1);
    }

    public static int getGameEnemy()
    {
        return PlayerPrefs.GetInt("Game_Enemy_kills");
    }
    public static void setGameEnemy()
    {
        PlayerPrefs.SetInt("Game_Enemy_kills", getGameEnemy() + 1);
    }

    // Game Contracts
    public static int getGameContracts()
    {
        return PlayerPrefs.GetInt("Game_Contracts");
    }
    /// <summary>
    /// Adds one to the contract count on each call.
    /// </summary>
    public static void setGameContracts()  // this it to set the global achivement after cond
    {
        PlayerPrefs.SetInt("Game_Contracts", getGameContracts() + 1);
    }

    // daily mission
    public static string getDailyMission()
    {
        return PlayerPrefs.GetString("Game_Daily_Mission");
    }
    /// <summary>
    /// Overwrites the flag with any string. resetDailyPrefs writes "NotDone" back.
    /// </summary>
    public static void setDailyMission(string value)  // this it to set the global achivement after cond
    {
        PlayerPrefs.SetString("Game_Daily_Mission", value);
    }

    //Fetch from the game
    public static int getTotalCash()
    {
        // total_cash, total_gold and curr_lvl are seeded and changed by GameController; these
        // getters only read them.
        return PlayerPrefs.GetInt("total_cash");
    }
    public static int getTotalGold()
    {
        return PlayerPrefs.GetInt("total_gold");
    }
    public static int getPlayerLevel()
    {
        return PlayerPrefs.GetInt("curr_lvl");
    }
}
