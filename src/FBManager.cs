/*
 * Keeps Facebook session state for the whole game in a lazily created singleton that survives
 * scene loads, and wraps the SDK calls for init, profile, friends, app requests and invites. Each
 * Graph request is fire-and-forget: its callback writes a property such as ProfileName, FBId,
 * ProfilePic or AppLinkUrl, so readers see null until that callback has run. Friend data flows
 * from GetFriendsProfile through LoadFriendImgFromID into DatabaseManager.GetFriends. The static
 * FriendFBId, FriendsName and FriendProfilePic hold only the friend handled most recently.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Facebook.Unity;
using Facebook.MiniJSON;

public class FBManager : MonoBehaviour
{
    /// <summary>
    /// Assigned only in Awake, so the Instance getter relies on Awake running during AddComponent.
    /// </summary>
    private static FBManager _instance;

    public bool IsLoggedIn { get; set; }
    public string ProfileName { get; set; }
    public string FBId { get; set; }
    public Sprite ProfilePic { get; set; }
    public string AppLinkUrl { get; set; }
    public string FriendsName { get; set; }
    public List<object> friendList = null;
    public static string FriendFBId { get; set; }
    public static Texture FriendProfilePic { get; set; }
    /// <summary>
    /// When no instance exists, a new GameObject is built; AddComponent runs Awake at once, which
    /// sets _instance before the getter returns it.
    /// </summary>
    public static FBManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject fbObj = new GameObject("FBManager");
                fbObj.AddComponent<FBManager>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        // Keeps the session object alive across scene loads such as FBMainMenu; if another
        // FBManager wakes later, _instance points to that newer one.
        DontDestroyOnLoad(gameObject);
        _instance = this;
        IsLoggedIn = false;
    }

    /// <summary>
    /// Once the SDK is up, a repeat call only refreshes IsLoggedIn; otherwise SetInit runs when
    /// Init completes.
    /// </summary>
    public void FBInit()
    {
        if (FB.IsInitialized)
        {
            IsLoggedIn = FB.IsLoggedIn;
        }
        else
        {
            FB.Init(SetInit, OnHideUnity);
        }
    }

    /// <summary>
    /// A session already logged in when init finishes gets its profile fetched without showing the
    /// login dialog.
    /// </summary>
    private void SetInit()
    {
        if (FB.IsLoggedIn)
        {
            Debug.Log("FB Loggin In");
            GetProfile();
        }
        else
        {
            Debug.Log("FB Loggin out");
        }
        IsLoggedIn = FB.IsLoggedIn;
    }

    /// <summary>
    /// A timeScale of 0 halts time-scaled updates while the Facebook UI covers the game, and 1
    /// resumes them.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// The four requests are independent and their callbacks may finish in any order; none waits
    /// for another.
    /// </summary>
    public void GetProfile()
    {
        FB.API("/me?fields=first_name", HttpMethod.GET, DisplayUserName);
        FB.API("/me/picture?type=square&height=152&width=152", HttpMethod.GET, DisplayProfilePicture);
        FB.GetAppLink(AppLinkCallBack);
        FB.API("/me?fields=id", HttpMethod.GET, GetFBId);
    }

    /// <summary>
    /// Expects the shape {"picture":{"data":{"url":...}}} and returns null when the "picture" key
    /// is absent; input that is not a dictionary makes TryGetValue throw.
    /// </summary>
    string DeserializePictureURL(object userObject)
    {
        var dictionary = userObject as Dictionary<string, object>;
        object picobject;
        if (dictionary.TryGetValue("picture", out picobject))
        {
            var data = (Dictionary<string, object>)((Dictionary<string, object>)picobject)["data"];
            return (string)data["url"];
        }
        return null;
    }

    public void LoadImgFromURL(string imgURL, System.Action<Texture> callback)
    {
        StartCoroutine(LoadImgEnumerator(imgURL, callback));
    }

    /// <summary>
    /// On a download error only the log runs and the callback is skipped, so callers hear nothing
    /// about failures.
    /// </summary>
    public IEnumerator LoadImgEnumerator(string imgURL, System.Action<Texture> callback)
    {
        WWW www = new WWW(imgURL);
        yield return www;
        if (www.error != null) Debug.LogError(www.error);
        else callback(www.texture);
        www.Dispose();
    }


    public void GetPlayerInfo()
    {
        string query = "/me/friends?fields=picture.width(120).height(120)";
        FB.API(query, HttpMethod.GET, GetPlayerInfoCallback);
    }
    void GetPlayerInfoCallback(IGraphResult result)
    {
        Debug.Log("GetPlayerInfoCallback");
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }

        Debug.Log(result.RawResult);

        // Every friend's picture downloads in parallel, so FriendProfilePic ends up as whichever
        // download finishes last.
        foreach (object friend in (List<object>)result.ResultDictionary["data"])
        {
            var pictureUrl = DeserializePictureURL(friend);

            LoadImgFromURL(pictureUrl, delegate (Texture pictureTexture)
            {
                if (pictureTexture != null)
                {
                    FriendProfilePic = pictureTexture;
                    Debug.Log(FriendProfilePic);
                }
            });
        }
    }


    public void GetFriendsProfile()
    {
        FB.API("/me/friends", HttpMethod.GET, delegate (IGraphResult result)
        {
            if (result.Error != null)
            {
                Debug.LogError(result.Error);
                return;
            }
            var resultDictionary = (Dictionary<string, object>)Json.Deserialize(result.RawResult);
            friendList = (List<object>)resultDictionary["data"];
            foreach (var dict in friendList)
            {
                // The lambda captures dict per iteration, so the callback re-reads id and name
                // from its own friend, because by then the static FriendFBId may hold a later
                // friend's id.
                FriendFBId = ((Dictionary<string, object>)(dict))["id"] + "";
                LoadFriendImgFromID(FriendFBId, delegate (Texture pictureTexture)
                {
                    FriendFBId = ((Dictionary<string, object>)(dict))["id"] + "";
                    FriendsName = ((Dictionary<string, object>)(dict))["name"] + "";
                    FriendProfilePic = pictureTexture;
                    // A friend whose picture request errors or returns no texture never reaches
                    // GetFriends, since LoadFriendImgFromID then skips the callback.
                    DatabaseManager.sharedInstance.GetFriends(FriendFBId, FriendsName, FriendProfilePic);
                });
            }
            // The player's own entry is sent at once, before the friend callbacks, and carries a
            // null picture if DisplayProfilePicture has not run yet.
            DatabaseManager.sharedInstance.GetFriends(Instance.FBId, ProfileName, ProfilePic != null ? ProfilePic.texture : null);


        });

    }

    void LoadFriendImgFromID(string userID, System.Action<Texture> callback)
    {
        FB.API(GetPictureQuery(userID, 128, 128, null, false), HttpMethod.GET, delegate (IGraphResult result)
        {
            if (result.Error != null)
            {
                Debug.LogError(result.Error + ": for friend " + userID);
                return;
            }
            if (result.Texture == null)
            {
                Debug.Log("LoadFriendImg: No Texture returned");
                return;
            }

            callback(result.Texture);
        });
    }

    /// <summary>
    /// Only options that are given are appended: ("123", 128, 128, null, false) gives
    /// "/123/picture?g&amp;width=128&amp;height=128", and no options give plain "/123/picture".
    /// </summary>
    string GetPictureQuery(string facebookID, int? width = null, int? height = null, string type = null, bool onlyURL = false)
    {
        string url = string.Format("/{0}/picture", facebookID);
        string query = width != null ? "&width=" + width.ToString() : "";
        query += height != null ? "&height=" + height.ToString() : "";
        query += type != null ? "&type=" + type : "";
        query += onlyURL ? "&redirect=false" : "";

        if (query != "")
            url += "?g" + query;
        return url;
    }

    /// <summary>
    /// Stores whatever texture the finished request yields in the static FriendProfilePic.
    /// </summary>
    IEnumerator fetchProfilePic(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        FriendProfilePic = www.texture;
        www.Dispose();
    }


    void DisplayProfilePictureFriend(IGraphResult result)
    {
        if (result.Texture != null)
        {
        }
        else
        {
            Debug.Log("result.error");
        }
    }


    /// <summary>
    /// An empty URL keeps the earlier AppLinkUrl, which InviteFriends needs to be non-null.
    /// </summary>
    void AppLinkCallBack(IAppLinkResult result)
    {
        if (!string.IsNullOrEmpty(result.Url))
        {
            AppLinkUrl = result.Url;
        }
    }
    void GetFBId(IResult result)
    {
        if (result.Error == null)
        {
            // Appending "" turns the boxed id into a string; a response without "id" makes the
            // indexer throw.
            FBId = result.ResultDictionary["id"] + "";
        }
        else
        {
            Debug.LogError(result.Error);
        }
    }
    void DisplayUserName(IResult result)
    {
        if (result.Error == null)
        {
            ProfileName = result.ResultDictionary["first_name"] + "";
        }
        else
        {
            Debug.LogError(result.Error);
        }
    }
    void DisplayProfilePicture(IGraphResult result)
    {
        if (result.Texture != null)
        {
            // The rect matches the 152x152 size asked for in GetProfile, and the zero Vector2 puts
            // the pivot at the bottom-left corner.
            ProfilePic = Sprite.Create(result.Texture, new Rect(0, 0, 152, 152), new Vector2());
        }
        else
        {
            Debug.Log("result.error");
        }
    }


    public void ChallengeFriend()
    {
        string challengeTitle = "Play Mind Manager With ME";
        // The "app_users" filter limits the dialog to friends who already use the app, while
        // AppRequestFriends uses "app_non_users".
        var suggestedFriend = new List<object>() { "app_users" };
        FB.AppRequest(challengeTitle, null, suggestedFriend, null, null, null, null, ChallengeFriendCallBack);
    }
    /// <summary>
    /// Checks run in order, so Cancelled wins over Error, and a result with none of the three set
    /// logs nothing.
    /// </summary>
    void ChallengeFriendCallBack(IAppRequestResult result)
    {
        if (result.Cancelled)
        {
            Debug.Log("Challenge Cancelled");
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error on Challenge");
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Success on Challenge");
        }
    }

    public void AppRequestFriends()
    {
        string challengeTitle = "Come and Join to play Mind Manager";
        var suggestedFriend = new List<object>() { "app_non_users" };
        FB.AppRequest(challengeTitle, null, suggestedFriend, null, null, null, null, AppRequestFriendsCallBack);
    }
    void AppRequestFriendsCallBack(IAppRequestResult result)
    {
        if (result.Cancelled)
        {
            Debug.Log("Challenge Cancelled");
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error on Challenge");
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Success on Challenge");
        }
    }
    public void InviteFriends()
    {
        // AppLinkUrl stays null until AppLinkCallBack has received a non-empty URL, so invites
        // need GetProfile to have finished first.
        if (AppLinkUrl == null)
        {
            Debug.Log("Error on Invite");
            return;
        }
        FB.Mobile.AppInvite(new Uri(AppLinkUrl), new Uri("https://images.example/invite-preview.png"), InviteCallBack);
    }

    void InviteCallBack(IResult result)
    {
        if (result.Cancelled)
        {
            Debug.Log("Invite Cancelled");
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error on Invite");
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Success on Invite");
        }
    }
    /// <summary>
    /// Same branch order as InviteCallBack, and it logs the same messages.
    /// </summary>
    void ShareCallback(IResult result)
    {
        if (result.Cancelled)
        {
            Debug.Log("Invite Cancelled");
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error on Invite");
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Success on Invite");
        }
    }
}
