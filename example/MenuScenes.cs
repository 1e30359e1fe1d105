/*
 * Builders of the signed-in scenes: FBMainMenu, Board (the ranked game), StagesMenu and Stage1 to
 * Stage5.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    static void FBMainMenu()
    {
        Transform canvas = Kit.Obj("Canvas").transform;

        // Escape presses the last enabled BackButton: this one (made first, so it is checked
        // before the others in a frame) shows the Modal; the close buttons of the popups carry
        // one too, so escape closes the popup opened last.
        Modal modal = null;
        Kit.Button("BackButton", canvas, () => modal.Show()).gameObject.AddComponent<BackButton>();

        // The player's details, filled by FBPlayerInfo in Awake (active tagged texts only).
        FBPlayerInfo info = Kit.Script<FBPlayerInfo>("FBPlayerInfo", canvas);
        Transform card = info.transform;
        Kit.Tmp("PlayerName", card, "FBPlayerName");
        Kit.Obj("PlayerIcon", card, "FBPlayerIcon");
        Kit.Tmp("Sugars", card, "Sugars");
        Kit.Tmp("PlayerLevel", card, "PlayerLevelText");
        Kit.Tmp("GamePlayed", card, "GamePlayed");
        Kit.Tmp("AverageIQ", card, "AverageIQ");
        Kit.Tmp("AverageMemory", card, "AverageMemory");
        Kit.Tmp("OnePieceLeft", card, "OnePieceLeft");
        Kit.Buttons(info, card);

        MainPanel main = Kit.Script<MainPanel>("MainPanel", canvas);
        Kit.Buttons(main, main.transform);

        SugarCounter(canvas);
        Chest(canvas);
        SelfPopup<DailyBonusModal>("DailyBonusModal", canvas, "Daily bonus: tap to collect 100 sugars", "OpenDailyBonus");

        Statistics statistics = SelfPopup<Statistics>("Statistics", canvas, "Statistics", "OpenStatistics");
        Kit.Tmp("StagesClearedLabel", statistics.transform, null, "Stages cleared");
        Kit.Tmp("StageClear", statistics.transform, "StageClearText", "0");

        FacebookRanking(canvas);
        WithPopup<FriendsStatistics>("FriendsStatistics", canvas, "popup", "Friends statistics", "OpenFriendsStat");

        SelfPopup<IAPModal>("IAPModal", canvas, "Buy sugars", "OpenIAPModal");
        InGameBillingTab billing = Kit.Script<InGameBillingTab>("InGameBillingTab", canvas);
        Kit.Buttons(billing, billing.transform);

        WithPopup<DisplayAd>("DisplayAd", canvas, "popup", "Watch a video for 25 sugars", "OpenDisplayAdPopUp");
        SelfPopup<MoreGamesUI>("MoreGamesUI", canvas, "More games", "OpenMoreGames");
        Youtube(canvas);

        // Music and sound switches: MusicToggle mutes this scene's MusicManager source (it plays
        // on load and loops), SoundToggle the kept UIAudioManager (tag SoundManager).
        GameObject music = Kit.Obj("MusicManager", null, "MusicManager");
        AudioSource source = music.AddComponent<AudioSource>();
        source.clip = new AudioClip("Music");
        source.loop = true;
        ButtonToggler toggler = Kit.Script<ButtonToggler>("ButtonToggler", canvas);
        toggler.gameMusic = Kit.Toggle("ButtonToggler.MusicToggle", toggler.transform, toggler.MusicToggle);
        toggler.gameSound = Kit.Toggle("ButtonToggler.SoundToggle", toggler.transform, toggler.SoundToggle);

        NotEnough(canvas);
        WithPopup<ComingSoonModal>("ComingSoonModal", canvas, "popup", "Coming soon", "OpenComingSoonModal");

        modal = SelfPopup<Modal>("Modal", canvas, "Modal", "Show");
        Kit.Set(modal, "m_CanvasGroup", modal.gameObject.AddComponent<CanvasGroup>());

        foreach (string close in new[] { "Statistics.CloseStatistics", "FacebookAcheivements.CloseFBAcheivement",
            "FriendsStatistics.CloseFriendsStat", "IAPModal.CloseIAPModal", "DisplayAd.CloseDisplayAdPopup",
            "MoreGamesUI.CloseMoreGames", "YoutubeVideo.ClosePopUp", "NotEnoughSugars.CloseNotEnoughSugars",
            "ComingSoonModal.CloseComingSoonModal", "Modal.CloseModal" })
        {
            Descendant(canvas, close).AddComponent<BackButton>();
        }

        Kit.LevelLoader(canvas);
    }

    static void Board()
    {
        Transform tray = Kit.BoardParts(out GameObject marble);
        BoardManager board = Kit.Script<BoardManager>("BoardManager");
        board.boardPieces = marble;
        board.target = tray;

        Transform canvas = Kit.Obj("Canvas").transform;
        Hud(canvas, false);

        // The game over screen: shown by BoardManager, filled by GameOverManager.
        GameObject panel = Kit.Obj("GameOver", canvas, "gameOver");
        GameOver gameOver = panel.AddComponent<GameOver>();
        Transform screen = panel.transform;
        Kit.Tmp("FinalScore", screen, "ScoreGameOver");
        Kit.Tmp("FinalPiecesLeft", screen, "MindLevelGameOver");
        Kit.Tmp("PlayerLevel", screen, "PlayerLevelText");
        Kit.Tmp("Sugars", screen, "Sugars");
        StarRow(screen, "Concious", "ConciousText", "Concious");
        StarRow(screen, "SubConcious", "SubConciousText", "SubConcious");
        StarRow(screen, "UnConcious", "UnConciousText", "Unconcious");
        StarRow(screen, "IQLevel", "IQLevelText", "IQLevel");
        StarRow(screen, "MemoryAbility", "MemoryAbilityText", "MemoryAbility");
        Kit.Tmp("AverageIQ_Text", screen);
        Slider iqSlider = Kit.Slider("AverageIQSlider", screen, "AverageIQSlider");
        iqSlider.maxValue = 5;
        Kit.Tmp("AverageMemory_Text", screen);
        Kit.Slider("AverageMemorySlider", screen, "AverageMemorySlider").maxValue = 5;
        Kit.Buttons(gameOver, screen);

        GameOverManager manager = Kit.Script<GameOverManager>("GameOverManager", canvas);
        manager.star = Star("Star");
        manager.halfStar = Star("HalfStar");
        manager.averageIQSlider = iqSlider;

        WithPopup<LevelAcheivedModal>("LevelAcheivedModal", canvas, "popup", "New level reached: sugars awarded", "OpenLevelAcheivedModal");
        Pause(canvas);
        Kit.Script<BackToMainMenu>("BackToMainMenu", canvas);
        Youtube(canvas);
        Kit.LevelLoader(canvas);
    }

    static void StagesMenu()
    {
        Transform canvas = Kit.Obj("Canvas").transform;

        // Stage 1 is always open; Stage2_Btn..Stage5_Btn start locked and StageController
        // unlocks them from PlayerPrefs Stage2..Stage5.
        global::StagesMenu menu = Kit.Script<global::StagesMenu>("StagesMenu", canvas);
        Kit.Buttons(menu, menu.transform, "OpenStage2", "OpenStage3", "OpenStage4", "OpenStage5");
        for (int n = 2; n <= 5; n++)
        {
            UnityAction open = (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), menu, "OpenStage" + n);
            Kit.Button("Stage" + n + "_Btn", menu.transform, open).interactable = false;
        }
        Kit.Script<StageController>("StageController", canvas);

        WithPopup<Stage1InfoModal>("Stage1InfoModal", canvas, "popup", "Stage 1: leave 5 marbles or fewer within 2 minutes. Entry 100 sugars, prize 200", "OpenStage1InfoModal");
        WithPopup<Stage2InfoModal>("Stage2InfoModal", canvas, "popup", "Stage 2: leave 4 marbles or fewer within 1:30. Entry 200 sugars, prize 400", "OpenStage2InfoModal");
        WithPopup<Stage3InfoModal>("Stage3InfoModal", canvas, "popup", "Stage 3: leave 3 marbles or fewer within 1:20. Entry 300 sugars, prize 600", "OpenStage3InfoModal");
        WithPopup<Stage4InfoModal>("Stage4InfoModal", canvas, "popup", "Stage 4: leave 2 marbles or fewer within 1:15. Entry 400 sugars, prize 800", "OpenStage4InfoModal");
        WithPopup<Stage5InfoModal>("Stage5InfoModal", canvas, "popup", "Stage 5: leave 1 marble within 1 minute. Entry 500 sugars, prize 1000", "OpenStage5InfoModal");

        SugarCounter(canvas);
        NotEnough(canvas);
        Chest(canvas);
        Kit.Tmp("BonusTimer", canvas, "timer");
        SelfPopup<DailyBonusModal>("DailyBonusModal", canvas, "Daily bonus: tap to collect 100 sugars", "OpenDailyBonus");
        Kit.Script<BackToMainMenuStage>("BackToMainMenuStage", canvas);
        Youtube(canvas);
        Kit.LevelLoader(canvas);
    }

    static void Stage1()
    {
        Stage<Stage1BoardManager>("OpenStage2");
    }

    static void Stage2()
    {
        Stage<Stage2BoardManager>("OpenStage3");
    }

    static void Stage3()
    {
        Stage<Stage3BoardManager>("OpenStage4");
    }

    static void Stage4()
    {
        Stage<Stage4BoardManager>("OpenStage5");
    }

    static void Stage5()
    {
        // No stage after the fifth: its NextStage goes back to the stages menu.
        Stage<Stage5BoardManager>("GotoStagesMenu");
    }

    /// <summary>
    /// A stage scene: board parts, the stage's board manager, the timer (with its warning sound),
    /// the game over screen whose NextStage button calls the named GameOver handler and whose
    /// PlayAgain restarts, the pause popup, the escape watcher, GameSugar and the loader.
    /// </summary>
    static void Stage<T>(string nextHandler) where T : MonoBehaviour
    {
        Transform tray = Kit.BoardParts(out GameObject marble);
        T board = Kit.Script<T>(typeof(T).Name);
        Kit.Set(board, "boardPieces", marble);
        Kit.Set(board, "target", tray);

        Transform canvas = Kit.Obj("Canvas").transform;
        Hud(canvas, true);

        GameObject panel = Kit.Obj("GameOver", canvas, "gameOver");
        GameOver gameOver = panel.AddComponent<GameOver>();
        Transform screen = panel.transform;
        Logo(screen, "SuccessfulGameOverLogo", "Stage cleared");
        Logo(screen, "UnSuccessfulGameOverLogo", "Stage failed");
        Kit.Tmp("StageInfo", screen, "StageInfo");
        UnityAction next = (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), gameOver, nextHandler);
        Kit.Button("NextStage", screen, next);
        Kit.Button("PlayAgain", screen, gameOver.RestartGame);
        Kit.Buttons(gameOver, screen, nextHandler, "RestartGame");

        Pause(canvas);
        Kit.Script<BackToStageMenu>("BackToStageMenu", canvas);
        SugarCounter(canvas);
        Kit.LevelLoader(canvas);
    }

    /// <summary>Timer (a TextMeshPro text; in a stage also the warning AudioSource), score and pieces left.</summary>
    static void Hud(Transform canvas, bool timerSound)
    {
        TextMeshProUGUI timer = Kit.Tmp("Timer", canvas, null, "Timer\n00:00:0");
        if (timerSound)
        {
            AudioSource warning = timer.gameObject.AddComponent<AudioSource>();
            warning.clip = new AudioClip("TimerWarning");
            warning.playOnAwake = false;
        }
        Kit.Tmp("Score", canvas, "score", "Score\n0");
        Kit.Tmp("PiecesLeft", canvas, "piecesLeft", "Left\n32");
    }

    /// <summary>GameSugar with its SugarTextAnim (text and animation) and its handler buttons.</summary>
    static void SugarCounter(Transform canvas)
    {
        GameSugar sugar = Kit.Script<GameSugar>("GameSugar", canvas);
        Kit.Tmp("SugarTextAnim", sugar.transform).gameObject.AddComponent<Animation>();
        Kit.Buttons(sugar, sugar.transform);
    }

    static void Chest(Transform canvas)
    {
        Kit.Picture("Chest", canvas).gameObject.AddComponent<Animator>();
    }

    static void NotEnough(Transform canvas)
    {
        WithPopup<NotEnoughSugars>("NotEnoughSugars", canvas, "popup", "Not enough sugars", "OpenNotEnoughSugars");
    }

    static void Youtube(Transform canvas)
    {
        WithPopup<YoutubeVideo>("YoutubeVideo", canvas, "popUp", "Help videos", "OpenPopUp");
    }

    static void Pause(Transform canvas)
    {
        WithPopup<PauseGameModal>("PauseGameModal", canvas, "popup", "Paused", "OpenPauseGameModal");
    }

    /// <summary>The facebook friends ranking: the entry prefab, the scroll list and the progress circle in the popup.</summary>
    static void FacebookRanking(Transform canvas)
    {
        FacebookAcheivements ranking = Kit.Script<FacebookAcheivements>("FacebookAcheivements", canvas);
        GameObject popup = Kit.Popup("FacebookAcheivementsPopup", ranking.transform);
        ranking.popup = popup;
        Kit.Tmp("Title", popup.transform, null, "Friends ranking");
        Kit.Tmp("FriendName", popup.transform, "FBFriend");
        Image progress = Kit.Picture("ProgressCircle1", popup.transform);
        Kit.Tmp("Loading", progress.transform, null, "Loading friends");
        ranking.ScoreScrollList = Kit.Obj("ScoreScrollList", popup.transform);

        GameObject entry = Engine.MakePrefab(new GameObject("ScoreEntryPanel"));
        Kit.Tmp("FriendNameText", entry.transform);
        Kit.Tmp("FriendLevel", entry.transform);
        GameObject icon = Kit.Obj("CircularIcon", entry.transform);
        Kit.Obj("FriendPic", icon.transform).AddComponent<RawImage>();
        ranking.ScoreEntryPanel = entry;

        Split(ranking, ranking.transform, popup.transform, "OpenFBAcheivement");
    }

    /// <summary>An ability row: its value text and the (tagged) row that GameOverManager fills with stars.</summary>
    static void StarRow(Transform screen, string name, string textTag, string rowTag)
    {
        Kit.Tmp(name + "Text", screen, textTag);
        Kit.Obj(name + "Stars", screen, rowTag);
    }

    static GameObject Star(string name)
    {
        GameObject star = Engine.MakePrefab(new GameObject(name));
        star.AddComponent<Image>();
        return star;
    }

    /// <summary>A tagged logo image with a caption, hidden by the stage when the other outcome happens.</summary>
    static void Logo(Transform screen, string tag, string caption)
    {
        Image logo = Kit.Picture(tag, screen, tag);
        Kit.Tmp("Caption", logo.transform, null, caption);
    }

    /// <summary>
    /// A script on the screen whose popup (a hidden child, set into the named field) holds its
    /// own buttons; the handlers named in onScreen (the openers) sit next to the popup.
    /// </summary>
    static T WithPopup<T>(string name, Transform parent, string field, string message, params string[] onScreen) where T : MonoBehaviour
    {
        T script = Kit.Script<T>(name, parent);
        GameObject popup = Kit.Popup(name + "Popup", script.transform);
        Kit.Set(script, field, popup);
        Kit.Tmp("Message", popup.transform, null, message);
        Split(script, script.transform, popup.transform, onScreen);
        return script;
    }

    /// <summary>
    /// A script whose own object is the popup (hidden); its openers sit on the parent, wired to
    /// the inactive component, its other buttons inside.
    /// </summary>
    static T SelfPopup<T>(string name, Transform parent, string message, params string[] onScreen) where T : MonoBehaviour
    {
        GameObject popup = Kit.Popup(name, parent);
        T script = popup.AddComponent<T>();
        Kit.Tmp("Message", popup.transform, null, message);
        Split(script, parent, popup.transform, onScreen);
        return script;
    }

    /// <summary>Handler buttons: those named in onScreen under screen, the rest under popup.</summary>
    static void Split(MonoBehaviour script, Transform screen, Transform popup, params string[] onScreen)
    {
        string[] others = Kit.Handlers(script).Select(h => h.Name).Where(h => !onScreen.Contains(h)).ToArray();
        Kit.Buttons(script, screen, others);
        Kit.Buttons(script, popup, onScreen);
    }

    /// <summary>The object of that name under the parent, at any depth, active or not; null when there is none.</summary>
    static GameObject Descendant(Transform parent, string name)
    {
        foreach (Transform child in parent)
        {
            if (child.name == name)
            {
                return child.gameObject;
            }
            GameObject found = Descendant(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
