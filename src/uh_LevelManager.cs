/*
 * Tracks level progress: Awake keeps the first instance as Instance, reads the saved level (0 if
 * the key is missing) and zeroes ah_CollectItem's static task counter, so MissionCheck counts only
 * this load's tasks; EnemyDie reads total_target from GamePlayController on each call.
 */
using UnityEngine;

/// <summary>
/// Counts kills against the level's target and collected tasks against totalTasks, and ends the
/// level when either is reached.
/// </summary>
public class uh_LevelManager : MonoBehaviour
{
    public static uh_LevelManager Instance;
    public int currentLevel;
    public int totalTasks;
    int kills;

    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
        currentLevel = PlayerPrefs.GetInt("CurrentLevel");
        ah_CollectItem.taskCompleted = 0;
    }

    public void EnemyDie()
    {
        kills++;
        GamePlayController.Instance.UpdateProgressText(GamePlayController.Instance.total_target - kills);
        // The test is for equality only: with a target of 3, the third kill completes the level,
        // while a fourth gives -1 and does not complete it again.
        if (GamePlayController.Instance.total_target - kills == 0)
        {
            GamePlayController.Instance.LevelCompleted();
        }
    }

    public void AlertEnemeies()
    {
        foreach (ShipEnemy enemy in FindObjectsOfType<ShipEnemy>())
        {
            if (!enemy.Dead && !enemy.statusAlert())
            {
                enemy.CanAlert(true);
            }
        }
    }

    public void MissionCheck()
    {
        if (ah_CollectItem.taskCompleted == totalTasks)
        {
            GamePlayController.Instance.LevelCompleted();
        }
    }
}
