/*
 * Fills the profile name and picture for whichever login is active, then loads the player's stored
 * stats and writes them into UI texts found by tag. Values that are not ready yet are waited for
 * by coroutines that poll once per frame and then rerun the same method. SaveSugarData either
 * shows the record found by DatabaseManager's search or, when the found id differs from the login
 * id, creates a new record with 1000 sugars and zeroed stats. GetScore and SearchScore separately
 * read the scores child of the player's record and keep the last entry in static fields.
 */
using UnityEngine;
using System.Collections;
using Firebase.Database;
using Firebase.Extensions;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

public class FBPlayerInfo : MonoBehaviour
{  
    /// <summary>
    /// Holds the last list delivered to SearchScore's callback.
    /// </summary>
    List<Player> playerList = new List<Player>();

    /// <summary>
    /// Static, so other code can read the score and mind level of the last entry SearchScore read.
    /// </summary>
    public static int score;
    public static int mindLevel;

    /// <summary>
    /// Id used by GetScore, taken from whichever login flag is set at call time.
    /// </summary>
    string loginId;

    // Use this for initialization
    void Awake()
    {
        
        // Google is checked first, so it wins when both flags are set; with neither set, no name
        // or picture is filled in.
        if (DatabaseManager.sharedInstance.googleLoggedIn)
        {
            DealWithMenusGoogle(Social.localUser.authenticated);
        }
        else if (DatabaseManager.sharedInstance.fbLoggedIn)
        {
            DealWithMenus(FBManager.Instance.IsLoggedIn);
        }
        
        
        // Runs for every login state; with neither flag set, SaveSugarData does nothing.
        SaveSugarData();


    }

    /// <summary>
    /// Calls Search each frame until DatabaseManager reports the lookup finished, then reruns
    /// SaveSugarData so it can take the branch that reads the result.
    /// </summary>
    IEnumerator WaitForSearch()
    {
        while (!DatabaseManager.isSearched)
        {
            DatabaseManager.sharedInstance.Search();
            yield return null;
        }

        SaveSugarData();
    }



