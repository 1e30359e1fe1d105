/*
 * Toggles a popup and opens help videos: each Open method hands one fixed web address to
 * Application.OpenURL, which leaves the game for the device's browser or video app, and nothing
 * here waits for or checks the outcome. The stage methods pair one to one with stages 1 to 5.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class YoutubeVideo : MonoBehaviour
{


    public GameObject popUp;


    /// <summary>
    /// This only activates popUp; the video methods work whether or not it is shown.
    /// </summary>
    public void OpenPopUp()
    {
        popUp.SetActive(true); 
    }

    public void ClosePopUp()
    {
        popUp.SetActive(false); 
    }
    public void OpenLoginVideo()
    {
        Application.OpenURL("https://www.youtube.com/watch?v=P_aN_PL66dk");
    }

    public void OpenFbMenu()
    {
        Application.OpenURL("https://www.youtube.com/watch?v=VgLSISilMSs");
    }

    public void OpenBoard()
    {
        Application.OpenURL("https://www.youtube.com/watch?v=Hlk1NgVpOzc");
    }
    public void OpenStages()
    {
        Application.OpenURL("https://www.youtube.com/watch?v=j3e5b4c-2BQ");
    }
    public void OpenStage1()
    {
        Application.OpenURL("https://www.youtube.com/watch?v=UDGUYC1O8vE");
    }

    public void OpenStage2()
    {
        Application.OpenURL("https://www.youtube.com/watch?v=AbnSpliLU1k");
    }

    public void OpenStage3()
    {
        Application.OpenURL("https://www.youtube.com/watch?v=84DjSUZY53Q");
    }

    public void OpenStage4()
    {
        Application.OpenURL("https://www.youtube.com/watch?v=e7arXxU7aQ4");
    }

    public void OpenStage5()
    {
        Application.OpenURL("https://www.youtube.com/watch?v=kfliOmFV5wc");
    }
}
