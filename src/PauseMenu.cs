/*
 * Pause buttons that each reset Time.timeScale to 1 before calling GamePlayController; resume also
 * clears the pause status and destroys this menu.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    public static bool isShowRemoveAds;

    public void resume()
    {
        Time.timeScale = 1;
        GamePlayController.Instance.setPauseStatus(false);
        Destroy(gameObject);
    }

    public void replay()
    {
        Time.timeScale = 1;
        GamePlayController.Instance.pauseButtonsAction("replay");
    }

    public void main()
    {
        Time.timeScale = 1;
        GamePlayController.Instance.pauseButtonsAction("main");
    }
}
