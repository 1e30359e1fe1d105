/*
 * Backs the game-over screen's buttons. Navigation methods open LevelLoader's loader and then load
 * a named scene, while the two restart methods reload the active scene directly through
 * SceneManager. Sharing runs as a coroutine that saves the screen as a PNG and, outside the
 * editor, passes it to an Android send intent.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour {

    private bool isProcessing;
    public float startX, startY;
    public int valueX, valueY;

    /// <summary>
    /// isProcessing ignores further taps while a capture is running; the coroutine clears it when
    /// done.
    /// </summary>
    public void shareScreenshot()
    {
        if (!isProcessing)
        {
            
            StartCoroutine(captureScreenshot());
        }
    }

    public void OpenLogin()
    {
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Login");
    }

   public IEnumerator captureScreenshot()
    {
        isProcessing = true;
        // ReadPixels copies from the current render target, so the capture waits until this frame
        // has finished rendering.
        yield return new WaitForEndOfFrame();
        // RGB24 keeps no alpha channel; the texture is only needed until EncodeToPNG and is
        // destroyed right after to free its memory.
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();
        byte[] dataToSave = screenTexture.EncodeToPNG();
        Destroy(screenTexture);
        // Every capture uses the same file name, so the previous screenshot is overwritten.
        string destination = Path.Combine(Application.persistentDataPath, "Screenshot.png");
        File.WriteAllBytes(destination, dataToSave);

        // Builds an ACTION_SEND intent carrying the PNG as a file URI with type image/png and
        // starts it from Unity's current activity.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
        isProcessing = false;
    }
	public void GotoFBMenu(){
            LevelLoader.Instance.OpenLevelLoader();
            LevelLoader.Instance.LoadLevel("FBMainMenu");
   
    }
    public void RestartGame()
        {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

    public void GotoStagesMenu()
    {
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("StagesMenu");
    }


    public void OpenStage2()
    {
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Stage2");
    }
    public void OpenStage3()
    {
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Stage3");
    }
    public void OpenStage4()
    {
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Stage4");
    }
    public void OpenStage5()
    {
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Stage5");
    }

    /// <summary>
    /// The scene is reloaded right after ShowInterstitialAd returns.
    /// </summary>
    public void OfflineRestartGame()
    {
        Singleton<AdsManager>.s_Instance.ShowInterstitialAd();
       
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);  
    }

}
