/*
 * The signed-in main menu (FBMainMenu) and the sign-ins that lead to it: new and stored players,
 * the sugars they spend and earn (play, daily bonus, reward video, purchases), statistics, the
 * friends ranking, Play Games, invites, ads, links, sound switches, the back key and the popups.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Id under which the Facebook sign-in in these tests is stored; the tests read its record back
    /// from the database file after signing in.
    /// </summary>
    const string Alex = "1000001";

    /// <summary>
    /// The file sits under the data folder that Prepare points the engine at, inside this test's
    /// own temporary folder, so every test seeds and reads a separate copy.
    /// </summary>
    string DatabaseFile
    {
        get { return Path.Combine(folder, "data", "firebase-database.json"); }
    }

    /// <summary>Stores these players (JSON objects made by Stored) before the game starts.</summary>
    void Seed(params string[] players)
    {
        // Seed runs before the sign-in calls Prepare, and Prepare creates no folders, so the data
        // folder may not exist yet.
        Directory.CreateDirectory(Path.GetDirectoryName(DatabaseFile));
        // Each call replaces the whole file, so players from an earlier Seed are dropped; with no
        // arguments the players object is empty.
        File.WriteAllText(DatabaseFile, "{\"players\":{" + string.Join(",", players) + "}}");
    }

    /// <summary>
    /// Builds one player's key and object in the database's shape, with unnamed fields at zero;
    /// Invariant formatting writes doubles such as 7.5 with a dot whatever the culture, so the JSON
    /// stays valid.
    /// </summary>
    static string Stored(string id, int sugars, int level = 0, int games = 0, double averageIQ = 0, double averageMemory = 0, int onePiece = 0)
    {
        return FormattableString.Invariant(
            $"\"{id}\":{{\"fbId\":\"{id}\",\"sugars\":{sugars},\"score\":0,\"mindLevel\":0,\"gamePlayed\":{games},\"playerAbilities\":0,\"playerLevel\":{level},\"averageIQ\":{averageIQ},\"averageMemory\":{averageMemory},\"countOfOnePieceLeft\":{onePiece}}}");
    }

    /// <summary>The stored value of a player's field, read from the database file.</summary>
    int StoredInt(string id, string field)
    {
        // The file is read again on every call, so the value is whatever the game last wrote; a
        // missing player gives a null node and so a NullReferenceException.
        return JsonNode.Parse(File.ReadAllText(DatabaseFile))["players"][id][field].GetValue<int>();
    }

    string SignInWithFacebook()
    {
        StartAtLogin();
        // One second is waited after the click, and the callers check for FBMainMenu right after
        // this returns.
        return Run("click FBHolder.FBLogin", "wait 1");
    }

    [Fact]
    public void FacebookLoginCreatesPlayerWithThousandSugarsAndShowsProfile()
    {
        // A second player with 300 sugars is stored so the test can show that the new player gets
        // a record of its own and that the other one is neither shown nor changed.
        Seed(Stored("1000002", 300));

        SignInWithFacebook();

        Assert.Equal("FBMainMenu", Scene);
        string look = host.Look();
        Assert.Contains("PlayerName: Alex", look);
        Assert.Contains("Sugars: 1000", look);
        Assert.DoesNotContain("Sugars: 300", look);
        Assert.Equal(1000, StoredInt(Alex, "sugars"));
        Assert.Equal(300, StoredInt("1000002", "sugars"));
        // The profile picture is checked through the tagged icon object, whose Image must have
        // been given a sprite.
        Image icon = GameObject.FindGameObjectWithTag("FBPlayerIcon").GetComponent<Image>();
        Assert.NotNull(icon);
        Assert.NotNull(icon.sprite);
    }

    [Fact]
    public void FirstLoginOnEmptyDatabaseShowsMenuAndPlayTakes25Sugars()
    {
        StartAtLogin();
        // The listener is invoked directly rather than through the click command and a wait, so
        // the only frames that pass are the ones the loop below steps.
        Engine.Frame(() => Find<Button>("FBHolder.FBLogin").onClick.Invoke());
        // Play as soon as the new player's sugars show, before a search could read them back.
        for (int frame = 0; frame < 200 && !host.Look().Contains("Sugars: 1000"); frame++)
        {
            // At most 200 frames are stepped; if the sugars never show, the test goes on and the
            // later checks fail.
            Engine.Frame();
        }

        Run("click GameSugar.Minus25", "wait 2");

        Assert.Equal("Board", Scene);
        // The record was created by this sign-in on an empty database, so 975 shows that Play took
        // 25 from the 1000 written for the new player.
        Assert.Equal(975, StoredInt(Alex, "sugars"));
    }

    [Fact]
    public void PlayWithFewerThan25SugarsOpensNotEnoughSugars()
    {
        // Ten sugars is below the 25 that Play costs.
        Seed(Stored(Alex, 10));
        SignInWithFacebook();
        string card = host.Look();
        Assert.Contains("Sugars: 10", card);
        // No game played yet: the averages show 0.
        Assert.Contains("AverageIQ: 0\n  AverageMemory: 0\n", card);

        string output = Run("click GameSugar.Minus25", "wait 2");

        Assert.Contains("Sound: NoSugar", output);
        Assert.Contains("Message: Not enough sugars", host.Look());
        Assert.Equal("FBMainMenu", Scene);
        // The stored sugars are unchanged, so a refused Play writes nothing.
        Assert.Equal(10, StoredInt(Alex, "sugars"));
    }

    [Fact]
    public void GooglePlayLoginCreatesPlayerAndReportsScoreZero()
    {
        StartAtLogin();

        string output = Run("click GPGManager.Login", "wait 1");

        Assert.Equal("FBMainMenu", Scene);
        Assert.Contains("Play Games: score 0 reported to LEADERBOARD_ID", output);
        string look = host.Look();
        Assert.Contains("PlayerName: Robin", look);
        Assert.Contains("Sugars: 1000", look);
        // Play Games players are stored under an id with a g- prefix.
        Assert.Equal(1000, StoredInt("g-2000001", "sugars"));

        // A stage finished writes a score; the score search reads it for the Play Games player.
        DatabaseManager.sharedInstance.WriteNewScore("g-2000001", 7, 3);
        // The search prints the score and mind level written just before, 7 and 3.
        Assert.Contains("Score:7 Mind Level3", Run("click FBPlayerInfo.SearchScore", "wait 0.5"));
    }

    [Fact]
    public void FirebaseSignInWithFacebookCredentialOpensMainMenu()
    {
        StartAtLogin();

        string output = Run("click FirebaseFBLogin.FBLogin", "wait 1");

        Assert.Contains("User signed in successfully", output);
        Assert.Equal("FBMainMenu", Scene);

        // Signed in through neither provider, a reward has no player record to go to.
        output = Run("click DisplayAd.OpenDisplayAdPopUp", "click DisplayAd.DisplayRewardVideo", "wait 1");
        Assert.Contains("Ad: reward video shown", output);
        Assert.DoesNotContain("NullReferenceException", output);
    }

    [Fact]
    public void DailyBonusAdds100SugarsOnceADay()
    {
        SignInWithFacebook();

        // Each Run opens the bonus and taps once; the second claim on the same day must not pay,
        // so the sugars end at 1100, not 1200.
        string first = Run("click DailyBonusModal.OpenDailyBonus", "tap");
        string second = Run("click DailyBonusModal.OpenDailyBonus", "tap");

        Assert.Contains("Sound: Reward", first);
        Assert.DoesNotContain("Sound: Reward", second);
        Assert.Contains("Sugars: 1100", host.Look());
        Assert.Equal(1100, StoredInt(Alex, "sugars"));
        // PlayDate is the PlayerPrefs key that the chest test below sets for the last bonus time;
        // the first claim must have written it.
        Assert.NotEqual("", PlayerPrefs.GetString("PlayDate"));
    }

    [Theory]
    [InlineData(2, "ChestAnim")]
    [InlineData(0, "Normal")]
    public void ChestAnimatesOnlyWhenLastBonusIsADayOld(int daysAgo, string trigger)
    {
        StartAtLogin();
        // The extra minute keeps each case clear of a whole-day boundary; Convert.ToString writes
        // the date in the current culture's format.
        PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddDays(-daysAgo).AddMinutes(-1)));

        Run("click FBHolder.FBLogin", "wait 1");

        Assert.Equal("FBMainMenu", Scene);
        Animator chest = Find<Animator>("Chest");
        Assert.Equal(trigger, chest.LastTrigger);
        // Triggers keeps every trigger that was set, so this checks that the other state was never
        // set at all, not only that it was set last.
        Assert.DoesNotContain(trigger == "Normal" ? "ChestAnim" : "Normal", chest.Triggers);
    }

    [Fact]
    public void StatisticsShowStagesClearedAndStoredAverages()
    {
        // Four games and averages of 7.5 and 4.25 are stored so that values read from the database
        // can be told from the zeros set below.
        Seed(Stored(Alex, 500, games: 4, averageIQ: 7.5, averageMemory: 4.25));
        StartAtLogin();
        // Stage2 to Stage5 each hold their own number, the unlocked form, which gives four cleared
        // stages.
        for (int n = 2; n <= 5; n++)
        {
            PlayerPrefs.SetInt("Stage" + n, n);
        }
        Run("click FBHolder.FBLogin", "wait 1");
        // Zeroing the static averages after sign-in means the equality checks below pass only if
        // opening the statistics reads them from the database again.
        DatabaseManager.averageIQ = 0;
        DatabaseManager.averageMemory = 0;

        Run("click Statistics.OpenStatistics", "wait 0.5");

        Assert.Contains("StageClear: 4", host.Look());
        Assert.Equal(7.5, DatabaseManager.averageIQ);
        Assert.Equal(4.25, DatabaseManager.averageMemory);
    }

    [Fact]
    public void OnePieceCountIsReadBackFromDatabase()
    {
        Seed(Stored(Alex, 500, games: 4, onePiece: 3));
        SignInWithFacebook();
        // Zeroed after sign-in so that the 3 checked below must come from the search.
        DatabaseManager.countOfOnePieceLeft = 0;

        Engine.Frame(() => DatabaseManager.sharedInstance.SearchOnePieceCount());
        Run("wait 0.5");

        Assert.Equal(3, DatabaseManager.countOfOnePieceLeft);
    }

    [Fact]
    public void FacebookFriendsAreRankedByLevel()
    {
        // Three players with levels 2, 5 and 9; the ranking must list them with the highest level
        // first.
        Seed(Stored(Alex, 500, level: 2), Stored("1000002", 500, level: 5), Stored("1000003", 500, level: 9));
        SignInWithFacebook();

        Run("click FacebookAcheivements.OpenFBAcheivement", "wait 2");

        string look = host.Look();
        Assert.DoesNotContain("Loading friends", look);
        Assert.Null(GameObject.Find("ProgressCircle1"));
        // Each IndexOf looks for a name and its level on consecutive lines; the check passes only
        // if all three are found in falling level order, and it prints the whole screen when it
        // fails.
        int kim = look.IndexOf("FriendNameText: Kim\n  FriendLevel: 9\n", StringComparison.Ordinal);
        int sam = look.IndexOf("FriendNameText: Sam\n  FriendLevel: 5\n", StringComparison.Ordinal);
        int alex = look.IndexOf("FriendNameText: Alex\n  FriendLevel: 2\n", StringComparison.Ordinal);
        Assert.True(kim >= 0 && sam > kim && alex > sam, look);

        // With no friends in the game the ranking shows the player alone.
        settings["facebook"]["friends"] = new JsonArray();
        SignInWithFacebook();
        Run("click FacebookAcheivements.OpenFBAcheivement", "wait 2");
        Assert.Contains("FriendNameText: Alex\n  FriendLevel: 2\n", host.Look());
    }

    [Fact]
    public void PlayGamesButtonsShowLeaderboardAchievementsAndSignOut()
    {
        StartAtLogin();

        // Before any sign-in, the Play Games buttons on the login screen already report their
        // actions.
        Assert.Contains("Play Games: leaderboard LEADERBOARD_ID shown", Run("click GPGManager.ShowLeaderboard"));
        Assert.Contains("Play Games: achievements shown", Run("click GPGManager.ShowAcheivement"));
        Assert.Contains("Play Games: signed out", Run("click GPGManager.SignOut"));

        Run("click GPGManager.Login", "wait 1");
        Assert.Equal("FBMainMenu", Scene);
        // After a Play Games sign-in, the main menu's leaderboard button shows the same board.
        Assert.Contains("Play Games: leaderboard LEADERBOARD_ID shown", Run("click MainPanel.OpenLeaderboard"));
    }

    [Fact]
    public void InviteAndChallengeFriendsSendTheirRequests()
    {
        SignInWithFacebook();

        string invite = Run("click MainPanel.OpenInviteFriends", "wait 0.5");
        string request = Run("click MainPanel.OpenFBRequest", "wait 0.5");

        Assert.Contains("Facebook app invite sent: https://fb.me/mind-manager-example", invite);
        Assert.Contains("Success on Invite", invite);
        Assert.Contains("Facebook app request sent: \"Come and Join to play Mind Manager\" to app_non_users", request);
        Assert.Contains("Success on Challenge", request);

        // Opened without an app link: the invite fails without being sent.
        settings["facebook"].AsObject().Remove("appLink");
        SignInWithFacebook();
        string unlinked = Run("click MainPanel.OpenInviteFriends", "wait 0.5");
        Assert.Contains("Error on Invite", unlinked);
        // A missing link must end in the error callback, not in an exception.
        Assert.DoesNotContain("ArgumentNullException", unlinked);
    }

    [Fact]
    public void RewardVideoAdds25Sugars()
    {
        SignInWithFacebook();

        string output = Run("click DisplayAd.OpenDisplayAdPopUp", "click DisplayAd.DisplayRewardVideo", "wait 1");

        Assert.Contains("Ad: reward video shown", output);
        // 1025 is the 1000 given to a new player plus the 25 from one reward video.
        Assert.Contains("Sugars: 1025", host.Look());
        Assert.Equal(1025, StoredInt(Alex, "sugars"));
    }

    [Fact]
    public void BuyingSugarsAddsThePackOnlyWhenPaid()
    {
        SignInWithFacebook();
        Run("click IAPModal.OpenIAPModal");

        // While Pays is false, the purchase is asked for but reports no payment, so neither the
        // screen nor the database changes.
        string unpaid = Run("click IAPModal.Buy400Sugars", "wait 0.5");
        Assert.Contains("Billing: purchase of 400sugars asked", unpaid);
        Assert.Contains("Payment not made", unpaid);
        Assert.Contains("Sugars: 1000", host.Look());
        Assert.Equal(1000, StoredInt(Alex, "sugars"));

        // With Pays set, the same purchase succeeds and the 400 pack is added to the 1000.
        AndroidInAppPurchaseManager.Pays = true;
        Run("click IAPModal.Buy400Sugars", "wait 0.5");
        Assert.Contains("Sugars: 1400", host.Look());
        Assert.Equal(1400, StoredInt(Alex, "sugars"));
    }

    [Fact]
    public void MoreGamesAndDisplayAdShowTheLoadedInterstitialAndRequestTheNext()
    {
        SignInWithFacebook();

        string moreGames = Run("click MoreGamesUI.OpenMoreGames", "wait 0.5");
        Assert.Contains("Ad: interstitial shown", moreGames);
        Assert.Contains("Message: More games", host.Look());
        Run("click MoreGamesUI.CloseMoreGames");

        // The next was asked for when the one shown closed: this ask shows it.
        string displayAd = Run("click DisplayAd.OpenDisplayAdPopUp", "wait 0.5");
        Assert.Contains("Message: Watch a video for 25 sugars", host.Look());
        Assert.Contains("Ad: interstitial shown", displayAd);

        // Offline the next load fails once; it is not asked for again on every frame.
        Run("click DisplayAd.CloseDisplayAdPopup", "network off", "click MoreGamesUI.OpenMoreGames");
        Assert.DoesNotContain("HandleFailedToReceiveAd", Run("wait 1"));
    }

    [Fact]
    public void StoreLinksAndHelpVideosOpenTheirAddresses()
    {
        SignInWithFacebook();

        string store = Run("click MoreGamesUI.OpenMoreGames", "click MoreGamesUI.SnakeAndLadderPlayStore");
        string video = Run("click YoutubeVideo.OpenPopUp", "click YoutubeVideo.OpenFbMenu");

        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.snakeandladder&hl=en", store);
        Assert.Contains("Open URL: https://www.youtube.com/watch?v=VgLSISilMSs", video);
    }

    [Fact]
    public void MusicAndSoundTogglesMuteTheirSources()
    {
        // Assert.Single makes sure the music is started exactly once over the whole sign-in,
        // across its scene changes.
        Assert.Single(SignInWithFacebook().Split('\n'), line => line == "Sound: Music");
        // The source is fetched while sound is on, so its mute flag can be read after each toggle.
        AudioSource sound = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<AudioSource>();
        Assert.Contains("Playing: Music\n", host.Look());

        Run("click ButtonToggler.MusicToggle");
        Assert.Contains("Playing: Music (muted)\n", host.Look());
        Run("click ButtonToggler.MusicToggle");
        Assert.Contains("Playing: Music\n", host.Look());

        Run("click ButtonToggler.SoundToggle");
        Assert.True(sound.mute);
        // While sound is muted, a button click prints no sound line; after unmuting, the next
        // click plays the default button sound.
        Assert.DoesNotContain("Sound:", Run("click FriendsStatistics.OpenFriendsStat"));
        Run("click ButtonToggler.SoundToggle");
        Assert.False(sound.mute);
        Assert.Contains("Sound: DefaultButtonSound", Run("click FriendsStatistics.CloseFriendsStat"));
    }

    [Fact]
    public void EscapeClosesOnlyThePopupOpenedLast()
    {
        SignInWithFacebook();
        // Two popups are opened with coming-soon last, so escape must close only that one.
        Run("click FriendsStatistics.OpenFriendsStat", "click ComingSoonModal.OpenComingSoonModal");

        Run("key escape");

        string look = host.Look();
        Assert.DoesNotContain("Message: Coming soon", look);
        Assert.Contains("Message: Friends statistics", look);
        // The generic Modal must not appear either: escape closes the top popup without opening
        // another.
        Assert.DoesNotContain("Message: Modal", look);
    }

    [Fact]
    public void PopupsOpenAndClose()
    {
        SignInWithFacebook();

        Run("click ComingSoonModal.OpenComingSoonModal");
        Assert.Contains("Message: Coming soon", host.Look());
        Run("click ComingSoonModal.CloseComingSoonModal");
        Assert.DoesNotContain("Message: Coming soon", host.Look());

        Run("click FriendsStatistics.OpenFriendsStat");
        Assert.Contains("Message: Friends statistics", host.Look());
        Run("click FriendsStatistics.CloseFriendsStat");
        Assert.DoesNotContain("Message: Friends statistics", host.Look());

        // The Modal's CanvasGroup is made non-interactable before Show, so the check below can see
        // Show turn it back on.
        CanvasGroup modal = Engine.Objects().Single(o => o.name == "Modal").GetComponent<CanvasGroup>();
        modal.interactable = false;
        Run("click Modal.Show");
        Assert.Contains("Message: Modal", host.Look());
        Assert.True(modal.interactable);
        Run("click Modal.CloseModal");
        Assert.DoesNotContain("Message: Modal", host.Look());
    }
}
