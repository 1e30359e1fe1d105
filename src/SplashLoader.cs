/*
 * Picks the first scene at startup: only the stored string "yes" under TestPassed leads to Login,
 * and anything else, including a missing key, leads to Tutorial. A coroutine then shows the
 * loading screen and moves the slider each frame until the load is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class SplashLoader : MonoBehaviour
{

    public GameObject loadingScreen;
    public Slider slider;

    void Start()
    {
        if (PlayerPrefs.GetString("TestPassed") == "yes")
        {
            LoadLevel("Login");
        }
        else
        {
            LoadLevel("Tutorial");
        }
    }

    public void LoadLevel(string sceneName)
    {
        StartCoroutine(LoadAsynchronously(sceneName));
    }

    IEnumerator LoadAsynchronously(string sceneName)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);


        loadingScreen.SetActive(true);

        while (!operation.isDone)
        {
            // Unity reports load progress only up to 0.9 before activation, so dividing by 0.9
            // fills the bar; for example, 0.45 shows as 0.5.
            float progress = Mathf.Clamp01(operation.progress / .9f);

            slider.value = progress;

            yield return null;
        }
    }
}
