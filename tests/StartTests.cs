/*
 * The scenes before the main menu: Splash, Tutorial, Login (sign-in offline, help video, quit
 * dialog), the Offline board (pause, play again, game over, screenshot, tilting tray) and the
 * boards that nothing loads (TestPlay, GroupPlay), with the move and game-over rules they rest on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Scene-flow tests for everything before the main menu. Each test drives the game through text
/// commands given to Run and checks the scene name, the host's printed output and its text view of
/// the screen.
/// </summary>
public class StartTests : GameTest
{
    /// <summary>The tutorial's 25 guided moves (marble, then target); they end a game with 7 left.</summary>
    public static readonly string[] GameOverMoves =
    {
        "tap 5 3", "tap 3 3", "tap 2 3", "tap 4 3", "tap 3 1", "tap 3 3", "tap 3 4", "tap 3 2",
        "tap 4 1", "tap 2 3", "tap 1 4", "tap 3 2", "tap 6 3", "tap 4 1", "tap 3 0", "tap 5 2",
        "tap 2 1", "tap 2 3", "tap 2 4", "tap 2 2", "tap 1 3", "tap 3 1", "tap 4 0", "tap 2 2",
        "tap 2 6", "tap 2 4", "tap 3 6", "tap 3 4", "tap 3 4", "tap 1 4", "tap 0 4", "tap 2 4",
        "tap 0 2", "tap 0 4", "tap 2 2", "tap 0 2", "tap 4 2", "tap 2 2", "tap 4 4", "tap 4 2",
        "tap 5 2", "tap 3 2", "tap 2 2", "tap 4 2", "tap 4 6", "tap 4 4", "tap 5 4", "tap 3 4",
        "tap 2 4", "tap 4 4",
    };

    /// <summary>
    /// Returns the output of the PlayOffline click so callers can check the ad banner lines printed
    /// while the board loads.
    /// </summary>
    string StartOffline()
    {
        StartAtLogin();
        return Run("click MainMenu.PlayOffline");
    }

    /// <summary>
    /// Looks the board up again on each read, so after PlayAgain or a restart it reports the newly
    /// loaded board rather than the earlier one.
    /// </summary>
    static Piece[,] OfflinePieces
    {
        get { return Find<Offline>("Offline").pieces; }
    }

    [Fact]
    public void SplashOpensTutorialOnFirstRunAndLoginOnceTestPassed()
    {
        // On a first run the splash leads to the tutorial; StartAtLogin must instead land on
        // Login.
        Start("Splash");
        Assert.Equal("Tutorial", Scene);

        StartAtLogin();
        Assert.Equal("Login", Scene);
    }

    [Fact]
    public void TutorialShowsMessagesGuidesMovesAndRestartsOrOpensLogin()
    {
        Start("Splash");
        Assert.Contains("MessageHeading: How to increase IQ & memory", host.Look());
        // Each click advances one message, so the four texts appear in order and the fifth click
        // hides the heading.
        foreach (string shown in new[] { "How to play", "Welcome Message", "Introduction", "Click next to start tutorial" })
        {
            Run("click NewGameMessage.TutorialMessage");
            Assert.Contains(shown, host.Look());
        }
        Run("click NewGameMessage.TutorialMessage");
        Assert.DoesNotContain("MessageHeading", host.Look());

        Run(GameOverMoves);
        string look = host.Look();
        Assert.Contains("Left | 7", look);
        // After the guided game both buttons are listed as clickable; after Restart, Next is
        // reported as not clickable until the moves are replayed.
        Assert.Contains("  [Next]\n", look);
        Assert.Contains("  [Restart]\n", look);

        Run("click Restart");
        look = host.Look();
        Assert.Equal("Tutorial", Scene);
        Assert.DoesNotContain("MessageHeading", look);
        Assert.Contains("[Next] (not clickable)", look);
        // 32 marbles confirms the restart rebuilt a full board.
        Assert.Equal(32, Count(Find<Tutorial>("Tutorial").pieces));

        Run(GameOverMoves);
        Run("click Next");
        Assert.Equal("Login", Scene);
        Assert.Equal("yes", PlayerPrefs.GetString("TestPassed"));
    }

    [Fact]
    public void OfflineShowsBannersPausesResumesPlaysAgainAndGoesBackToLogin()
    {
        string output = StartOffline();
        Assert.Equal("Offline", Scene);
        Assert.Contains("Ad: banner shown at Bottom", output);
        Assert.Contains("Ad: banner shown at Top", output);

        // The two taps come after escape, so the pause must swallow the move and the score stays
        // 0.
        Run("key escape", "tap 5 3", "tap 3 3");
        string look = host.Look();
        Assert.Contains("PauseText: Paused", look);
        Assert.Contains("Score | 0", look);

        Run("click OfflinePause.ResumeGame", "tap 5 3", "tap 3 3");
        look = host.Look();
        Assert.DoesNotContain("Paused", look);
        Assert.Contains("Score | 1", look);
        AssertClock(Time.timeSinceLevelLoad, Find<TMPro.TextMeshProUGUI>("Timer").text);

        // Counting 31 proves PlayAgain reset the board: one jump on a fresh board leaves 31, while
        // a board kept from the earlier jump would leave 30.
        Run("click OfflinePause.OpenPauseGameModal", "click OfflinePause.PlayAgain", "tap 5 3", "tap 3 3");
        Assert.Equal("Offline", Scene);
        Assert.Equal(31, Count(OfflinePieces));
        Assert.DoesNotContain("Paused", host.Look());

        output = Run("key escape", "click OfflinePause.GotoLoginMenu");
        Assert.Equal("Login", Scene);
        Assert.Contains("Ad: banner hidden", output);
        Assert.Contains("Ad: banner shown at Bottom", Run("click MainMenu.PlayOffline"));
    }

    [Fact]
    public void OfflineGameOverShowsPanelAndRestartsAfterInterstitial()
    {
        StartOffline();

        // Over exactly when the last jump is made.
        Run(GameOverMoves.Take(48).ToArray());
        Assert.DoesNotContain("Game Over", host.Look());
        string output = Run(GameOverMoves.Skip(48).ToArray());
        string look = host.Look();
        Assert.Contains("Sound: GameOver", output);
        Assert.Contains("GameOverText: Game Over", look);
        Assert.Contains("Left | 7", look);

        // The restart goes through an interstitial ad and must reload a full 32-marble board.
        output = Run("click GameOver.OfflineRestartGame");
        Assert.Contains("Ad: interstitial shown", output);
        Assert.Equal("Offline", Scene);
        Assert.Equal(32, Count(OfflinePieces));
        Assert.DoesNotContain("Game Over", host.Look());
    }

    [Fact]
    public void OfflineRefusesInvalidMoves()
    {
        StartOffline();
        // One valid jump first, from 5 3 over 4 3 into 3 3, so the refused cases have holes to aim
        // at and the score starts at 1.
        Run("tap 5 3", "tap 3 3");
        Piece[,] pieces = OfflinePieces;
        // Array Clone is shallow, so the comparison below checks that every cell still holds the
        // same Piece object as before the refused taps.
        Piece[,] before = (Piece[,])pieces.Clone();

        string[][] refused =
        {
            new[] { "tap 3 3", "tap 5 3" },   // over the empty hole 4 3
            new[] { "tap 6 3", "tap 5 3" },   // one cell
            new[] { "tap 4 2", "tap 5 3" },   // one cell diagonally
            new[] { "tap 6 2", "tap 4 3" },   // two across, one up
            new[] { "tap 3 1", "tap 1 1" },   // over 2 1 into a cut-off corner
            new[] { "tap 3 5", "tap 1 5" },   // over 2 5 into a cut-off corner
            new[] { "tap 3 1", "tap 3 3" },   // onto a marble
        };
        foreach (string[] move in refused)
        {
            Run(move);
            Assert.Equal(before, pieces);
            for (int x = 0; x < 7; x++)
            {
                for (int y = 0; y < 7; y++)
                {
                    if (pieces[x, y] != null)
                    {
                        // Cell (x, y) sits at world position (x - 3, 0, y - 2.2), so a refused
                        // move must also leave every marble where it was drawn.
                        Assert.Equal(new Vector3(x - 3f, 0, y - 2.2f), pieces[x, y].transform.position);
                    }
                }
            }
        }
        // The score still shows only the one valid jump.
        Assert.Contains("Score | 1", host.Look());
    }

    [Fact]
    public void SignInWhileOfflineStaysInLogin()
    {
        StartAtLogin();
        // With the network off, sign-in shows a message that any tap dismisses, and the scene
        // stays Login.
        Run("network off", "click FBHolder.FBLogin");
        Assert.Contains("NoInternetText: No internet connection", host.Look());
        Run("tap");
        Assert.DoesNotContain("No internet connection", host.Look());

        string output = Run("click FirebaseFBLogin.FBLogin", "wait 1");
        Assert.Contains("SignInWithCredentialAsync encountered an error", output);
        Assert.Equal("Login", Scene);

        // A failed Google Play sign-in still leaves the scene on Login with the loading screen
        // showing.
        Run("click GPGManager.Login", "wait 1");
        Assert.Equal("Login", Scene);
        Assert.True(Find<LevelLoader>("LevelLoader").loadingScreen.activeSelf);
    }

    [Fact]
    public void LoginHelpVideoOpensItsAddress()
    {
        StartAtLogin();
        // Opening the pop-up and choosing the login video must make the host report that the
        // video's address was opened.
        string output = Run("click YoutubeVideo.OpenPopUp", "click YoutubeVideo.OpenLoginVideo");
        Assert.Contains("Open URL: https://www.youtube.com/watch?v=P_aN_PL66dk", output);
    }

    [Fact]
    public void QuitDialogOpensClosesAndQuits()
    {
        StartAtLogin();
        // Just opening the quit dialog already shows an interstitial and plays the GameOver sound.
        string output = Run("click QuitModal.QuitGamePopUp");
        Assert.Contains("Ad: interstitial shown", output);
        Assert.Contains("Sound: GameOver", output);
        Assert.Contains("Do you want to quit?", host.Look());

        Run("click QuitModal.CancelQuit");
        Assert.DoesNotContain("Do you want to quit?", host.Look());
        // Escape closes the dialog like Cancel; the host ends only after QuitApplication is
        // clicked.
        Run("click QuitModal.QuitGamePopUp", "key escape");
        Assert.DoesNotContain("Do you want to quit?", host.Look());
        Assert.False(host.Ended);

        output = Run("click QuitModal.QuitGamePopUp", "click QuitModal.QuitApplication");
        Assert.Contains("Application quit", output);
        Assert.True(host.Ended);
    }

    [Fact]
    public void GameOverSharesScreenshotAsPng()
    {
        StartOffline();
        Run(GameOverMoves);

        string output = Run("click GameOver.shareScreenshot");
        // The screenshot is expected under the test folder's data directory.
        string file = Path.Combine(folder, "data", "Screenshot.png");
        byte[] png = File.ReadAllBytes(file);
        // Checks the file's fixed eight-byte signature, so a file with the wrong format fails even
        // if it exists.
        Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, png.Take(8).ToArray());
        Assert.Contains("Intent started: action=android.intent.action.SEND", output);
        // The send intent must attach the same file that was just checked.
        Assert.Contains("android.intent.extra.STREAM=file://" + file, output);
    }

    [Fact]
    public void TiltRollsCapturedMarblesInsideTray()
    {
        StartOffline();
        // Two jumps capture two marbles; captured marbles are recognised by their
        // AccelerometerInput component.
        Run("tap 5 3", "tap 3 3", "tap 2 3", "tap 4 3");
        List<Transform> marbles = Engine.Objects().Where(o => o.GetComponent<AccelerometerInput>() != null)
            .Select(o => o.transform).ToList();
        Assert.Equal(2, marbles.Count);

        // Each of the four tilts gets two seconds to act. Every marble must then have moved yet
        // stay inside the tray box: |x| at most 3, y from 0 to 1, z from -6.5 to -4.5.
        foreach (string tilt in new[] { "tilt 1 0 0", "tilt 0 1 0", "tilt 0 0 -1", "tilt 0 0 1" })
        {
            Vector3[] before = marbles.Select(m => m.position).ToArray();
            Run(tilt, "wait 2");
            for (int i = 0; i < marbles.Count; i++)
            {
                Vector3 p = marbles[i].position;
                Assert.NotEqual(before[i], p);
                Assert.True(Math.Abs(p.x) <= 3 && p.y >= 0 && p.y <= 1 && p.z >= -6.5f && p.z <= -4.5f,
                    "after " + tilt + " a marble is out of the tray at " + p);
            }
        }
    }

    [Fact]
    public void TestPlayAndGroupPlayReachGameOver()
    {
        // TestPlay and GroupPlay load straight into a board and take the same 25 guided jumps.
        Start("TestPlay");
        Run(GameOverMoves);
        string look = host.Look();
        Assert.Contains("GameOverText: Game Over", look);
        Assert.Contains("Left | 7", look);

        Start("GroupPlay");
        // GroupPlay's timer is a legacy Text with a heading line, and it starts at zero. After
        // waiting 2 seconds the second field must read 02, and it follows Time.time rather than
        // the level-load clock used on the Offline board.
        Assert.StartsWith("Timer\n00:00:", Find<Text>("Timer").text);
        Run("wait 2");
        Assert.StartsWith("Timer\n00:02:", Find<Text>("Timer").text);
        AssertClock(Time.time, Find<Text>("Timer").text);
        Run(GameOverMoves);
        // GroupPlay reports the 7 marbles left as the mind level in its game-over message.
        Assert.Contains("GameOverMessage: You have 7 pieces left so you have mind level of 7", host.Look());
    }
}
