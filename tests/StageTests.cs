/*
 * The ranked game (Board) with its rating and level reward, the pause popup, the stages menu with
 * its locks and prices, and the five timed stages: wins, losses, time-up, next stage and replay.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using TMPro;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
    const string Alex = "1000001";

    /// <summary>A 31-move game that leaves one marble (pairs of cells: from, to).</summary>
    static readonly int[][] OneLeft =
    {
        new[] { 3, 1, 3, 3 }, new[] { 1, 2, 3, 2 }, new[] { 2, 4, 2, 2 }, new[] { 0, 4, 2, 4 },
        new[] { 3, 4, 1, 4 }, new[] { 2, 1, 2, 3 }, new[] { 5, 4, 3, 4 }, new[] { 4, 6, 4, 4 },
        new[] { 3, 4, 5, 4 }, new[] { 6, 4, 4, 4 }, new[] { 4, 3, 4, 5 }, new[] { 0, 2, 0, 4 },
        new[] { 0, 4, 2, 4 }, new[] { 2, 4, 2, 2 }, new[] { 4, 1, 4, 3 }, new[] { 4, 3, 2, 3 },
        new[] { 6, 2, 4, 2 }, new[] { 2, 3, 2, 1 }, new[] { 2, 6, 4, 6 }, new[] { 4, 6, 4, 4 },
        new[] { 2, 5, 4, 5 }, new[] { 4, 5, 4, 3 }, new[] { 4, 3, 4, 1 }, new[] { 4, 0, 4, 2 },
        new[] { 2, 0, 4, 0 }, new[] { 6, 3, 4, 3 }, new[] { 4, 3, 4, 1 }, new[] { 4, 0, 4, 2 },
        new[] { 4, 2, 2, 2 }, new[] { 2, 1, 2, 3 }, new[] { 2, 3, 0, 3 },
    };

    /// <summary>A 20-move game that ends with twelve marbles left.</summary>
    static readonly int[][] TwelveLeft =
    {
        new[] { 1, 3, 3, 3 }, new[] { 2, 1, 2, 3 }, new[] { 0, 2, 2, 2 }, new[] { 0, 4, 0, 2 },
        new[] { 2, 3, 2, 1 }, new[] { 2, 0, 2, 2 }, new[] { 2, 4, 0, 4 }, new[] { 2, 6, 2, 4 },
        new[] { 3, 2, 1, 2 }, new[] { 0, 2, 2, 2 }, new[] { 3, 0, 3, 2 }, new[] { 3, 3, 3, 1 },
        new[] { 3, 5, 3, 3 }, new[] { 4, 6, 2, 6 }, new[] { 4, 4, 4, 6 }, new[] { 4, 2, 4, 4 },
        new[] { 6, 2, 4, 2 }, new[] { 5, 4, 5, 2 }, new[] { 4, 2, 6, 2 }, new[] { 4, 0, 4, 2 },
    };

    /// <summary>An 18-move game that ends with fourteen marbles left (conscious exactly 2).</summary>
    static readonly int[][] FourteenLeft =
    {
        new[] { 3, 1, 3, 3 }, new[] { 3, 4, 3, 2 }, new[] { 1, 3, 3, 3 }, new[] { 5, 4, 3, 4 }, new[] { 3, 3, 3, 1 },
        new[] { 1, 2, 3, 2 }, new[] { 5, 3, 3, 3 }, new[] { 2, 0, 2, 2 }, new[] { 4, 1, 2, 1 }, new[] { 4, 6, 4, 4 },
        new[] { 2, 5, 4, 5 }, new[] { 4, 4, 4, 6 }, new[] { 2, 4, 4, 4 }, new[] { 2, 2, 2, 0 }, new[] { 3, 2, 3, 4 },
        new[] { 4, 4, 2, 4 }, new[] { 5, 2, 3, 2 }, new[] { 1, 4, 3, 4 },
    };

    string DatabaseFile
    {
        get { return Path.Combine(folder, "data", "firebase-database.json"); }
    }

    /// <summary>Stores Alex before the game starts.</summary>
    void Seed(int sugars, double abilities = 0, int games = 0, double averageIQ = 0, double averageMemory = 0, int onePiece = 0)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(DatabaseFile));
        File.WriteAllText(DatabaseFile, FormattableString.Invariant(
            $"{{\"players\":{{\"{Alex}\":{{\"fbId\":\"{Alex}\",\"sugars\":{sugars},\"score\":0,\"mindLevel\":0,\"gamePlayed\":{games},\"playerAbilities\":{abilities},\"playerLevel\":0,\"averageIQ\":{averageIQ},\"averageMemory\":{averageMemory},\"countOfOnePieceLeft\":{onePiece}}}}}}}"));
    }

    JsonNode Stored
    {
        get { return JsonNode.Parse(File.ReadAllText(DatabaseFile))["players"][Alex]; }
    }

    int Sugars
    {
        get { return Stored["sugars"].GetValue<int>(); }
    }

    /// <summary>Signs in with Facebook, with these PlayerPrefs set (key, value pairs) beforehand.</summary>
    void SignIn(params (string Key, int Value)[] prefs)
    {
        Prepare();
        foreach ((string key, int value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        StartAtLogin();
        Run("click FBHolder.FBLogin", "wait 1");
        Assert.Equal("FBMainMenu", Scene);
    }

    /// <summary>From the main menu to the stage: open the stages menu, its button, pay the price.</summary>
    void EnterStage(string button, int stage)
    {
        Run("click MainPanel.OpenStages", "click " + button, "click Stage" + stage + "InfoModal.SugarMinus" + stage + "00");
        Assert.Equal("Stage" + stage, Scene);
    }

    string Play(int[][] moves)
    {
        return Run(moves.SelectMany(m => new[] { $"tap {m[0]} {m[1]}", $"tap {m[2]} {m[3]}" }).ToArray());
    }

    static int Stars(string row)
    {
        return GameObject.Find(row).transform.childCount;
    }

    static string Timer
    {
        get { return Find<TextMeshProUGUI>("Timer").text; }
    }

    // Job 7: Play takes 25 sugars (exactly 25 is enough), the one-marble game rates the player,
    // stores the game and the one-marble count, and the new level pays its reward.
    [Fact]
    public void RankedWinIsRatedStoredAndRewardsTheNewLevel()
    {
        Seed(25, abilities: 90, games: 4, averageIQ: 12, averageMemory: 14, onePiece: 2);
        SignIn();

        Run("click GameSugar.Minus25", "wait 1");
        Assert.Equal("Board", Scene);
        Assert.Equal(0, Sugars);

        string output = Play(OneLeft);

        Assert.Contains("Sound: GameOver", output);
        Assert.Contains("Sound: LevelUp", output);
        string look = host.Look();
        Assert.Contains("FinalPiecesLeft: 1\n", look);
        Assert.Contains("ConciousText: 4.8\n", look);
        Assert.Contains("SubConciousText: 5\n", look);
        Assert.Contains("UnConciousText: 1\n", look);
        Assert.Contains("IQLevelText: 5\n", look);
        Assert.Contains("MemoryAbilityText: 5\n", look);
        Assert.Contains("AverageIQ_Text: 3.4\n", look);
        Assert.Contains("AverageMemory_Text: 3.8\n", look);
        Assert.Contains("PlayerLevel: 1\n", look);
        Assert.Contains("Sugars: 100\n", look);
        Assert.Contains("Message: New level reached", look);
        Assert.Equal(new[] { 5, 5, 1, 5, 5 }, new[] { "ConciousStars", "SubConciousStars", "UnConciousStars", "IQLevelStars", "MemoryAbilityStars" }.Select(Stars));
        JsonNode stored = Stored;
        Assert.Equal(100, stored["sugars"].GetValue<int>());
        Assert.Equal(5, stored["gamePlayed"].GetValue<int>());
        Assert.Equal(3, stored["countOfOnePieceLeft"].GetValue<int>());
        Assert.Equal(1, stored["playerLevel"].GetValue<int>());
        Assert.Equal(108.8, stored["playerAbilities"].GetValue<double>(), 3);
        Assert.Equal(17, stored["averageIQ"].GetValue<double>(), 3);
        Assert.Equal(19, stored["averageMemory"].GetValue<double>(), 3);

        Run("click GameOver.GotoFBMenu", "wait 1");
        Assert.Equal("FBMainMenu", Scene);
        Assert.Contains("PlayerLevel: 1\n", host.Look());
    }

    // GameOverManager rules: the many-marbles band, level 1 from 100 abilities on, a level's
    // reward paid only once (PlayerPrefs check), no one-marble count for a game with more left.
    [Fact]
    public void ManyMarblesGameIsRatedLowAndALevelAlreadyRewardedPaysNothing()
    {
        Seed(500, abilities: 95, games: 1, averageIQ: 3, averageMemory: 4, onePiece: 2);
        SignIn(("check", 100));
        Run("click GameSugar.Minus25", "wait 1");

        string output = Play(TwelveLeft);

        Assert.Contains("Sound: GameOver", output);
        Assert.DoesNotContain("Sound: LevelUp", output);
        string look = host.Look();
        Assert.Contains("FinalPiecesLeft: 12\n", look);
        Assert.Contains("ConciousText: 2.2\n", look);
        Assert.Contains("SubConciousText: 1.8\n", look);
        Assert.Contains("UnConciousText: 3.5\n", look);
        Assert.Contains("IQLevelText: 1.8\n", look);
        Assert.Contains("MemoryAbilityText: 3\n", look);
        Assert.Contains("AverageIQ_Text: 2.4\n", look);
        Assert.Contains("AverageMemory_Text: 3.5\n", look);
        Assert.Contains("PlayerLevel: 1\n", look);
        Assert.DoesNotContain("New level reached", look);
        Assert.Equal(new[] { 3, 2, 4, 2, 3 }, new[] { "ConciousStars", "SubConciousStars", "UnConciousStars", "IQLevelStars", "MemoryAbilityStars" }.Select(Stars));
        JsonNode stored = Stored;
        Assert.Equal(475, stored["sugars"].GetValue<int>());
        Assert.Equal(2, stored["gamePlayed"].GetValue<int>());
        Assert.Equal(2, stored["countOfOnePieceLeft"].GetValue<int>());
        Assert.Equal(1, stored["playerLevel"].GetValue<int>());
        Assert.Equal(100.3, stored["playerAbilities"].GetValue<double>(), 3);

        // The game is over: a jump still open on the board (3 1 over 4 2) is not taken.
        Run("tap 3 1", "tap 5 3");
        Assert.Contains("PiecesLeft: Left | 12\n", host.Look());

        // A whole conscious value (2) gets as many stars as it counts, like the other rows.
        Run("click GameOver.RestartGame", "wait 1");
        Play(FourteenLeft);
        Assert.Contains("ConciousText: 2\n", host.Look());
        Assert.Equal(new[] { 2, 2, 4, 2, 3 }, new[] { "ConciousStars", "SubConciousStars", "UnConciousStars", "IQLevelStars", "MemoryAbilityStars" }.Select(Stars));
    }

    // Job 8 in the ranked game: escape pauses (clock and board stand still), ResumeGame goes on,
    // PlayAgain deals a fresh board, GotoFBMenu returns to the main menu.
    [Fact]
    public void PauseInRankedGameHoldsTheGameThenResumesRestartsOrLeaves()
    {
        SignIn();
        Run("click GameSugar.Minus25", "wait 1", "tap 5 3", "tap 3 3");
        Piece[,] pieces = Find<BoardManager>("BoardManager").pieces;
        Assert.Equal(31, Count(pieces));

        Run("key escape");
        Assert.Contains("Message: Paused", host.Look());
        Assert.Equal(0, Time.timeScale);
        string stopped = Timer;
        Run("wait 3", "tap 4 5", "tap 4 3");
        Assert.Equal(stopped, Timer);
        Assert.Equal(31, Count(pieces));

        Run("click PauseGameModal.ResumeGame", "wait 1", "tap 4 5", "tap 4 3");
        Assert.DoesNotContain("Message: Paused", host.Look());
        Assert.NotEqual(stopped, Timer);
        AssertClock(Time.timeSinceLevelLoad, Timer);
        Assert.Equal(30, Count(pieces));

        Run("key escape", "click PauseGameModal.PlayAgain");
        Assert.Equal("Board", Scene);
        Assert.Equal(32, Count(Find<BoardManager>("BoardManager").pieces));
        Assert.DoesNotContain("Message: Paused", host.Look());

        Run("key escape", "click PauseGameModal.GotoFBMenu");
        Assert.Equal("FBMainMenu", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    // Job 8 in a stage: the paused stage clock does not run out; GotoStagesMenu and GotoLoginMenu
    // lead to their scenes with time running again.
    [Fact]
    public void PauseInStageHoldsItsClockAndLeadsToStagesMenuOrLogin()
    {
        SignIn();
        EnterStage("StagesMenu.OpenStage1", 1);

        Run("key escape");
        Assert.Contains("Message: Paused", host.Look());
        Run("wait 130");
        Assert.DoesNotContain("Time's Up", host.Look());

        Run("click PauseGameModal.GotoStagesMenu");
        Assert.Equal("StagesMenu", Scene);
        Assert.Equal(1, Time.timeScale);

        Run("click StagesMenu.OpenStage1", "click Stage1InfoModal.SugarMinus100", "key escape", "click PauseGameModal.GotoLoginMenu");
        Assert.Equal("Login", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    // Job 9: the buttons unlock from PlayerPrefs StageN = N only; the timer counts down to a day
    // after the last bonus; Stage5_Btn opens stage 5's info and its price (500) enters Stage5.
    [Fact]
    public void StagesMenuUnlocksFromPrefsAndStage5ButtonEntersStage5()
    {
        SignIn(("Stage2", 2), ("Stage3", 2), ("Stage5", 5));
        PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddHours(-1).AddMinutes(-2)));
        Run("click MainPanel.OpenStages");

        string look = host.Look();
        Assert.Contains("BonusTimer: 22:57:5", look);
        Assert.Contains("[Stage2_Btn]\n", look);
        Assert.Contains("[Stage3_Btn] (not clickable)", look);
        Assert.Contains("[Stage4_Btn] (not clickable)", look);
        Assert.Contains("[Stage5_Btn]\n", look);

        Run("click Stage5_Btn");
        Assert.Contains("Message: Stage 5:", host.Look());
        Assert.Equal("StagesMenu", Scene);

        Run("click Stage5InfoModal.SugarMinus500", "wait 1");
        Assert.Equal("Stage5", Scene);
        Assert.Equal(32, Count(Find<Stage5BoardManager>("Stage5BoardManager").pieces));
        Assert.Equal(500, Sugars);
    }

    // Job 9 sugar rules: 25 sugars open a stage's info but not its price; 24 do not open it;
    // escape and OpenFBMainMenu lead back to the main menu.
    [Fact]
    public void StageInfoNeeds25SugarsAndEntryNeedsThePrice()
    {
        Seed(25);
        SignIn();
        Run("click MainPanel.OpenStages", "click StagesMenu.OpenStage1");
        Assert.Contains("Message: Stage 1:", host.Look());

        string output = Run("click Stage1InfoModal.SugarMinus100", "wait 1");
        Assert.Contains("Sound: NoSugar", output);
        Assert.Contains("Message: Not enough sugars", host.Look());
        Assert.Equal("StagesMenu", Scene);
        Assert.Equal(25, Sugars);

        Run("key escape");
        Assert.Equal("FBMainMenu", Scene);

        Seed(24);
        SignIn();
        output = Run("click MainPanel.OpenStages", "click StagesMenu.OpenStage1");
        Assert.Contains("Sound: NoSugar", output);
        string look = host.Look();
        Assert.Contains("Message: Not enough sugars", look);
        Assert.DoesNotContain("Message: Stage 1:", look);

        Run("click StagesMenu.OpenFBMainMenu");
        Assert.Equal("FBMainMenu", Scene);
    }

    // Job 10 win: Stage1 cleared unlocks Stage2, pays 200, saves the score; NextStage opens Stage2.
    [Fact]
    public void Stage1WinUnlocksStage2PaysItsPrizeAndNextStageOpensStage2()
    {
        SignIn();
        EnterStage("StagesMenu.OpenStage1", 1);
        Assert.Equal(900, Sugars);

        Play(OneLeft);

        string look = host.Look();
        Assert.Contains("Caption: Stage cleared", look);
        Assert.DoesNotContain("Stage failed", look);
        Assert.Contains("StageInfo: Congratulations, you have cleared stage 1", look);
        Assert.Contains("[NextStage]", look);
        Assert.DoesNotContain("[PlayAgain]", look);
        Assert.Equal(2, PlayerPrefs.GetInt("Stage2"));
        Assert.Equal(1100, Sugars);
        JsonNode score = Stored["scores"].AsObject().Single().Value;
        Assert.Equal(31, score["score"].GetValue<int>());
        Assert.Equal(1, score["mindLevel"].GetValue<int>());

        Run("click NextStage", "wait 1");
        Assert.Equal("Stage2", Scene);
        Assert.Equal(32, Count(Find<Stage2BoardManager>("Stage2BoardManager").pieces));
    }

    // Job 10 loss: twelve marbles left fail the stage (no unlock, no prize, score saved);
    // PlayAgain deals a fresh board.
    [Fact]
    public void StageLossShowsFailScreenAndPlayAgainDealsAFreshBoard()
    {
        SignIn(("Stage2", 2));
        EnterStage("Stage2_Btn", 2);

        string output = Play(TwelveLeft);

        Assert.Contains("Sound: GameOver", output);
        string look = host.Look();
        Assert.Contains("Caption: Stage failed", look);
        Assert.DoesNotContain("Stage cleared", look);
        Assert.Contains("StageInfo: Unfortunately, you did not clear the stage", look);
        Assert.Contains("[PlayAgain]", look);
        Assert.DoesNotContain("[NextStage]", look);
        Assert.Equal(0, PlayerPrefs.GetInt("Stage3"));
        Assert.Equal(800, Sugars);
        JsonNode score = Stored["scores"].AsObject().Single().Value;
        Assert.Equal(20, score["score"].GetValue<int>());
        Assert.Equal(12, score["mindLevel"].GetValue<int>());

        Run("click PlayAgain", "wait 1");
        Assert.Equal("Stage2", Scene);
        Assert.Equal(32, Count(Find<Stage2BoardManager>("Stage2BoardManager").pieces));
        look = host.Look();
        Assert.DoesNotContain("Stage failed", look);
        Assert.Contains("Tray: 0 captured", look);
    }

    // Job 10 time-up: Stage1 runs until two minutes, then fails with the time's-up screen.
    [Fact]
    public void Stage1TimeUpAtTwoMinutesShowsFailScreen()
    {
        SignIn();
        EnterStage("StagesMenu.OpenStage1", 1);

        Assert.Contains("Sound: TimerWarning\n", Run("wait 119"));
        Assert.DoesNotContain("Time's Up", host.Look());
        AssertClock(Time.timeSinceLevelLoad, Timer);

        string output = Run("wait 1.5");

        Assert.Contains("Sound: GameOver", output);
        string look = host.Look();
        Assert.Contains("StageInfo: Time's Up", look);
        Assert.Contains("Caption: Stage failed", look);
        Assert.Contains("[PlayAgain]", look);
        Assert.DoesNotContain("[NextStage]", look);
        Assert.Equal(0, PlayerPrefs.GetInt("Stage2"));

        Run("tap 5 3", "tap 3 3");
        Assert.Equal(32, Count(Find<Stage1BoardManager>("Stage1BoardManager").pieces));
    }

    // Stage rules that differ: each stage's clock warns 11 s before its own limit (2: 1:30,
    // 3: 1:20, 4: 1:15, 5: 1:00) and runs out when that limit has passed (stage 5: when it is reached).
    [Fact]
    public void EachStageWarnsAndRunsOutAtItsOwnLimit()
    {
        Seed(5000);
        SignIn(("Stage2", 2), ("Stage3", 3), ("Stage4", 4), ("Stage5", 5));
        Run("click MainPanel.OpenStages");
        foreach ((int stage, int warning, int limit) in new[] { (2, 79, 91), (3, 69, 81), (4, 64, 76), (5, 49, 60) })
        {
            Run("click Stage" + stage + "_Btn", "click Stage" + stage + "InfoModal.SugarMinus" + stage + "00");
            Assert.Equal("Stage" + stage, Scene);

            string before = Run("wait " + (warning - 1));
            string warned = Run("wait " + (limit - warning));
            Assert.DoesNotContain("TimerWarning", before);
            Assert.Contains("Sound: TimerWarning\n", warned);
            AssertClock(Time.timeSinceLevelLoad, Timer);
            Assert.DoesNotContain("Time's Up", host.Look());

            Run("wait 1.5", "tap 5 3", "tap 3 3");
            string look = host.Look();
            Assert.Contains("StageInfo: Time's Up", look);
            Assert.Contains("PiecesLeft: Left | 32\n", look);

            if (stage < 5)
            {
                Run("click GameOver.GotoStagesMenu", "wait 1");
                Assert.Equal("StagesMenu", Scene);
            }
        }
    }

    // Stage rules that differ: each later stage's win unlocks its successor and pays its own
    // prize, and its NextStage leads on (after the fifth, back to the stages menu).
    [Fact]
    public void EachStageWinPaysItsPrizeUnlocksTheNextAndNextStageLeadsOn()
    {
        SignIn(("Stage2", 2));
        EnterStage("Stage2_Btn", 2);
        foreach ((int stage, int prize, string next) in new[] { (2, 400, "Stage3"), (3, 600, "Stage4"), (4, 800, "Stage5"), (5, 1000, "StagesMenu") })
        {
            Assert.Equal("Stage" + stage, Scene);
            int sugars = Sugars;

            Play(OneLeft);

            string look = host.Look();
            Assert.Contains("StageInfo: Congratulations, you have cleared stage " + stage, look);
            Assert.Equal(stage + 1, PlayerPrefs.GetInt("Stage" + (stage + 1)));
            Assert.Equal(sugars + prize, Sugars);

            Run("click NextStage", "wait 1");
            Assert.Equal(next, Scene);
        }
    }
}