    void SaveSugarData()
    {

        if (DatabaseManager.sharedInstance.googleLoggedIn)
        {

            if (Social.localUser.id != null)
            {

                // Search is started before the flag is read; if the result is not in yet, the
                // polling coroutine starts and the loading screen covers the menu until the rerun
                // closes it.
                DatabaseManager.sharedInstance.Search();
                if (!DatabaseManager.isSearched)
                {
                    StartCoroutine(WaitForSearch());
                    LevelLoader.Instance.OpenLevelLoader();
                }
                else
                {
                    LevelLoader.Instance.CloseLevelLoader();
                    // A DatabaseId equal to the login id means the search found a stored record
                    // for this user; any other value sends the user down the new-player path.
                    if (DatabaseManager.DatabaseId == Social.localUser.id)
                    {
                        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("PlayerLevelText"))
                        {
                            obj.GetComponent<TMPro.TextMeshProUGUI>().text = DatabaseManager.playerLevel + string.Empty;
                        }
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("Sugars"))
                        {
                            text.GetComponent<TMPro.TextMeshProUGUI>().text = DatabaseManager.sugar + string.Empty;
                        }
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("GamePlayed"))
                        {
                            text.GetComponent<TMPro.TextMeshProUGUI>().text = DatabaseManager.gamePlayed + string.Empty;
                        }
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("AverageIQ"))
                        {

                            // averageIQ is divided by games played as a running sum: 250 over 2
                            // games shows 125, rounded to two decimals, and zero games shows 0
                            // rather than dividing by zero.
                            text.GetComponent<TMPro.TextMeshProUGUI>().text = (DatabaseManager.gamePlayed == 0 ? 0 : System.Math.Round(DatabaseManager.averageIQ / DatabaseManager.gamePlayed, 2)) + string.Empty;
                        }
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("AverageMemory"))
                        {

                            text.GetComponent<TMPro.TextMeshProUGUI>().text = (DatabaseManager.gamePlayed == 0 ? 0 : System.Math.Round(DatabaseManager.averageMemory / DatabaseManager.gamePlayed, 2)) + string.Empty;
                        }
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("OnePieceLeft"))
                        {

                            // Only this stat gets the " times" suffix; the new-player branch
                            // writes a bare 0.
                            text.GetComponent<TMPro.TextMeshProUGUI>().text = DatabaseManager.countOfOnePieceLeft + " times";
                        }

                    }
                    else
                    {
                        string googleUid = Social.localUser.id;
                        // New records start with 1000 sugars, and the static sugar field is set to
                        // match, so later rewards and purchases add to 1000.
                        Player newPlayer = new Player(googleUid, 1000);
                        DatabaseManager.sharedInstance.CreateNewPlayer(newPlayer, googleUid);
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("Sugars"))
                        {
                            text.GetComponent<TMPro.TextMeshProUGUI>().text = 1000 + string.Empty;

                        }
                        DatabaseManager.DatabaseId = Social.localUser.id;
                        DatabaseManager.sugar = 1000;


                        // Level, one-piece count and ability averages are all written as zero, and
                        // a zero high score is saved through GPGManager, a step the FB branch does
                        // not take.
                        DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, 0, 0);
                        GPGManager.Instance.SaveHighScore(0);
                        // FindGameObjectWithTag returns a single object, so only one
                        // PlayerLevelText is set here, unlike the loop used for stored players.
                        GameObject.FindGameObjectWithTag("PlayerLevelText").GetComponent<TMPro.TextMeshProUGUI>().text = 0 + string.Empty;


                        DatabaseManager.sharedInstance.WriteOnePieceCount(Social.localUser.id, 0);
                        DatabaseManager.sharedInstance.WritePlayerAverageAbility(Social.localUser.id, 0, 0);
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("OnePieceLeft"))
                        {

                            text.GetComponent<TMPro.TextMeshProUGUI>().text = 0 + string.Empty;

                        }

                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("GamePlayed"))
                        {
                            text.GetComponent<TMPro.TextMeshProUGUI>().text = 0 + string.Empty;
                        }
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("AverageIQ"))
                        {

                            text.GetComponent<TMPro.TextMeshProUGUI>().text = 0 + string.Empty;
                        }
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("AverageMemory"))
                        {

                            text.GetComponent<TMPro.TextMeshProUGUI>().text = 0 + string.Empty;
                        }
                    }
                }
            }
            else
            {
                // A null id means the platform has not supplied it yet; the coroutine waits and
                // then reruns this method.
                StartCoroutine(WaitForGoogleIDGoogle());
            }
        }
        else if (DatabaseManager.sharedInstance.fbLoggedIn)
        {
            // Same flow as the Google branch, keyed on FBId instead of the Social id.
            if (FBManager.Instance.FBId != null)
            {

                DatabaseManager.sharedInstance.Search();
                if (!DatabaseManager.isSearched)
                {
                    StartCoroutine(WaitForSearch());
                    LevelLoader.Instance.OpenLevelLoader();
                }
                else
                {
                    LevelLoader.Instance.CloseLevelLoader();
                    // A match means the search found this FB user's record; otherwise a new record
                    // is created with the same defaults as for Google.
                    if (DatabaseManager.DatabaseId == FBManager.Instance.FBId)
                    {
                        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("PlayerLevelText"))
                        {
                            obj.GetComponent<TMPro.TextMeshProUGUI>().text = DatabaseManager.playerLevel + string.Empty;
                        }
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("Sugars"))
                        {
                            text.GetComponent<TMPro.TextMeshProUGUI>().text = DatabaseManager.sugar + string.Empty;
                        }
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("GamePlayed"))
                        {
                            text.GetComponent<TMPro.TextMeshProUGUI>().text = DatabaseManager.gamePlayed + string.Empty;
                        }
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("AverageIQ"))
                        {

                            text.GetComponent<TMPro.TextMeshProUGUI>().text = (DatabaseManager.gamePlayed == 0 ? 0 : System.Math.Round(DatabaseManager.averageIQ / DatabaseManager.gamePlayed, 2)) + string.Empty;
                        }
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("AverageMemory"))
                        {

                            text.GetComponent<TMPro.TextMeshProUGUI>().text = (DatabaseManager.gamePlayed == 0 ? 0 : System.Math.Round(DatabaseManager.averageMemory / DatabaseManager.gamePlayed, 2)) + string.Empty;
                        }
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("OnePieceLeft"))
                        {

                            text.GetComponent<TMPro.TextMeshProUGUI>().text = DatabaseManager.countOfOnePieceLeft + " times";
                        }

                    }
                    else
                    {
                        string newUid = FBManager.Instance.FBId;
                        Player newPlayer = new Player(newUid, 1000);
                        DatabaseManager.sharedInstance.CreateNewPlayer(newPlayer, newUid);
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("Sugars"))
                        {
                            text.GetComponent<TMPro.TextMeshProUGUI>().text = 1000 + string.Empty;

                        }
                        DatabaseManager.DatabaseId = FBManager.Instance.FBId;
                        DatabaseManager.sugar = 1000;


                        // Writes the zero level but saves no high score, unlike the Google branch.
                        DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, 0, 0);
                        GameObject.FindGameObjectWithTag("PlayerLevelText").GetComponent<TMPro.TextMeshProUGUI>().text = 0 + string.Empty;


                        DatabaseManager.sharedInstance.WriteOnePieceCount(FBManager.Instance.FBId, 0);
                        DatabaseManager.sharedInstance.WritePlayerAverageAbility(FBManager.Instance.FBId, 0, 0);
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("OnePieceLeft"))
                        {

                            text.GetComponent<TMPro.TextMeshProUGUI>().text = 0 + string.Empty;

                        }

                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("GamePlayed"))
                        {
                            text.GetComponent<TMPro.TextMeshProUGUI>().text = 0 + string.Empty;
                        }
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("AverageIQ"))
                        {

                            text.GetComponent<TMPro.TextMeshProUGUI>().text = 0 + string.Empty;
                        }
                        foreach (GameObject text in GameObject.FindGameObjectsWithTag("AverageMemory"))
                        {

                            text.GetComponent<TMPro.TextMeshProUGUI>().text = 0 + string.Empty;
                        }
                    }
                }
            }
            else
            {
                StartCoroutine(WaitForFBID());
            }
        }
    }

    /// <summary>
    /// Writes the FB profile name into every FBPlayerName text and the picture into every
    /// FBPlayerIcon. Each value still null is waited for on its own, and each wait reruns the whole
    /// method, so a value already shown is written again.
    /// </summary>
    void DealWithMenus(bool isLoggedIn)
    {
        if (isLoggedIn)
        {
            if (FBManager.Instance.ProfileName != null)
            {
                foreach (GameObject text in  GameObject.FindGameObjectsWithTag("FBPlayerName"))
                {
                    text.GetComponent<TMPro.TextMeshProUGUI>().text = FBManager.Instance.ProfileName;
                }
            }
            else
            {
                StartCoroutine(WaitForProfileName());
            }

            if (FBManager.Instance.ProfilePic != null)
            {
                foreach (GameObject image in GameObject.FindGameObjectsWithTag("FBPlayerIcon"))
                {
                    // Adds an Image when the icon object has none, so the sprite assignment below
                    // always has a component.
                    if (image.GetComponent<Image>() == null)
                    {
                        image.AddComponent<Image>();
                    }
                    Image temp = image.GetComponent<Image>();
                    temp.sprite = FBManager.Instance.ProfilePic;
                }
            }
            else
            {
                StartCoroutine(WaitForProfilePic());
            }

        }
    }

    /// <summary>
    /// Google version using Social.localUser's name and texture; the picture goes through a
    /// RawImage because it is a texture, not a sprite.
    /// </summary>
    public void DealWithMenusGoogle(bool isLoggedIn)
    {
        if (isLoggedIn)
        {

            if (Social.localUser.userName != null)
            {
                foreach (GameObject text in  GameObject.FindGameObjectsWithTag("FBPlayerName"))
                {
                    text.GetComponent<TMPro.TextMeshProUGUI>().text = Social.localUser.userName;
                }
            }
            else
            {
                StartCoroutine(WaitForProfileNameGoogle());
            }



            // A null image means the avatar has not loaded yet, so the icons are filled later by
            // the polling coroutine.
            if (Social.localUser.image != null)
            {
                foreach (GameObject image in GameObject.FindGameObjectsWithTag("FBPlayerIcon"))
                {
                    if (image.GetComponent<RawImage>() == null)
                    {
                        image.AddComponent<RawImage>();
                    }
                    RawImage temp = image.GetComponent<RawImage>();
                    temp.texture = Social.localUser.image;
                }
            }
            else
            {
                StartCoroutine(WaitForProfilePicGoogle());
            }
        }
    }
    /// <summary>
    /// Polls once per frame until the platform supplies an id, with no time limit, then reruns
    /// SaveSugarData.
    /// </summary>
    IEnumerator WaitForGoogleIDGoogle()
    {
        while (Social.localUser.id == null)
        {
            yield return null;
        }

        SaveSugarData();
    }
    /// <summary>
    /// Both Google waits rerun DealWithMenusGoogle with the current authenticated state, so a user
    /// who is no longer authenticated gets no update.
    /// </summary>
    IEnumerator WaitForProfileNameGoogle()
    {
        while (Social.localUser.userName == null)
        {
            yield return null;
        }

        DealWithMenusGoogle(Social.localUser.authenticated);
    }
    IEnumerator WaitForProfilePicGoogle()
    {
        while (Social.localUser.image == null)
        {
            yield return null;
        }

        DealWithMenusGoogle(Social.localUser.authenticated);
    }



    /// <summary>
    /// Reads every child under scores in the player's record, builds a Player from each child's
    /// dictionary and passes the list to completionBlock on the main thread. A faulted or cancelled
    /// read only logs, and completionBlock is then never called.
    /// </summary>
    public void GetScore(System.Action<List<Player>> completionBlock)
    {

        List<Player> tmpList = new List<Player>();

        if (DatabaseManager.sharedInstance.fbLoggedIn)
        {
            loginId = FBManager.Instance.FBId;
        }
        else if (DatabaseManager.sharedInstance.googleLoggedIn)
        {
            loginId = Social.localUser.id;
        }
        // loginId keeps its previous value when neither login flag is set.
        Router.PlayerWithUID(loginId).Child("scores").GetValueAsync().ContinueWithOnMainThread(task =>
        {
            if (task.IsFaulted || task.IsCanceled)
            {
                Debug.LogError("GetValueAsync encountered an error: " + task.Exception);
                return;
            }

            DataSnapshot obj = task.Result;
            foreach (DataSnapshot _obj in obj.Children)
            {
                // Each child must hold a dictionary value; any other shape makes this cast throw.
                Dictionary<string, object> dictUser = (Dictionary<string, object>)_obj.Value;
                Player tmpPlayer = new Player(dictUser);
                tmpList.Add(tmpPlayer);
            }


            completionBlock(tmpList);


        });




    }
    /// <summary>
    /// When the FB login is active but has no id yet, waits for it and calls itself again;
    /// otherwise reads the scores.
    /// </summary>
    public void SearchScore()
    {
        if (DatabaseManager.sharedInstance.fbLoggedIn && FBManager.Instance.FBId == null)
        {
            StartCoroutine(WaitForFBIDScore());
        }
        else
        {
            GetScore((List<Player> result) =>
            {
                playerList = result;
                // Each entry overwrites the statics, so with entries (10, 1) then (30, 2) score
                // ends at 30 and mindLevel at 2; an empty list leaves both unchanged.
                foreach (Player scoreEntry in playerList)
                {
                    score = scoreEntry.score;
                    mindLevel = scoreEntry.mindLevel;
                    Debug.Log("Score:" + score + " Mind Level" + mindLevel);

                }
            });
        }
    }

    /// <summary>
    /// Polls once per frame until FBManager has an id, then reruns SaveSugarData.
    /// </summary>
    IEnumerator WaitForFBID()
    {
        while (FBManager.Instance.FBId == null)
        {
            yield return null;
        }

        SaveSugarData();
    }
    /// <summary>
    /// Same wait as above, but resumes SearchScore instead.
    /// </summary>
    IEnumerator WaitForFBIDScore()
    {
        while (FBManager.Instance.FBId == null)
        {
            yield return null;
        }

        SearchScore();
    }
    /// <summary>
    /// Both FB waits rerun DealWithMenus with the current login state, which rewrites the name and
    /// the picture together.
    /// </summary>
    IEnumerator WaitForProfileName()
    {
        while (FBManager.Instance.ProfileName == null)
        {
            yield return null;
        }

        DealWithMenus(FBManager.Instance.IsLoggedIn);
    }
    IEnumerator WaitForProfilePic()
    {
        while (FBManager.Instance.ProfilePic == null)
        {
            yield return null;
        }

        DealWithMenus(FBManager.Instance.IsLoggedIn);
    }
}
