/*
 * Reads and writes player records under the players node of the Firebase Realtime Database and
 * keeps the signed-in player's values in static properties for other scripts. Writes build a
 * Player holding only the fields to change and send its partial map with UpdateChildrenAsync to
 * players/uid, while CreateNewPlayer replaces a whole record. Each read downloads the entire
 * players node and scans its children for a matching fbId. It then copies values into the statics,
 * or, for GetFriends, into a sorted list. Some reads also raise a flag such as isSearched for
 * callers to poll. The id matched depends on fbLoggedIn and googleLoggedIn, so FBLoginClick or
 * GoogleLoginClick must run before a read.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase;
using Firebase.Database;
using Firebase.Extensions;
using Firebase.Unity.Editor;
using Facebook;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using Facebook.Unity;

public class DatabaseManager : MonoBehaviour {

    public static DatabaseManager sharedInstance = null;

    public static string DatabaseId;
    /// <summary>
    /// Cached values of the signed-in player's record, filled by the read callbacks; sugar is also
    /// changed at once by GameSugar before its database write completes.
    /// </summary>
    public static int sugar { get; set; }
    public static int playerLevel { get; set; }
    public static int friendplayerLevel { get; set; }
    public static int friendplayergameplayed { get; set; }
    public static double FriendTotalIQ { get; set; }
    public static double FriendTotalMemory { get; set; }
    public static int FriendCountOfOnePieceLeft { get; set; }
    public static double playerAbilities { get; set; }
    public static int gamePlayed { get; set; }
    public static double averageIQ { get; set; }
    public static double averageMemory { get; set; }
    public static int countOfOnePieceLeft { get; set; }
    /// <summary>
    /// GetPlayers sets it true when its fetch completes, match or not, including for an empty
    /// players node; a failed fetch leaves it unchanged.
    /// </summary>
    public static bool isSearched;
    public static bool isNotSearched;

    /// <summary>
    /// GetFriends clears it when its result arrives and sets it again as soon as the scan handles a
    /// record, so an empty players node leaves it false.
    /// </summary>
    public static bool isSearchedFriends;
    public static bool isSearchedAbility;

    /// <summary>
    /// Which login is active; the read methods and GameSugar check fbLoggedIn first, so if both are
    /// true the Facebook id is used.
    /// </summary>
    public bool googleLoggedIn;
    public bool fbLoggedIn;

    /// <summary>
    /// Id the last read matched against; with neither login flag set it keeps its previous value,
    /// null at first, and then no record matches.
    /// </summary>
    private string loginId;

    private List<SortFriendList> list = new List<SortFriendList>();
    private List<Player> playerList = new List<Player>();

    /// <summary>
    /// The first instance to wake claims sharedInstance and a later copy destroys its own game
    /// object; the editor database URL is then set on the default Firebase app, before any database
    /// reference is made.
    /// </summary>
    private void Awake()
    {
        //check if instance already exists
        if (sharedInstance == null)
        {
            //if not, set instance to this
            sharedInstance = this;
        }
        //if instance already exists and it's not this:
        else if (sharedInstance != this)
        {
            //then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a DatabaseManager.
            Destroy(gameObject);
        }
        //sets this to not be destroyed when reloading scene
        DontDestroyOnLoad(gameObject);

        // Set this before calling into the realtime database.
        FirebaseApp app = FirebaseApp.DefaultInstance;
        FirebaseEditorExtensions.SetEditorDatabaseUrl(app, "https://sample-project.firebaseio.example/");
    }

  
    /// <summary>
    /// JsonUtility writes every public field of player, so SetRawJsonValueAsync replaces the whole
    /// record at players/uid and fields left unset are stored with their default values; nothing
    /// here waits for or checks the write.
    /// </summary>
    public void CreateNewPlayer(Player player, string uid)
    {
       // writes all player data to the database
       string json = JsonUtility.ToJson(player);
       Router.PlayerWithUID(uid).SetRawJsonValueAsync(json);
    }

    public void WriteNewScore(string userId, int score, int mindLevel)
    {
        // Create new entry at /players/$userid/scores/$scoreid
        string key = Router.GetBaseRef().Child("scores").Push().Key;
        Player player = new Player(userId, score, mindLevel);
        Dictionary<string, object> playerValues = player.ToDictionary();

        Dictionary<string, object> childUpdates = new Dictionary<string, object>();

        // A slash path inside an UpdateChildrenAsync map writes only that nested location, so the
        // player's other children stay as they are; key K, score 40 and mindLevel 3 set
        // players/userId/scores/K to {score: 40, mindLevel: 3}.
        childUpdates["/scores/" + key] = playerValues;

        Router.PlayerWithUID(userId).UpdateChildrenAsync(childUpdates);

    }

    public void WritePlayerLevel(string userId, double playerAbilities, int playerLevel)
    { 
        // The (double, int) argument types pick the constructor that fills playerAbilities and
        // playerLevel; only those two children of players/userId change.
        Player player = new Player(playerAbilities,playerLevel);
        Dictionary<string, object> childUpdates = player.ToDictionaryPlayerLevel();

        Router.PlayerWithUID(userId).UpdateChildrenAsync(childUpdates);

    }
    public void WritePlayerAverageAbility(string userId, double averageIQ, double averageMemory)
    {
        Player player = new Player(averageIQ, averageMemory);
        Dictionary<string, object> childUpdates = player.ToDictionaryPlayerAverageAbility();

        Router.PlayerWithUID(userId).UpdateChildrenAsync(childUpdates);

    }

    public void WriteOnePieceCount(string userId, int countOfOnePieceLeft)
    {
        // The second argument is not read; it only makes the call pick Player(int, int) instead of
        // Player(int gamePlayed).
        Player player = new Player(countOfOnePieceLeft, 0);
        Dictionary<string, object> childUpdates = player.ToDictionaryOnePiece();

        Router.PlayerWithUID(userId).UpdateChildrenAsync(childUpdates);

    }
    public void WriteGamePlayed(string userId, int gameNo)
    {
        Player player = new Player(gameNo);
        Dictionary<string, object> childUpdates = player.ToDictionaryGamePlayed();

        Router.PlayerWithUID(userId).UpdateChildrenAsync(childUpdates);

    }

    /// <summary>
    /// Fetches every player record, since there is no query, and copies the one whose fbId equals
    /// the login id into the statics.
    /// </summary>
    public void GetPlayers()
    {
        if(fbLoggedIn == true)
        {
            loginId = FBManager.Instance.FBId;
        }
        else if(googleLoggedIn == true)
        {
            loginId = Social.localUser.id;
        }
        // ContinueWithOnMainThread runs the callback on Unity's main thread, so it may set statics
        // that game scripts read during their updates.
        Router.Player().GetValueAsync().ContinueWithOnMainThread(task =>
        {
            // On failure or cancellation only the error is logged; the cached values and
            // isSearched keep what they had.
            if (task.IsFaulted || task.IsCanceled)
            {
                Debug.LogError("GetValueAsync encountered an error: " + task.Exception);
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;
                foreach (DataSnapshot childSnapshot in snapshot.Children)
                {
                    // string.Empty is not read; it picks the constructor that reads all eight
                    // fields, so a record missing any of those keys throws here and ends the scan.
                    Player player = new Player((IDictionary<string, object>)childSnapshot.Value, string.Empty);
                    if (loginId == player.fbId)
                    {
                        // This finds the Id of the currently login player in firebase database
                        //by matching the login id of the facebook/ google play login
                        DatabaseId = player.fbId;
                        sugar = player.sugars;
                        playerLevel = player.playerLevel;
                        playerAbilities = player.playerAbilities;
                        gamePlayed = player.gamePlayed;
                        averageIQ = player.averageIQ;
                        averageMemory = player.averageMemory;
                        countOfOnePieceLeft = player.countOfOnePieceLeft;
                        isSearched = true;


                        break;
                    }
                    else
                    {
                        isSearched = true;
                    }
                }
                // Set after the loop too, so an empty players node still reports the search as
                // finished.
                isSearched = true;
            }
        });
    }

    public void GoogleLoginClick(bool googleLoggedIn)
    {
        this.googleLoggedIn = googleLoggedIn;
    }

    public void FBLoginClick(bool fbLoggedIn)
    {
        this.fbLoggedIn = fbLoggedIn;
    }

    /// <summary>
    /// Finds friendId's record and adds the given name and picture with that record's playerLevel
    /// to list; each call adds at most one entry, as the scan stops at the first match.
    /// </summary>
    public void GetFriends(string friendId, string friendName, Texture friendPic)
    {
        var data = new SortFriendList();
        Router.Player().GetValueAsync().ContinueWithOnMainThread(task =>
        {
            if (task.IsFaulted || task.IsCanceled)
            {
                Debug.LogError("GetValueAsync encountered an error: " + task.Exception);
            }
            else if (task.IsCompleted)
            {
                isSearchedFriends = false;

                DataSnapshot childSnapshotFriend = task.Result;

                // This finds the friends of a player in the fetched array which has all friends
                foreach (DataSnapshot childSnapshot in childSnapshotFriend.Children)
                {
                    Player player = new Player((IDictionary<string, object>)childSnapshot.Value, string.Empty);
                    
                    if (friendId == player.fbId)
                    {
                        // This lines are for sorting the friend list according to their playerLevel 
                        data.frdname = friendName;
                        data.frdPic = friendPic;
                        data.frdPlayerLevel = Convert.ToInt32(player.playerLevel);
                        list.Add(data);
                        // Sorts after every add, highest level first, because callbacks from
                        // separate calls can finish in any order; levels 3, 7 and 5 become 7, 5,
                        // 3.
                        list.Sort((s1, s2) => s2.frdPlayerLevel.CompareTo(s1.frdPlayerLevel));

                        // This case is done to have all the fetched friend data before putting it 
                        // into the screen, otherwise we will get half written values in UI
                        if (FBManager.Instance.friendList.Count + 1 == list.Count)
                        {
                            // GameObject.Find only returns active objects, so this expects the
                            // progress circle to still be shown.
                            GameObject.Find("ProgressCircle1").SetActive(false);
                            // Each sorted entry calls GetFBFriends and is then written into the
                            // shared static name, image and level fields, in highest-level-first
                            // order.
                            foreach (SortFriendList person in list)
                            {
                                FacebookAcheivements.Instance.GetFBFriends();
                                
                                        // All the sorted array is putting into the UI
                                        FacebookAcheivements.FriendNameText.text = person.frdname;
                                        FacebookAcheivements.FriendImage.texture = person.frdPic;
                                        FacebookAcheivements.FriendLevelText.text = person.frdPlayerLevel + string.Empty;
                            }
                            list.Clear();
                        }
                        isSearchedFriends = true;
                        break;

                    }
                    else
                    {
                        isSearchedFriends = true;
                    }

                }
            }
        });
    }

    /// <summary>
    /// Matches on the login id, the same way GetOnePieceCount does, and writes countOfOnePieceLeft;
    /// it raises no completion flag, so callers can only see the value change.
    /// </summary>
    public void GetOnePieceCountFriend()
    {
        if (fbLoggedIn == true)
        {
            loginId = FBManager.Instance.FBId;
        }
        else if (googleLoggedIn == true)
        {
            loginId = Social.localUser.id;
        }
        Router.Player().GetValueAsync().ContinueWithOnMainThread(task =>
        {
            if (task.IsFaulted || task.IsCanceled)
            {
                Debug.LogError("GetValueAsync encountered an error: " + task.Exception);
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;
                foreach (DataSnapshot childSnapshot in snapshot.Children)
                {
                    // The int 0 picks the constructor that reads only fbId and
                    // countOfOnePieceLeft, so records need just those two keys.
                    Player player = new Player((IDictionary<string, object>)childSnapshot.Value, 0);
                    if (loginId == player.fbId)
                    {
                        countOfOnePieceLeft = player.countOfOnePieceLeft;
                        break;
                    }
                }
            }
        });
    }

    /// <summary>
    /// Same lookup as GetPlayersAverageAbility: isSearchedAbility turns true after the first record
    /// is scanned, match or not, but an empty players node never sets it.
    /// </summary>
    public void GetPlayersAverageAbilityFriend()
    {
        if (fbLoggedIn == true)
        {
            loginId = FBManager.Instance.FBId;
        }
        else if (googleLoggedIn == true)
        {
            loginId = Social.localUser.id;
        }
        Router.Player().GetValueAsync().ContinueWithOnMainThread(task =>
        {
            if (task.IsFaulted || task.IsCanceled)
            {
                Debug.LogError("GetValueAsync encountered an error: " + task.Exception);
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;
                foreach (DataSnapshot childSnapshot in snapshot.Children)
                {
                    Player player = new Player((IDictionary<string, object>)childSnapshot.Value, 0.0);
                    if (loginId == player.fbId)
                    {
                        // This finds the Id of the currently login player in firebase database
                        //by matching the login id of the facebook/ google play login
                        averageIQ = player.averageIQ;
                        averageMemory = player.averageMemory;
                        Debug.Log(averageIQ+" a "+averageMemory);
                        isSearchedAbility = true;
                        break;
                    }
                    else
                    {
                        isSearchedAbility = true;
                    }
                }
            }
        });
    }
    

    public void GetPlayersAverageAbility()
    {
        if(fbLoggedIn == true)
        {
            loginId = FBManager.Instance.FBId;
        }
        else if(googleLoggedIn == true)
        {
            loginId = Social.localUser.id;
        }
        Router.Player().GetValueAsync().ContinueWithOnMainThread(task =>
        {
            if (task.IsFaulted || task.IsCanceled)
            {
                Debug.LogError("GetValueAsync encountered an error: " + task.Exception);
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;
                foreach (DataSnapshot childSnapshot in snapshot.Children)
                {
                    Player player = new Player((IDictionary<string, object>)childSnapshot.Value, 0.0);
                    if (loginId == player.fbId)
                    {
                        // This finds the Id of the currently login player in firebase database
                        //by matching the login id of the facebook/ google play login
                        averageIQ = player.averageIQ;
                        averageMemory = player.averageMemory;
                        Debug.Log(averageIQ + " a " + averageMemory);
                        isSearchedAbility = true;
                        break;
                    }
                    else
                    {
                        isSearchedAbility = true;
                    }
                }
            }
        });
    }

    public void GetOnePieceCount()
    {
        if (fbLoggedIn == true)
        {
            loginId = FBManager.Instance.FBId;
        }
        else if (googleLoggedIn == true)
        {
            loginId = Social.localUser.id;
        }
        Router.Player().GetValueAsync().ContinueWithOnMainThread(task =>
        {
            if (task.IsFaulted || task.IsCanceled)
            {
                Debug.LogError("GetValueAsync encountered an error: " + task.Exception);
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;
                foreach (DataSnapshot childSnapshot in snapshot.Children)
                {
                    Player player = new Player((IDictionary<string, object>)childSnapshot.Value, 0);
                    if (loginId == player.fbId)
                    {
                        countOfOnePieceLeft = player.countOfOnePieceLeft;
                        break;
                    }
                }
            }
        });
    }

    /// <summary>
    /// This and the two wrappers below only start an asynchronous fetch and return at once; the
    /// statics change later, when the callback runs.
    /// </summary>
    public void SearchOnePieceCount()
    {
        GetOnePieceCount();
    }

    public void SearchAverageAbility()
    {
        GetPlayersAverageAbility();
    }

    public void Search() {

        GetPlayers();
    }

    /// <summary>
    /// Yields one frame at a time until FBManager has a Facebook id, then runs GetPlayers; if the
    /// id stays null the coroutine never finishes.
    /// </summary>
    IEnumerator WaitForFBID()
    {
        while (FBManager.Instance.FBId == null)
        {
            yield return null;
        }
        GetPlayers();  
    }

}
