/*
 * Drives the Facebook login button: Awake makes sure the shared FBManager has started SDK
 * initialization, and FBLogin asks for read permissions and passes the outcome to AuthCallBack. A
 * successful login marks FBManager as logged in, starts its profile requests and then loads the
 * FBMainMenu scene, while an error shows the no-connection popup instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.SceneManagement;

public class FBHolder : MonoBehaviour
{
    public GameObject DialogUserName;
    public GameObject DialogProilePicture;
    private void Awake()
    {
        FBManager.Instance.FBInit();
    }
    public void FBLogin()
    {
        // These flags are set before the dialog answers, so they stay set even when the login then
        // fails or is cancelled.
        DatabaseManager.sharedInstance.googleLoggedIn = false;
        DatabaseManager.sharedInstance.fbLoggedIn = true;

        var permissions = new List<string>() { "public_profile", "user_friends" };
        FB.LogInWithReadPermissions(permissions, AuthCallBack);
    }
    void AuthCallBack(IResult result)
    {
        if (result.Error != null)
        {
            NoInternetConnection.Instance.ShowNoInternetConnectionPopUp();
            Debug.Log(result.Error);
        }
        else
        {
            // A result without an error can still leave FB.IsLoggedIn false, as with a cancelled
            // dialog, and then only the log line runs.
            if (FB.IsLoggedIn)
            {
                FBManager.Instance.IsLoggedIn = true;
                FBManager.Instance.GetProfile();
                // GetProfile only starts asynchronous requests, so the scene load begins before
                // any profile data has arrived.
                LevelLoader.Instance.OpenLevelLoader();
                LevelLoader.Instance.LoadLevel("FBMainMenu");
            }
            else
            {
                Debug.Log("FB is logged out");
            }
        }
    }
}
