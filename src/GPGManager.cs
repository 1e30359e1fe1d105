/*
 * Wraps Google Play Games sign-in, leaderboard and achievement calls for the rest of the game.
 * Start configures and activates the Play Games platform, so the other methods depend on it having
 * run, and the constructor publishes the object as Instance. Login opens the level loader and,
 * when the network is reachable, authenticates; on success it marks Google as the active login in
 * DatabaseManager and loads the FBMainMenu scene. SaveAcheivement turns a player level into one or
 * more achievement increments.
 */
using GooglePlayGames;
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;
public class GPGManager : MonoBehaviour
{
    public static GPGManager Instance;
    static System.Action<bool> qq;
    static System.Action<bool> qr;
    static System.Action<bool> qs;
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this);
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }
    public GPGManager()
    {
        Instance = this;
    }
    public void Login()
    {
        
        LevelLoader.Instance.OpenLevelLoader();
        // When offline, the method returns after opening the level loader and never tries to
        // authenticate.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            
            return;
        }
        Social.localUser.Authenticate((success) =>
        {
            
            if (success)
            {
                DatabaseManager.sharedInstance.googleLoggedIn = true;
                // Clearing fbLoggedIn makes Google's id the one the reward handler uses, since
                // that handler checks Facebook first.
                DatabaseManager.sharedInstance.fbLoggedIn = false;
                
                LevelLoader.Instance.LoadLevel("FBMainMenu");
            }
        });
    }

    public void ShowLeaderboard()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");
    }
    public void SaveHighScore(int highScore)
    {
        // Only success is logged; a failed report is silent.
        PlayGamesPlatform.Instance.ReportScore(highScore, "LEADERBOARD_ID", (success) =>
        {
            if (success)
            {
                Debug.Log("score save");
            }
        });
    }

    public void ShowAcheivement()
    {
        Social.ShowAchievementsUI();
    }

    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
    }

    /// <summary>
    /// Each threshold is tested on its own, so several achievements can be raised at once: level 60
    /// increments ids 1 and 2, and level 3000 increments ids 1, 2, 4 and 5, each by points.
    /// </summary>
    public void SaveAcheivement(int points, int playerLevel)
    {
        if (playerLevel > 0)
        {
            AcheivementQuery("ACHIEVEMENT_ID_1", points);
            
            
        }
        if (playerLevel >= 50)
        {
            AcheivementQuery("ACHIEVEMENT_ID_2", points);
        }
        if (playerLevel >= 5000)
        {
            AcheivementQuery("ACHIEVEMENT_ID_3", points);
        }
        if (playerLevel >= 1000)
        {
            AcheivementQuery("ACHIEVEMENT_ID_4", points);
        }
        if (playerLevel >= 2500)
        {
            AcheivementQuery("ACHIEVEMENT_ID_5", points);
        }
    }

    void AcheivementQuery(string id, int points)
    {
        PlayGamesPlatform.Instance.IncrementAchievement(id, points, (success) =>
        {
            if (success)
            {
                
                Debug.Log("score save");
            }
        });
    }
}
