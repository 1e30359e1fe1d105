/*
 * Signs into Firebase with a Facebook credential and, on success, loads the FBMainMenu scene and
 * reads the signed-in user's name, photo URL and id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using Firebase;
using Firebase.Auth;
using Firebase.Extensions;

public class FirebaseFBLogin : MonoBehaviour
{
    Firebase.Auth.FirebaseAuth auth;

    private void Awake()
    {
        // DefaultInstance is bound to the default Firebase app, and auth must be set here before
        // FBLogin runs.
        auth = Firebase.Auth.FirebaseAuth.DefaultInstance;
    }
    public void FBLogin()
    {
        string token = Facebook.Unity.LoginResult.AccessTokenKey;
        Credential credential = FacebookAuthProvider.GetCredential(token);
        // ContinueWithOnMainThread runs the continuation on Unity's main thread, where
        // SceneManager calls must happen; cancellation is checked before faults, and either case
        // returns without loading the scene.
        auth.SignInWithCredentialAsync(credential).ContinueWithOnMainThread(task => {
            if (task.IsCanceled)
            {
                Debug.LogError("SignInWithCredentialAsync was canceled.");
                return;
            }
            if (task.IsFaulted)
            {
                Debug.LogError("SignInWithCredentialAsync encountered an error: " + task.Exception);
                return;
            }

            Firebase.Auth.FirebaseUser newUser = task.Result;
            Debug.LogFormat("User signed in successfully: {0} ({1})",
                newUser.DisplayName, newUser.UserId);

            // LoadScene takes effect at the end of the frame, so GetProfile still runs on this
            // object in the same frame.
            SceneManager.LoadScene("FBMainMenu");
            GetProfile();
        });
    }

    public void GetProfile()
    {
        // CurrentUser is null when no one is signed in, and then nothing is read.
        Firebase.Auth.FirebaseUser user = auth.CurrentUser;
        if (user != null)
        {
            string name = user.DisplayName;
            System.Uri photo_url = user.PhotoUrl;
            // The user's Id, unique to the Firebase project.
            string uid = user.UserId;
        }
    }

}
