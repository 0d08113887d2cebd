/*
 * A loading screen whose levelName loads the named scene directly.
 */
using UnityEngine.SceneManagement;

public class IM_Loading : Loading
{
    public void levelName(string scene)
    {
        SceneManager.LoadScene(scene);
    }
}
