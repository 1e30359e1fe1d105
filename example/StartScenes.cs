/*
 * Builders of the scenes before the main menu: Splash, Tutorial, Login, Offline, and the boards
 * that nothing loads (TestPlay, GroupPlay).
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The slider is created under the loading screen, which hangs under the SplashLoader, and both
    /// go into the loader's inspector fields before the kept managers are made.
    /// </summary>
    static void Splash()
    {
        SplashLoader splash = Kit.Script<SplashLoader>("SplashLoader");
        GameObject screen = Kit.Popup("LoadingScreen", splash.transform);
        splash.loadingScreen = screen;
        splash.slider = Kit.Slider("LoadingSlider", screen.transform);

        // The managers kept for the whole run; each keeps itself with DontDestroyOnLoad.
        Kit.Script<AdsManager>("AdsManager");
        // TestPlay calls the same builder, so the kept sound manager is set up the same way
        // whichever scene starts the run.
        StartSoundManager();
        Kit.Script<DatabaseManager>("DatabaseManager");
    }

    static void Tutorial()
    {
        // BoardParts gives the tray transform and, through its out argument, the marble object;
        // every board builder below passes them on as boardPieces and target.
        Transform tray = Kit.BoardParts(out GameObject marble);

        // Made first, so that on a restart its Start hides NewGameMessage before that one stops time.
        Tutorial tutorial = Kit.Script<Tutorial>("Tutorial");
        tutorial.boardPieces = marble;
        tutorial.target = tray;
        Transform canvas = Kit.Obj("Canvas", tutorial.transform).transform;
        Kit.Tmp("MessageText", canvas);
        // Twenty-five pictures, tap1 to tap25, all under the tutorial canvas and all made with
        // false as their last argument, like Cartoon below.
        for (int i = 1; i <= 25; i++)
        {
            Kit.Picture("tap" + i, canvas, null, false);
        }
        // Next and Restart keep their handlers, but their Image is disabled, so the button
        // background is not drawn.
        Button next = Kit.Button("Next", canvas, tutorial.OpenLogin);
        next.GetComponent<Image>().enabled = false;
        Button restart = Kit.Button("Restart", canvas, tutorial.Restart);
        restart.GetComponent<Image>().enabled = false;
        // The hand gets both an Image and an Animator, and the Animator and the hand object reach
        // the tutorial through Kit.Set by field name, not by direct assignment as boardPieces and
        // target do.
        GameObject hand = Kit.Obj("Hand", canvas);
        hand.AddComponent<Image>();
        Kit.Set(tutorial, "tutorialAnim", hand.AddComponent<Animator>());
        Kit.Set(tutorial, "handImage", hand);

        NewGameMessage message = Kit.Script<NewGameMessage>("NewGameMessage");
        Kit.Tmp("MessageHeading", message.transform);
        Kit.Tmp("MessageText", message.transform);
        Kit.Picture("Cartoon", message.transform, null, false);
        Kit.Buttons(message, message.transform);

        // The same tagged objects as on the play boards (gameOver, score, piecesLeft), with the
        // starting texts "Score 0" and "Left 32".
        Kit.Obj("GameOver", null, "gameOver");
        Kit.Tmp("Score", null, "score", "Score\n0");
        Kit.Tmp("PiecesLeft", null, "piecesLeft", "Left\n32");
        Kit.LevelLoader();
    }

    static void Login()
    {
        // The user name text and the profile picture are made under FBHolder, and their game
        // objects go into its fields under the names it declares.
        FBHolder fb = Kit.Script<FBHolder>("FBHolder");
        fb.DialogUserName = Kit.UText("DialogUserName", fb.transform).gameObject;
        fb.DialogProilePicture = Kit.Picture("DialogProilePicture", fb.transform).gameObject;
        Kit.Buttons(fb, null);

        GPGManager gpg = Kit.Script<GPGManager>("GPGManager");
        Kit.Buttons(gpg, null);

        MainMenu menu = Kit.Script<MainMenu>("MainMenu");
        Kit.Buttons(menu, null);

        FirebaseFBLogin firebase = Kit.Script<FirebaseFBLogin>("FirebaseFBLogin");
        Kit.Buttons(firebase, null, "GetProfile");

        NoInternetConnection noInternet = Kit.Script<NoInternetConnection>("NoInternetConnection");
        // The text is made inside the popup, so it sits with the popup under the
        // NoInternetConnection object.
        noInternet.popup = Kit.Popup("NoInternetPopup", noInternet.transform);
        Kit.Tmp("NoInternetText", noInternet.popup.transform, null, "No internet connection");

        // The modal is its own popup: the button that opens it sits on the screen.
        GameObject quitModal = Kit.Popup("QuitModal");
        QuitModal quit = quitModal.AddComponent<QuitModal>();
        Kit.Tmp("QuitText", quitModal.transform, null, "Do you want to quit?");
        // The opener's name is the class name and handler, the same form used for the YoutubeVideo
        // and OfflinePause openers, and it has no parent, unlike the buttons made inside the
        // modal.
        Kit.Button("QuitModal.QuitGamePopUp", null, quit.QuitGamePopUp);
        Kit.Buttons(quit, quitModal.transform, "QuitGamePopUp");

        // This scene's help popup plays OpenLoginVideo; StartVideoHelp finds that method on
        // YoutubeVideo by its name.
        StartVideoHelp(Kit.Script<YoutubeVideo>("YoutubeVideo"), "OpenLoginVideo");
        Kit.LevelLoader();
    }

    static void Offline()
    {
        Transform tray = Kit.BoardParts(out GameObject marble);
        Offline board = Kit.Script<Offline>("Offline");
        board.boardPieces = marble;
        board.target = tray;

        // Only a bare text named Timer is made here; no Timer component is added, unlike in
        // GroupPlay.
        Kit.Tmp("Timer", null);
        Kit.Tmp("Score", null, "score", "Score\n0");
        Kit.Tmp("PiecesLeft", null, "piecesLeft", "Left\n32");

        // The game over panel: Offline finds it by tag and hides it at the start.
        GameOver gameOver = Kit.Script<GameOver>("GameOver", null, "gameOver");
        Kit.Tmp("GameOverText", gameOver.transform, null, "Game Over");
        Kit.Buttons(gameOver, gameOver.transform, "GotoFBMenu", "RestartGame", "GotoStagesMenu",
            "OpenStage2", "OpenStage3", "OpenStage4", "OpenStage5");

        OfflinePause pause = Kit.Script<OfflinePause>("OfflinePause");
        pause.popup = Kit.Popup("PausePopup", pause.transform);
        Kit.Tmp("PauseText", pause.popup.transform, null, "Paused");
        // The pause opener is made with no parent, outside the pause popup, and the remaining
        // OfflinePause buttons go inside the popup.
        Kit.Button("OfflinePause.OpenPauseGameModal", null, pause.OpenPauseGameModal);
        Kit.Buttons(pause, pause.popup.transform, "OpenPauseGameModal");

        Kit.Script<BackToLogin>("BackToLogin");
        Kit.LevelLoader();
    }

    static void TestPlay()
    {
        // The sound manager too, for a direct start; after Splash this copy removes itself.
        StartSoundManager();
        Transform tray = Kit.BoardParts(out GameObject marble);
        TestPlay board = Kit.Script<TestPlay>("TestPlay");
        board.boardPieces = marble;
        board.target = tray;

        Kit.Tmp("Score", null, "score", "Score\n0");
        Kit.Tmp("PiecesLeft", null, "piecesLeft", "Left\n32");
        // Here GameOver is a plain tagged object with no GameOver script, unlike in Offline.
        GameObject gameOver = Kit.Obj("GameOver", null, "gameOver");
        Kit.Tmp("GameOverText", gameOver.transform, null, "Game Over");
    }

    static void GroupPlay()
    {
        Transform tray = Kit.BoardParts(out GameObject marble);
        GroupPlayManager board = Kit.Script<GroupPlayManager>("GroupPlayManager");
        board.boardPieces = marble;
        board.target = tray;

        // GroupPlay builds its texts with UText instead of Tmp and puts the Timer component on the
        // Timer text itself.
        Kit.UText("Timer", null).gameObject.AddComponent<Timer>();
        Kit.UText("Score", null, "score", "Score\n0");
        Kit.UText("PiecesLeft", null, "piecesLeft", "Left\n32");
        GameObject gameOver = Kit.Obj("GameOver", null, "gameOver");
        Kit.UText("GameOverMessage", gameOver.transform, "GameOverMessage");
    }

    /// <summary>The kept UIAudioManager (tag SoundManager) with blank clips.</summary>
    static void StartSoundManager()
    {
        // playOnAwake is turned off on the manager's AudioSource so that the source does not start
        // playing by itself.
        UIAudioManager audio = Kit.Script<UIAudioManager>("UIAudioManager", null, "SoundManager");
        audio.GetComponent<AudioSource>().playOnAwake = false;
        Kit.Clips(audio);
    }

    /// <summary>The help popup: its opener on the screen, closing and the scene's video inside.</summary>
    static void StartVideoHelp(YoutubeVideo youtube, string video)
    {
        youtube.popUp = Kit.Popup("VideoPopUp", youtube.transform);
        Kit.Button("YoutubeVideo.OpenPopUp", null, youtube.OpenPopUp);
        Kit.Button("YoutubeVideo.ClosePopUp", youtube.popUp.transform, youtube.ClosePopUp);
        // The button calls the method through reflection, so video must name a public,
        // parameterless method of YoutubeVideo; otherwise GetMethod gives null or Invoke throws,
        // and the click fails.
        Kit.Button("YoutubeVideo." + video, youtube.popUp.transform,
            () => typeof(YoutubeVideo).GetMethod(video).Invoke(youtube, null));
    }
}
