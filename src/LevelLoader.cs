/*
 * Controls a loading screen with a progress slider. The screen can be shown or hidden directly, or
 * LoadLevel starts an asynchronous scene load that shows the screen and updates the slider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class LevelLoader : MonoBehaviour
{
    public GameObject loadingScreen;

    public Slider slider;

    public static LevelLoader Instance ;

    public LevelLoader()
    {
        Instance = this;
    }

    public void OpenLevelLoader()
    {
        loadingScreen.SetActive(true);
    }
    public void CloseLevelLoader()
    {
        loadingScreen.SetActive(false);
    }


    public void LoadLevel(string sceneName)
    {
        StartCoroutine(LoadAsynchronously(sceneName));
    }

    IEnumerator LoadAsynchronously(string sceneName)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);

        loadingScreen.SetActive(true);

        // The slider is updated only while the load is unfinished and DatabaseManager has not
        // finished its search; once either holds, the loop ends.
        while (!operation.isDone && !DatabaseManager.isSearched)
        {
            // Unity's load progress stops at 0.9 until the scene activates, so dividing by 0.9
            // maps it onto 0 to 1; a progress of 0.45 fills the slider halfway.
            float progress = Mathf.Clamp01(operation.progress / .9f);
            slider.value = progress;

            yield return null;
        }
    }
}
