/*
 * Opening freezes time and shows the popup, and every exit restores a time scale of 1 first, since
 * Time.timeScale is global and survives scene loads. Menu exits go through LevelLoader, so a
 * loading screen covers the asynchronous load, while replay and Login load at once without one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseGameModal : MonoBehaviour
{
    public static PauseGameModal Instance;

    public GameObject popup;

    public PauseGameModal()
    {
        Instance = this;
    }

    public void OpenPauseGameModal()
    {
        Time.timeScale = 0;
        popup.SetActive(true);
    }
    public void ResumeGame()
    {
        popup.SetActive(false);
        Time.timeScale = 1;

    }
    public void PlayAgain()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void GotoFBMenu()
    {
        Time.timeScale = 1;
        // The screen is opened here as well as inside LoadLevel, so it is visible before the
        // coroutine starts.
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("FBMainMenu");
    }
    public void GotoStagesMenu()
    {
        Time.timeScale = 1;
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("StagesMenu");
    }
    
    public void GotoLoginMenu()
    {
        Time.timeScale = 1;
            SceneManager.LoadScene("Login");
    }
}
