/*
 * Opening freezes time and resume unfreezes it. Restart and Login reset the time scale to 1 before
 * loading a scene, since Time.timeScale is global and a zero value would carry into the next
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OfflinePause : MonoBehaviour
{
    public static OfflinePause Instance;

    public GameObject popup;

    public OfflinePause()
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

    public void GotoLoginMenu()
    {

        Time.timeScale = 1;            
        SceneManager.LoadScene("Login");
        // The banner is destroyed after the load call; LoadScene finishes at the end of the frame,
        // so this call still runs.
        Singleton<AdsManager>.s_Instance.DestroyBannerAd();
    }

}
