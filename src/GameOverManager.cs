/*
 * Builds the game over results screen and pushes the player's progress to the Firebase Realtime
 * Database. GameOverPopUp is the entry point. It maps the number of puzzle pieces left to five
 * fixed ability scores and calls DisplayText, which fills the labels and starts two coroutines
 * that step the average IQ and memory sliders upward. It then adds a signed sum of the scores to
 * DatabaseManager's running ability total and matches that total against a ladder of half-open
 * ranges to choose a player level, calling LevelAcheiveReward to grant sugar once per newly
 * entered range. Most persistent state lives in DatabaseManager's static fields, which this class
 * reads and increments in place, so the order of those reads and writes decides what each label
 * shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SocialPlatforms;
using Firebase.Database;

/// <summary>
/// Created this monobehaviour mainly to manage different stuffs in the Game over screen,
/// and set player level, IQ, memory and player ability levels in the firebase realtime DB
/// </summary>

public class GameOverManager : MonoBehaviour
{
    /// <summary>
    /// Creating a Singleton instance.
    /// Assigning a star and half star gameobjects.
    /// Created an average IQ slider.
    /// Declaring different abilities variable.
    /// A variable to capture distance between stars.
    /// Few more variables to capture player level and object of Player class
    /// Variable to initialize timer and quantity of slider fill for IQ and Memory.
    /// </summary>
    public static GameOverManager Instance = null;
    /// <summary>
    /// Prefab cloned once per pass of the star loops at the end of GameOverPopUp, each clone
    /// parented under the panel found by that ability's tag. Instantiate throws when given a null
    /// original, so this must be assigned in the inspector before a game over is shown.
    /// </summary>
    public GameObject star;
    public GameObject halfStar;

    public Slider averageIQSlider;
    /// <summary>
    /// Signed sum for one game: concious, subConcious, iQLevel and memoryAbility count positively
    /// and unConcious negatively. With one piece left it is 4.8 + 5.0 - 1.0 + 5 + 5 = 18.8, the
    /// highest any branch gives. With 21 to 30 pieces left it is 1 + 0.5 - 4.5 + 0.5 + 1.5 = -1.0,
    /// so a poor game lowers the running total.
    /// </summary>
    float abilitiesCount;
    /// <summary>
    /// The five scores are overwritten together by one piecesLeft branch in GameOverPopUp.
    /// DisplayText, the slider coroutines, the signed sum and the star loops then read them. They
    /// start at 0, and when no branch matches they keep whatever the previous call left.
    /// </summary>
    float concious;
    float subConcious;
    float unConcious;
    float iQLevel;
    float memoryAbility;
    /// <summary>
    /// Horizontal offsets for placing stars. GameOverPopUp sets all five to 0.0 at its start, and
    /// of these only conciousStarDistance is passed to Translate in the star loops.
    /// </summary>
    float conciousStarDistance;
    float subConciousStarDistance;
    float unConciousStarDistance;
    float iqLevelStarDistance;
    float memoryAbilityStarDistance;

    /// <summary>
    /// Static wrapper with no storage of its own: every read and write goes straight to
    /// DatabaseManager.playerLevel. A level set here is therefore what any other reader of that
    /// field sees. A ladder step that matches no range leaves it as it was.
    /// </summary>
    static int playerLevel { get { return DatabaseManager.playerLevel; } set { DatabaseManager.playerLevel = value; } }
    /// <summary>
    /// Holds the most recent Player built in LevelAcheiveReward. It is assigned only there, inside
    /// the login-flag branches, and is then turned into the dictionary sent to the database.
    /// </summary>
    Player player;

    /// <summary>
    /// Delay and step for the IQ slider animation. Every 0.05 s the slider advances by 0.1, so an
    /// average of 5.0 needs 50 steps, at least 2.5 s plus frame rounding. fillQuantityForIQ is both
    /// the next slider value and the loop counter, and nothing in this class resets it. A second
    /// DisplayText call therefore resumes from where the previous animation stopped.
    /// </summary>
    float timeToWaitForIQ = 0.05f;
    float fillQuantityForIQ = 0.1f;
    /// <summary>
    /// Same scheme for the memory slider. It uses separate fields, so the two coroutines run side
    /// by side without sharing a counter.
    /// </summary>
    float timeToWaitForMemory = 0.05f;
    float fillQuantityForMemory = 0.1f;

    //Creating Singleton Instance.
    void Awake()
    {
        // Plain assignment with no duplicate check, so if more than one GameOverManager wakes, the
        // last Awake to run wins. Code that reads GameOverManager.Instance before any Awake has
        // run sees null.
        Instance = this;
    }

    //This function will display all abilities and average IQ, Memory slider values.
    void DisplayText()
    {
        //Displaying level of abilities.
        GameObject.FindGameObjectWithTag("ConciousText").GetComponent<TextMeshProUGUI>().text = concious + "";
        // Each label is found by tag on every call. FindGameObjectWithTag returns null when no
        // active object carries the tag, and GetComponent on null would then throw, so every
        // tagged label must be active when this runs. Joining a float with an empty string uses
        // its default ToString, so 5f shows as 5 and 4.8f as 4.8.
        GameObject.FindGameObjectWithTag("SubConciousText").GetComponent<TextMeshProUGUI>().text = subConcious + "";
        GameObject.FindGameObjectWithTag("UnConciousText").GetComponent<TextMeshProUGUI>().text = unConcious + "";
        GameObject.FindGameObjectWithTag("IQLevelText").GetComponent<TextMeshProUGUI>().text = iQLevel + "";
        GameObject.FindGameObjectWithTag("MemoryAbilityText").GetComponent<TextMeshProUGUI>().text = memoryAbility + "";
        // DatabaseManager.averageIQ is a running sum, and GameOverPopUp adds iQLevel to it only
        // after DisplayText returns. So this game's value is added here by hand and the divisor is
        // gamePlayed + 1. The float cast keeps the division from truncating. Example: a stored sum
        // of 20 after 4 games with iQLevel 5 gives (20 + 5) / 5 = 5, which Math.Round to one
        // decimal prints as 5. Math.Round rounds halves to even by default.
        GameObject.Find("AverageIQ_Text").GetComponent<TextMeshProUGUI>().text = Math.Round(Convert.ToSingle(((float)DatabaseManager.averageIQ + iQLevel) / (DatabaseManager.gamePlayed + 1)), 1) + "";

        //Wait for next iteration to set value of IQ slider.
        StartCoroutine(WaitForSecondsIQ());
        // Memory uses the same formula with DatabaseManager.averageMemory. Example: a sum of 17.5
        // after 4 games plus memoryAbility 4.5 gives 22 / 5 = 4.4. The IQ coroutine started just
        // above runs only up to its first yield before control returns here, so both labels are
        // set in the same frame.
        GameObject.Find("AverageMemory_Text").GetComponent<TextMeshProUGUI>().text = Math.Round(Convert.ToSingle(((float)DatabaseManager.averageMemory + memoryAbility) / (DatabaseManager.gamePlayed + 1)), 1) + "";

        //Wait for next iteration to set value of memory slider.
        StartCoroutine(WaitForSecondsMemory());
    }

    //Wait for n number of seconds to run the code.
    IEnumerator WaitForSecondsIQ()
    {
        // Each pass waits before acting, so even the first slider change appears 0.05 s after
        // DisplayText starts the chain.
        yield return new WaitForSeconds(timeToWaitForIQ);
        // The stop bound is the same average the label shows, read fresh from DatabaseManager's
        // statics on every pass rather than cached. Any change to those statics while the chain
        // runs moves the point where it stops.
        if (fillQuantityForIQ <= Convert.ToSingle(((float)DatabaseManager.averageIQ + iQLevel) / (DatabaseManager.gamePlayed + 1)))
        {
            // The slider is looked up by tag on each pass. Its value is set to the counter before
            // the counter grows, so the last value shown is the largest step not above the
            // average. Example: an average of 0.35 shows 0.1, 0.2 and 0.3, then 0.4 <= 0.35 fails
            // and the chain ends. A Slider clamps its value to its own min and max, so steps past
            // its maximum leave it full.
            GameObject.FindGameObjectWithTag("AverageIQSlider").GetComponent<Slider>().value = fillQuantityForIQ;
            // Adding 0.1f repeatedly carries float rounding, so when the average falls exactly on
            // a tenth, the last step may or may not pass the check.
            fillQuantityForIQ += 0.1f;
            // Instead of looping, each pass starts a fresh coroutine and then ends, so one
            // DisplayText call keeps only one waiting instance of this chain. A second DisplayText
            // while a chain is alive starts another chain on the same counter field, and both
            // advance it.
            StartCoroutine(WaitForSecondsIQ()); //Go for the next iteration.
        }
    }

    //Wait for n number of seconds to run the code.
    IEnumerator WaitForSecondsMemory()
    {
        // Starts the memory chain's 0.05 s wait, independent of the IQ chain's timing.
        yield return new WaitForSeconds(timeToWaitForMemory);
        // Same stop rule against the memory average. With a fresh counter of 0.1, an average below
        // 0.1 fails the first check and the slider is never touched.
        if (fillQuantityForMemory <= Convert.ToSingle(((float)DatabaseManager.averageMemory + memoryAbility) / (DatabaseManager.gamePlayed + 1)))
        {
            // The AverageMemorySlider tag must resolve to an active object with a Slider.
            // Otherwise this pass throws, and Unity stops a coroutine that throws, so the chain
            // ends there.
            GameObject.FindGameObjectWithTag("AverageMemorySlider").GetComponent<Slider>().value = fillQuantityForMemory;
            // Advances the memory counter only after the slider shows the old value, matching the
            // IQ chain's order.
            fillQuantityForMemory += 0.1f;
            // Chains to the next pass exactly as the IQ coroutine does. A counter already above
            // the average when DisplayText runs ends the chain after one wait.
            StartCoroutine(WaitForSecondsMemory()); //Go for next iteration.
        }
    }

    //This function will reward gold coins for increasing level.
    void LevelAcheiveReward(int sugarReward)
    {
        // The marker stores the reward amount, and each caller passes the lower bound of the range
        // just entered. GameOverPopUp compares the stored value with that bound, so a range pays
        // out once until another range's reward overwrites the marker. PlayerPrefs is kept on the
        // device, so the marker is shared by whichever account logs in there.
        PlayerPrefs.SetInt("check", sugarReward); //This togle check will reward the coins only once at the new level.
        // The sugar increment sits inside the constructor argument, so DatabaseManager.sugar grows
        // only in a branch whose login flag is set. When fbLoggedIn is true, the googleLoggedIn
        // branch is skipped even if that flag is also set.
        if (DatabaseManager.sharedInstance.fbLoggedIn)
        {
            // Example: with sugar at 250 and a reward of 100, the Player is built with 350, and
            // the static already holds 350 when the label loop below runs.
            player = new Player(FBManager.Instance.FBId, (DatabaseManager.sugar += sugarReward));
        }
        else if (DatabaseManager.sharedInstance.googleLoggedIn)
        {
            // Social.localUser.id is the user id from Unity's Social API. On this login path it
            // takes the place of FBManager.Instance.FBId as the key.
            player = new Player(Social.localUser.id, (DatabaseManager.sugar += sugarReward));
        }

        //Converting object into dictionary so that we can pass into db.
        Dictionary<string, object> playerSugar = player.ToDictionarySugars();

        //Updating the Sugar coin to database.
        if (DatabaseManager.sharedInstance.fbLoggedIn)
        {
            // UpdateChildrenAsync merges only the keys in the dictionary into the node that
            // Router.PlayerWithUID returns, leaving the player's other children in place. The
            // returned task is not awaited, so the modal and labels below update without waiting
            // for the write.
            Router.PlayerWithUID(FBManager.Instance.FBId).UpdateChildrenAsync(playerSugar);
        }
        else if ((DatabaseManager.sharedInstance.googleLoggedIn))
        {
            // Same update keyed by the Social user id. The flags are tested in the same order as
            // above, so the key always matches the one used to build the Player.
            Router.PlayerWithUID(Social.localUser.id).UpdateChildrenAsync(playerSugar);
        }

        //Opening level achieved notification box.
        LevelAcheivedModal.Instance.OpenLevelAcheivedModal();

        //Displaying The updated sugar coins.
        GameObject[] totalSugarCoins = GameObject.FindGameObjectsWithTag("Sugars");
        // Every object tagged Sugars gets the new total, so several coin counters on screen stay
        // in step. FindGameObjectsWithTag returns an empty array when none match, and the loop
        // then does nothing.
        foreach (GameObject totalSugarCoin in totalSugarCoins)
        {
            // Shows DatabaseManager.sugar after the increment above, for example 350 in the
            // earlier example.
            totalSugarCoin.GetComponent<TextMeshProUGUI>().text = DatabaseManager.sugar + "";
        }
    }

    //This function will manage IQ and Memory levels,
    //Player Level will be calculated.
    //Display star hierarchy.
    public void GameOverPopUp(int piecesLeft, int score)
    {
        //Resetting distance between each stars.
        conciousStarDistance = 0.0f;
        // The remaining offsets are zeroed with the first one on every call, before the star loops
        // at the end read them.
        subConciousStarDistance = 0.0f;
        unConciousStarDistance = 0.0f;
        iqLevelStarDistance = 0.0f;
        memoryAbilityStarDistance = 0.0f;
        // PlayerPrefs.GetInt returns 0 for a key that was never set. On a device with no earlier
        // reward, every range from level 1 up therefore differs from the marker.
        int check = PlayerPrefs.GetInt("check");

        //Displaying score and puzzle pieces left
        GameObject obj = GameObject.FindGameObjectWithTag("ScoreGameOver");
        // score is only displayed. This method uses it in no other calculation.
        obj.GetComponent<TextMeshProUGUI>().text = score + "";

        GameObject objLevel = GameObject.FindGameObjectWithTag("MindLevelGameOver");
        // The label tagged MindLevelGameOver shows piecesLeft, the same count that selects the
        // ability scores below.
        objLevel.GetComponent<TextMeshProUGUI>().text = piecesLeft + "";

        // The branches are separate ifs, not else-ifs, but their conditions never overlap, so at
        // most one of them sets the scores and calls DisplayText. A piecesLeft of 0, below 0 or
        // above 30 matches none: DisplayText does not run, the scores keep their previous values
        // (0 on the first call), and every step after the branches still runs with them. As
        // piecesLeft grows, concious, subConcious and iQLevel never rise and unConcious never
        // falls.
        if (piecesLeft == 1)
        {
            // One piece left: the signed sum is 18.8, and the star loops place 5, 5, 1, 5 and 5
            // stars, because each loop count is its value rounded up.
            concious = 4.8f;
            subConcious = 5.0f;
            unConcious = 1.0f;
            iQLevel = 5f;
            memoryAbility = 5f;
            // DisplayText must come after the five assignments, because it reads them for the
            // labels and slider bounds. It also runs before the running sums are increased further
            // down, which is why it adds this game's values itself.
            DisplayText();
        }
        // Two pieces left: sum 4.7 + 4.7 - 1.2 + 4.7 + 4.8 = 17.7, with stars 5, 5, 2, 5, 5. A
        // value of 1.2 rounds up to two stars.
        if (piecesLeft == 2)
        {
            concious = 4.7f;
            subConcious = 4.7f;
            unConcious = 1.2f;
            iQLevel = 4.7f;
            memoryAbility = 4.8f;
            DisplayText();
        }

        // Three pieces left: sum 4.5 + 4.4 - 1.5 + 4.5 + 4.5 = 16.4, with stars 5, 5, 2, 5, 5.
        if (piecesLeft == 3)
        {
            concious = 4.5f;
            subConcious = 4.4f;
            unConcious = 1.5f;
            iQLevel = 4.5f;
            memoryAbility = 4.5f;
            DisplayText();
        }
        // Four pieces left: sum 4.2 + 4.0 - 1.8 + 4.5 + 4.2 = 15.1. An exact 4.0 gives four
        // subConcious stars, not five.
        if (piecesLeft == 4)
        {
            concious = 4.2f;
            subConcious = 4.0f;
            unConcious = 1.8f;
            iQLevel = 4.5f;
            memoryAbility = 4.2f;
            DisplayText();
        }
        // Five pieces left: sum 4.0 + 3.8 - 2.0 + 4.1 + 4.0 = 13.9, with stars 4, 4, 2, 5, 4.
        if (piecesLeft == 5)
        {
            concious = 4.0f;
            subConcious = 3.8f;
            unConcious = 2.0f;
            iQLevel = 4.1f;
            memoryAbility = 4.0f;
            DisplayText();
        }
        // Six pieces left: sum 3.7 + 3.5 - 2.3 + 4 + 4.7 = 13.6. memoryAbility here is 4.7, above
        // the 4.0 for five pieces, so this branch draws five memory stars to that branch's four.
        if (piecesLeft == 6)
        {
            concious = 3.7f;
            subConcious = 3.5f;
            unConcious = 2.3f;
            iQLevel = 4f;
            memoryAbility = 4.7f;
            DisplayText();
        }
        // Seven pieces left: sum 3.5 + 3.2 - 2.5 + 3.8 + 4.5 = 12.5, with stars 4, 4, 3, 4, 5.
        if (piecesLeft == 7)
        {
            concious = 3.5f;
            subConcious = 3.2f;
            unConcious = 2.5f;
            iQLevel = 3.8f;
            memoryAbility = 4.5f;
            DisplayText();
        }
        // Eight pieces left: sum 3.2 + 3.0 - 2.7 + 3.5 + 4.2 = 11.2, with stars 4, 3, 3, 4, 5.
        if (piecesLeft == 8)
        {
            concious = 3.2f;
            subConcious = 3.0f;
            unConcious = 2.7f;
            iQLevel = 3.5f;
            memoryAbility = 4.2f;
            DisplayText();
        }
        // Nine pieces left: sum 3.0 + 2.7 - 3.0 + 3.0 + 4.0 = 9.7. Three scores are whole numbers,
        // giving exactly three stars each.
        if (piecesLeft == 9)
        {
            concious = 3.0f;
            subConcious = 2.7f;
            unConcious = 3.0f;
            iQLevel = 3.0f;
            memoryAbility = 4.0f;
            DisplayText();
        }
        // Ten pieces left: sum 2.7 + 2.5 - 3.0 + 2.5 + 3.5 = 8.2, with stars 3, 3, 3, 3, 4.
        if (piecesLeft == 10)
        {
            concious = 2.7f;
            subConcious = 2.5f;
            unConcious = 3.0f;
            iQLevel = 2.5f;
            memoryAbility = 3.5f;
            DisplayText();
        }
        // Eleven pieces left: sum 2.5 + 2.0 - 3.2 + 2.0 + 3.2 = 6.5, with stars 3, 2, 4, 2, 4.
        if (piecesLeft == 11)
        {
            concious = 2.5f;
            subConcious = 2.0f;
            unConcious = 3.2f;
            iQLevel = 2.0f;
            memoryAbility = 3.2f;
            DisplayText();
        }
        // Twelve pieces left: sum 2.2 + 1.8 - 3.5 + 1.8 + 3 = 5.3, with stars 3, 2, 4, 2, 3.
        if (piecesLeft == 12)
        {
            concious = 2.2f;
            subConcious = 1.8f;
            unConcious = 3.5f;
            iQLevel = 1.8f;
            memoryAbility = 3f;
            DisplayText();
        }
        // From here each branch covers a range of counts with inclusive bounds. Thirteen to
        // fifteen pieces give a sum of 2 + 1.5 - 3.8 + 1.5 + 2.5 = 3.7.
        if (piecesLeft >= 13 && piecesLeft <= 15)
        {
            concious = 2f;
            subConcious = 1.5f;
            unConcious = 3.8f;
            iQLevel = 1.5f;
            memoryAbility = 2.5f;
            DisplayText();
        }
        // Sixteen to twenty pieces: sum 1.5 + 1 - 4 + 1 + 2 = 1.5, the last branch with a positive
        // sum.
        if (piecesLeft >= 16 && piecesLeft <= 20)
        {
            concious = 1.5f;
            subConcious = 1f;
            unConcious = 4f;
            iQLevel = 1f;
            memoryAbility = 2f;
            DisplayText();
        }
        // Twenty-one to thirty pieces: sum -1.0, so the running ability total drops by one each
        // such game. unConcious at 4.5 draws five stars, its most in any branch.
        if (piecesLeft >= 21 && piecesLeft <= 30)
        {
            concious = 1f;
            subConcious = 0.5f;
            unConcious = 4.5f;
            iQLevel = 0.5f;
            memoryAbility = 1.5f;
            DisplayText();
        }

        //User abilities count in a game session.
        abilitiesCount = (concious + subConcious + unConcious * (-1.0f)) + iQLevel + memoryAbility;

        //Calculation to update average IQ and memory.
        if (DatabaseManager.sharedInstance.fbLoggedIn)
        {
            // The += inside the arguments updates DatabaseManager.averageIQ and averageMemory
            // first and passes the new sums, so the stored values stay running totals that
            // DisplayText divides by gamePlayed + 1. When both login flags are false, neither
            // total changes. Example: sums of 20 and 17.5 with iQLevel 5 and memoryAbility 4.5 are
            // written as 25 and 22.
            DatabaseManager.sharedInstance.WritePlayerAverageAbility(FBManager.Instance.FBId, DatabaseManager.averageIQ += iQLevel, DatabaseManager.averageMemory += memoryAbility);
        }
        else if (DatabaseManager.sharedInstance.googleLoggedIn)
        {
            // Same write keyed by the Social user id, reached only when fbLoggedIn is false.
            DatabaseManager.sharedInstance.WritePlayerAverageAbility(Social.localUser.id, DatabaseManager.averageIQ += iQLevel, DatabaseManager.averageMemory += memoryAbility);
        }

        //Updating player ability.
        double playerAbility = DatabaseManager.playerAbilities += abilitiesCount;
        // Unlike the averages, DatabaseManager.playerAbilities grows whatever the login state, and
        // the ladder tests the local copy. The ranges are half-open and contiguous below 863275,
        // so every total under it, negatives included, picks exactly one branch. A total of 863275
        // or more picks none, leaving the level, database and marker as they were. Example: 95
        // plus 18.8 gives 113.8, in the 100 to 160 range.
        if (playerAbility < 100)
        {
            //No star for the player.
            playerLevel = 0;
            // Level 0 writes the level but never calls LevelAcheiveReward, so the marker keeps the
            // last range paid. A total that slips from 100.5 to 99.5 after a -1.0 game and later
            // climbs above 100 again finds the marker still at 100 and pays nothing.
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                // WritePlayerLevel is passed the running ability total together with the level, in
                // every branch of the ladder.
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                // Only the googleLoggedIn path calls GPGManager.Instance.SaveHighScore, and it
                // passes the level rather than the score or the ability total. No fbLoggedIn path
                // in the ladder makes this call.
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 100 && playerAbility < 160)
        {
            //1 star for the player.
            playerLevel = 1;
            // Level 1 covers totals from 100 up to but not including 160. Starting from 0, six
            // best-case games of 18.8 reach it, since five give only 94.
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }

            //Reward only for more than 100 level.
            if (PlayerPrefs.GetInt("check") != 100)
            {
                // For levels 1 and 2 the reward follows the level write, while from level 3 up it
                // comes before playerLevel is set. LevelAcheiveReward's own statements do not read
                // playerLevel, so the values it writes are the same in either order. Here the
                // payout is 100 sugar.
                LevelAcheiveReward(100);
            }
        }
        else if (playerAbility >= 160 && playerAbility < 256)
        {
            //2 star for the player.
            playerLevel = 2;
            // Level 2 spans 160 to 256, 96 wide. At 18.8 per game, getting through it from its
            // lower edge takes at least six games.
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }

            //Reward only for more than 160 level.
            if (PlayerPrefs.GetInt("check") != 160)
            {
                // Pays 160 and sets the marker to 160. A later game whose total is still in this
                // range reads 160 and skips the payout.
                LevelAcheiveReward(160);
            }
        }
        else if (playerAbility >= 256 && playerAbility < 409)
        {
            //3 star for the player.
            if (PlayerPrefs.GetInt("check") != 256)
            {
                // Level 3 spans 256 to 409, 153 wide, at least nine best-case games. The reward
                // call comes first in this and every later branch.
                LevelAcheiveReward(256);
            }
            // Set after the reward, so anything that LevelAcheivedModal reads from playerLevel
            // during that call would still hold the previous level.
            playerLevel = 3;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 409 && playerAbility < 654)
        {
            //4 star for the player.
            //Reward only for more than 409 level.
            if (PlayerPrefs.GetInt("check") != 409)
            {
                // Level 4 spans 409 to 654, 245 wide, at least 14 best-case games. A total of 500
                // lands here.
                LevelAcheiveReward(409);
            }
            playerLevel = 4;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 654 && playerAbility < 1046)
        {
            //5 star for the player.
            //Reward only for more than 654 level.
            if (PlayerPrefs.GetInt("check") != 654)
            {
                // Level 5 spans 654 to 1046, 392 wide, at least 21 best-case games.
                LevelAcheiveReward(654);
            }
            playerLevel = 5;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 1046 && playerAbility < 1673)
        {
            //6 star for player.
            if (PlayerPrefs.GetInt("check") != 1046)
            {
                // Level 6 spans 1046 to 1673. A player whose total enters each range from level 1
                // to 6 in turn collects 100 + 160 + 256 + 409 + 654 + 1046 = 2625 sugar.
                LevelAcheiveReward(1046);
            }
            playerLevel = 6;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 1673 && playerAbility < 2676)
        {
            //7 star for player.
            if (PlayerPrefs.GetInt("check") != 1673)
            {
                // Level 7 spans 1673 to 2676, 1003 wide, at least 54 best-case games.
                LevelAcheiveReward(1673);
            }
            playerLevel = 7;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 2676 && playerAbility < 4281)
        {
            //8 star for player.
            if (PlayerPrefs.GetInt("check") != 2676)
            {
                // Level 8 spans 2676 to 4281, 1605 wide, at least 86 best-case games.
                LevelAcheiveReward(2676);
            }
            playerLevel = 8;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 4281 && playerAbility < 6849)
        {
            //9 star for player.
            if (PlayerPrefs.GetInt("check") != 4281)
            {
                // Level 9 spans 4281 to 6849, 2568 wide, the widest range below level 45.
                LevelAcheiveReward(4281);
            }
            playerLevel = 9;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 6849 && playerAbility < 7533)
        {
            //10 star for player.
            if (PlayerPrefs.GetInt("check") != 6849)
            {
                // Level 10 spans 6849 to 7533, only 684 wide after the 2568 of level 9, so about
                // 37 best-case games cross it. Entering levels 1 to 10 in turn pays 18104 sugar in
                // all.
                LevelAcheiveReward(6849);
            }
            playerLevel = 10;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 7533 && playerAbility < 8286)
        {
            //11 star for player.
            if (PlayerPrefs.GetInt("check") != 7533)
            {
                // Level 11 spans 7533 to 8286. A total of 8000 lands here because 7533 <= 8000 <
                // 8286.
                LevelAcheiveReward(7533);
            }
            playerLevel = 11;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 8286 && playerAbility < 9114)
        {
            //12 star for player.
            if (PlayerPrefs.GetInt("check") != 8286)
            {
                // Level 12 spans 8286 to 9114, 828 wide, at least 45 best-case games.
                LevelAcheiveReward(8286);
            }
            playerLevel = 12;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 9114 && playerAbility < 10025)
        {
            //13 star for player.
            if (PlayerPrefs.GetInt("check") != 9114)
            {
                // Level 13 spans 9114 to 10025, 911 wide. From here the range widths grow by
                // roughly a tenth each level for a stretch.
                LevelAcheiveReward(9114);
            }
            playerLevel = 13;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 10025 && playerAbility < 11027)
        {
            //14 star for player.
            if (PlayerPrefs.GetInt("check") != 10025)
            {
                // Level 14 spans 10025 to 11027, 1002 wide, at least 54 best-case games.
                LevelAcheiveReward(10025);
            }
            playerLevel = 14;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 11027 && playerAbility < 12129)
        {
            //15 star for player.
            if (PlayerPrefs.GetInt("check") != 11027)
            {
                // Level 15 spans 11027 to 12129, 1102 wide.
                LevelAcheiveReward(11027);
            }
            playerLevel = 15;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 12129 && playerAbility < 13341)
        {
            //16 star for player.
            if (PlayerPrefs.GetInt("check") != 12129)
            {
                // Level 16 spans 12129 to 13341, 1212 wide, at least 65 best-case games.
                LevelAcheiveReward(12129);
            }
            playerLevel = 16;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 13341 && playerAbility < 14675)
        {
            //17 star for player.
            if (PlayerPrefs.GetInt("check") != 13341)
            {
                // Level 17 spans 13341 to 14675, 1334 wide.
                LevelAcheiveReward(13341);
            }
            playerLevel = 17;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 14675 && playerAbility < 16142)
        {
            //18 star for player.
            if (PlayerPrefs.GetInt("check") != 14675)
            {
                // Level 18 spans 14675 to 16142, 1467 wide, at least 79 best-case games.
                LevelAcheiveReward(14675);
            }
            playerLevel = 18;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 16142 && playerAbility < 17756)
        {
            //19 star for player.
            if (PlayerPrefs.GetInt("check") != 16142)
            {
                // Level 19 spans 16142 to 17756, 1614 wide.
                LevelAcheiveReward(16142);
            }
            playerLevel = 19;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 17756 && playerAbility < 19531)
        {
            //20 star for player.
            if (PlayerPrefs.GetInt("check") != 17756)
            {
                // Level 20 spans 17756 to 19531, 1775 wide, at least 95 best-case games. The
                // payout is 17756 sugar, as large as the range's lower bound.
                LevelAcheiveReward(17756);
            }
            playerLevel = 20;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 19531 && playerAbility < 21485)
        {
            //21 star for player.
            if (PlayerPrefs.GetInt("check") != 19531)
            {
                // Level 21 spans 19531 to 21485, 1954 wide, more than 100 best-case games.
                LevelAcheiveReward(19531);
            }
            playerLevel = 21;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 21485 && playerAbility < 23630)
        {
            //22 star for player.
            if (PlayerPrefs.GetInt("check") != 21485)
            {
                // Level 22 spans 21485 to 23630, 2145 wide, at least 115 best-case games.
                LevelAcheiveReward(21485);
            }
            playerLevel = 22;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 23630 && playerAbility < 25993)
        {
            //23 star for player.
            if (PlayerPrefs.GetInt("check") != 23630)
            {
                LevelAcheiveReward(23630);
            }
            playerLevel = 23;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 25993 && playerAbility < 28592)
        {
            //24 star for player.
            if (PlayerPrefs.GetInt("check") != 25993)
            {
                LevelAcheiveReward(25993);
            }
            playerLevel = 24;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 28592 && playerAbility < 31451)
        {
            //25 star for player.
            if (PlayerPrefs.GetInt("check") != 28592)
            {
                // Level 25 spans 28592 to 31451, 2859 wide, at least 153 best-case games.
                LevelAcheiveReward(28592);
            }
            playerLevel = 25;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 31451 && playerAbility < 34596)
        {
            //26 star for player.
            if (PlayerPrefs.GetInt("check") != 31451)
            {
                LevelAcheiveReward(31451);
            }
            playerLevel = 26;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 34596 && playerAbility < 38055)
        {
            //27 star for player.
            if (PlayerPrefs.GetInt("check") != 34596)
            {
                LevelAcheiveReward(34596);
            }
            playerLevel = 27;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 38055 && playerAbility < 41860)
        {
            //28 star for player.
            if (PlayerPrefs.GetInt("check") != 38055)
            {
                LevelAcheiveReward(38055);
            }
            playerLevel = 28;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 41860 && playerAbility < 46046)
        {
            //29 star for player.
            if (PlayerPrefs.GetInt("check") != 41860)
            {
                LevelAcheiveReward(41860);
            }
            playerLevel = 29;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 46046 && playerAbility < 50650)
        {
            //30 star for player.
            if (PlayerPrefs.GetInt("check") != 46046)
            {
                // Level 30 spans 46046 to 50650, 4604 wide, at least 245 best-case games.
                LevelAcheiveReward(46046);
            }
            playerLevel = 30;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 50650 && playerAbility < 55715)
        {
            //31 star for player.
            if (PlayerPrefs.GetInt("check") != 50650)
            {
                LevelAcheiveReward(50650);
            }
            playerLevel = 31;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 55715 && playerAbility < 61286)
        {
            //32 star for player.
            if (PlayerPrefs.GetInt("check") != 55715)
            {
                LevelAcheiveReward(55715);
            }
            playerLevel = 32;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 61286 && playerAbility < 67414)
        {
            //33 star for player.
            if (PlayerPrefs.GetInt("check") != 61286)
            {
                LevelAcheiveReward(61286);
            }
            playerLevel = 33;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 67414 && playerAbility < 74155)
        {
            //34 star for player.
            if (PlayerPrefs.GetInt("check") != 67414)
            {
                LevelAcheiveReward(67414);
            }
            playerLevel = 34;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 74155 && playerAbility < 81570)
        {
            //35 star for player.
            if (PlayerPrefs.GetInt("check") != 74155)
            {
                LevelAcheiveReward(74155);
            }
            playerLevel = 35;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 81570 && playerAbility < 89727)
        {
            //36 star for player.
            if (PlayerPrefs.GetInt("check") != 81570)
            {
                LevelAcheiveReward(81570);
            }
            playerLevel = 36;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 89727 && playerAbility < 98699)
        {
            //37 star for player.
            if (PlayerPrefs.GetInt("check") != 89727)
            {
                LevelAcheiveReward(89727);
            }
            playerLevel = 37;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 98699 && playerAbility < 108568)
        {
            //38 star for player.
            if (PlayerPrefs.GetInt("check") != 98699)
            {
                // Level 38 spans 98699 to 108568, 9869 wide. At 18.8 per game, 98699 alone takes
                // 5250 best-case games to reach from 0.
                LevelAcheiveReward(98699);
            }
            playerLevel = 38;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 108568 && playerAbility < 119424)
        {
            //39 star for player.
            if (PlayerPrefs.GetInt("check") != 108568)
            {
                LevelAcheiveReward(108568);
            }
            playerLevel = 39;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 119424 && playerAbility < 131366)
        {
            //40 star for player.
            if (PlayerPrefs.GetInt("check") != 119424)
            {
                LevelAcheiveReward(119424);
            }
            playerLevel = 40;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 131366 && playerAbility < 144502)
        {
            //41 star for player.
            if (PlayerPrefs.GetInt("check") != 131366)
            {
                LevelAcheiveReward(131366);
            }
            playerLevel = 41;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 144502 && playerAbility < 158952)
        {
            //42 star for player.
            if (PlayerPrefs.GetInt("check") != 144502)
            {
                LevelAcheiveReward(144502);
            }
            playerLevel = 42;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 158952 && playerAbility < 174847)
        {
            //43 star for player.
            if (PlayerPrefs.GetInt("check") != 158952)
            {
                LevelAcheiveReward(158952);
            }
            playerLevel = 43;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 174847 && playerAbility < 192331)
        {
            //44 star for player.
            if (PlayerPrefs.GetInt("check") != 174847)
            {
                LevelAcheiveReward(174847);
            }
            playerLevel = 44;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 192331 && playerAbility < 211564)
        {
            //45 star for player.
            if (PlayerPrefs.GetInt("check") != 192331)
            {
                LevelAcheiveReward(192331);
            }
            playerLevel = 45;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 211564 && playerAbility < 232720)
        {
            //46 star for player.
            if (PlayerPrefs.GetInt("check") != 211564)
            {
                LevelAcheiveReward(211564);
            }
            playerLevel = 46;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 232720 && playerAbility < 255992)
        {
            //47 star for player.
            if (PlayerPrefs.GetInt("check") != 232720)
            {
                LevelAcheiveReward(232720);
            }
            playerLevel = 47;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 255992 && playerAbility < 281592)
        {
            //48 star for player.
            if (PlayerPrefs.GetInt("check") != 255992)
            {
                // Level 48 spans 255992 to 281592, 25600 wide, at least 1362 best-case games.
                LevelAcheiveReward(255992);
            }
            playerLevel = 48;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 281592 && playerAbility < 309751)
        {
            //49 star for player.
            if (PlayerPrefs.GetInt("check") != 281592)
            {
                // Level 49 spans 281592 to 309751, 28159 wide, the widest range in the ladder.
                LevelAcheiveReward(281592);
            }
            playerLevel = 49;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 309751 && playerAbility < 315946)
        {
            //50 star for player.
            if (PlayerPrefs.GetInt("check") != 309751)
            {
                // Level 50 spans 309751 to 315946, only 6195 wide, about 330 best-case games,
                // after the 28159 of level 49.
                LevelAcheiveReward(309751);
            }
            playerLevel = 50;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 315946 && playerAbility < 322264)
        {
            //51 star for player.
            if (PlayerPrefs.GetInt("check") != 315946)
            {
                // Level 51 spans 315946 to 322264, 6318 wide. Widths grow again slowly from here.
                LevelAcheiveReward(315946);
            }
            playerLevel = 51;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 322264 && playerAbility < 328709)
        {
            //52 star for player.
            if (PlayerPrefs.GetInt("check") != 322264)
            {
                LevelAcheiveReward(322264);
            }
            playerLevel = 52;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 328709 && playerAbility < 335283)
        {
            //53 star for player.
            if (PlayerPrefs.GetInt("check") != 328709)
            {
                LevelAcheiveReward(328709);
            }
            playerLevel = 53;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 335283 && playerAbility < 341988)
        {
            //54 star for player.
            if (PlayerPrefs.GetInt("check") != 335283)
            {
                LevelAcheiveReward(335283);
            }
            playerLevel = 54;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 341988 && playerAbility < 348827)
        {
            //55 star for player.
            if (PlayerPrefs.GetInt("check") != 341988)
            {
                LevelAcheiveReward(341988);
            }
            playerLevel = 55;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 348827 && playerAbility < 355803)
        {
            //56 star for player.
            if (PlayerPrefs.GetInt("check") != 348827)
            {
                LevelAcheiveReward(348827);
            }
            playerLevel = 56;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 355803 && playerAbility < 362919)
        {
            //57 star for player.
            if (PlayerPrefs.GetInt("check") != 355803)
            {
                LevelAcheiveReward(355803);
            }
            playerLevel = 57;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 362919 && playerAbility < 370177)
        {
            //58 star for player.
            if (PlayerPrefs.GetInt("check") != 362919)
            {
                LevelAcheiveReward(362919);
            }
            playerLevel = 58;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 370177 && playerAbility < 377580)
        {
            //59 star for player.
            if (PlayerPrefs.GetInt("check") != 370177)
            {
                LevelAcheiveReward(370177);
            }
            playerLevel = 59;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 377580 && playerAbility < 385131)
        {
            //60 star for player.
            if (PlayerPrefs.GetInt("check") != 377580)
            {
                LevelAcheiveReward(377580);
            }
            playerLevel = 60;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 385131 && playerAbility < 392833)
        {
            //61 star for player.
            if (PlayerPrefs.GetInt("check") != 385131)
            {
                LevelAcheiveReward(385131);
            }
            playerLevel = 61;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 392833 && playerAbility < 406689)
        {
            //62 star for player.
            if (PlayerPrefs.GetInt("check") != 392833)
            {
                LevelAcheiveReward(392833);
            }
            playerLevel = 62;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 406689 && playerAbility < 414702)
        {
            //63 star for player.
            if (PlayerPrefs.GetInt("check") != 406689)
            {
                LevelAcheiveReward(406689);
            }
            playerLevel = 63;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 414702 && playerAbility < 422996)
        {
            //64 star for player.
            if (PlayerPrefs.GetInt("check") != 414702)
            {
                LevelAcheiveReward(414702);
            }
            playerLevel = 64;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 422996 && playerAbility < 431455)
        {
            //65 star for player.
            if (PlayerPrefs.GetInt("check") != 422996)
            {
                LevelAcheiveReward(422996);
            }
            playerLevel = 65;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 431455 && playerAbility < 440084)
        {
            //66 star for player.
            if (PlayerPrefs.GetInt("check") != 431455)
            {
                LevelAcheiveReward(431455);
            }
            playerLevel = 66;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 440084 && playerAbility < 448885)
        {
            //67 star for player.
            if (PlayerPrefs.GetInt("check") != 440084)
            {
                LevelAcheiveReward(440084);
            }
            playerLevel = 67;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 448885 && playerAbility < 457862)
        {
            //68 star for player.
            if (PlayerPrefs.GetInt("check") != 448885)
            {
                LevelAcheiveReward(448885);
            }
            playerLevel = 68;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 457862 && playerAbility < 467019)
        {
            //69 star for player.
            if (PlayerPrefs.GetInt("check") != 457862)
            {
                LevelAcheiveReward(457862);
            }
            playerLevel = 69;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 467019 && playerAbility < 476359)
        {
            //70 star for player.
            if (PlayerPrefs.GetInt("check") != 467019)
            {
                LevelAcheiveReward(467019);
            }
            playerLevel = 70;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 476359 && playerAbility < 485886)
        {
            //71 star for player.
            if (PlayerPrefs.GetInt("check") != 476359)
            {
                LevelAcheiveReward(476359);
            }
            playerLevel = 71;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 485886 && playerAbility < 495603)
        {
            //72 star for player.
            if (PlayerPrefs.GetInt("check") != 485886)
            {
                LevelAcheiveReward(485886);
            }
            playerLevel = 72;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 495603 && playerAbility < 505515)
        {
            //73 star for player.
            if (PlayerPrefs.GetInt("check") != 495603)
            {
                LevelAcheiveReward(495603);
            }
            playerLevel = 73;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 505515 && playerAbility < 515625)
        {
            //74 star for player.
            if (PlayerPrefs.GetInt("check") != 505515)
            {
                LevelAcheiveReward(505515);
            }
            playerLevel = 74;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 515625 && playerAbility < 525937)
        {
            //75 star for player.
            if (PlayerPrefs.GetInt("check") != 515625)
            {
                // Level 75 spans 515625 to 525937, 10312 wide, at least 549 best-case games.
                LevelAcheiveReward(515625);
            }
            playerLevel = 75;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 525937 && playerAbility < 536455)
        {
            //76 star for player.
            if (PlayerPrefs.GetInt("check") != 525937)
            {
                LevelAcheiveReward(525937);
            }
            playerLevel = 76;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 536455 && playerAbility < 547184)
        {
            //77 star for player.
            if (PlayerPrefs.GetInt("check") != 536455)
            {
                LevelAcheiveReward(536455);
            }
            playerLevel = 77;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 547184 && playerAbility < 558127)
        {
            //78 star for player.
            if (PlayerPrefs.GetInt("check") != 547184)
            {
                LevelAcheiveReward(547184);
            }
            playerLevel = 78;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 558127 && playerAbility < 569289)
        {
            //79 star for player.
            if (PlayerPrefs.GetInt("check") != 558127)
            {
                LevelAcheiveReward(558127);
            }
            playerLevel = 79;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 569289 && playerAbility < 580974)
        {
            //80 star for player.
            if (PlayerPrefs.GetInt("check") != 569289)
            {
                LevelAcheiveReward(569289);
            }
            playerLevel = 80;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 580974 && playerAbility < 592587)
        {
            //81 star for player.
            if (PlayerPrefs.GetInt("check") != 580974)
            {
                LevelAcheiveReward(580974);
            }
            playerLevel = 81;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 592587 && playerAbility < 604438)
        {
            //82 star for player.
            if (PlayerPrefs.GetInt("check") != 592587)
            {
                LevelAcheiveReward(592587);
            }
            playerLevel = 82;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 604438 && playerAbility < 616526)
        {
            //83 star for player.
            if (PlayerPrefs.GetInt("check") != 604438)
            {
                LevelAcheiveReward(604438);
            }
            playerLevel = 83;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 616526 && playerAbility < 628856)
        {
            //84 star for player.
            if (PlayerPrefs.GetInt("check") != 616526)
            {
                LevelAcheiveReward(616526);
            }
            playerLevel = 84;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 628856 && playerAbility < 641433)
        {
            //85 star for player.
            if (PlayerPrefs.GetInt("check") != 628856)
            {
                LevelAcheiveReward(628856);
            }
            playerLevel = 85;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 641433 && playerAbility < 654261)
        {
            //86 star for player.
            if (PlayerPrefs.GetInt("check") != 641433)
            {
                LevelAcheiveReward(641433);
            }
            playerLevel = 86;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 654261 && playerAbility < 667346)
        {
            //87 star for player.
            if (PlayerPrefs.GetInt("check") != 654261)
            {
                LevelAcheiveReward(654261);
            }
            playerLevel = 87;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 667346 && playerAbility < 680692)
        {
            //88 star for player.
            if (PlayerPrefs.GetInt("check") != 667346)
            {
                LevelAcheiveReward(667346);
            }
            playerLevel = 88;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 680692 && playerAbility < 694305)
        {
            //89 star for player.
            if (PlayerPrefs.GetInt("check") != 680692)
            {
                LevelAcheiveReward(680692);
            }
            playerLevel = 89;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 694305 && playerAbility < 708191)
        {
            //90 star for player.
            if (PlayerPrefs.GetInt("check") != 694305)
            {
                LevelAcheiveReward(694305);
            }
            playerLevel = 90;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 708191 && playerAbility < 722354)
        {
            //91 star for player.
            if (PlayerPrefs.GetInt("check") != 708191)
            {
                LevelAcheiveReward(708191);
            }
            playerLevel = 91;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 722354 && playerAbility < 736801)
        {
            //92 star for player.
            if (PlayerPrefs.GetInt("check") != 722354)
            {
                LevelAcheiveReward(722354);
            }
            playerLevel = 92;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 736801 && playerAbility < 751537)
        {
            //93 star for player.
            if (PlayerPrefs.GetInt("check") != 736801)
            {
                LevelAcheiveReward(736801);
            }
            playerLevel = 93;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 751537 && playerAbility < 766567)
        {
            //94 star for player.
            if (PlayerPrefs.GetInt("check") != 751537)
            {
                LevelAcheiveReward(751537);
            }
            playerLevel = 94;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 766567 && playerAbility < 781898)
        {
            //95 star for player.
            if (PlayerPrefs.GetInt("check") != 766567)
            {
                LevelAcheiveReward(766567);
            }
            playerLevel = 95;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 781898 && playerAbility < 797535)
        {
            //96 star for player.
            if (PlayerPrefs.GetInt("check") != 781898)
            {
                LevelAcheiveReward(781898);
            }
            playerLevel = 96;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 797535 && playerAbility < 813485)
        {
            //97 star for player.
            if (PlayerPrefs.GetInt("check") != 797535)
            {
                LevelAcheiveReward(797535);
            }
            playerLevel = 97;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 813485 && playerAbility < 829754)
        {
            //98 star for player.
            if (PlayerPrefs.GetInt("check") != 813485)
            {
                LevelAcheiveReward(813485);
            }
            playerLevel = 98;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 829754 && playerAbility < 846349)
        {
            //99 star for player.
            if (PlayerPrefs.GetInt("check") != 829754)
            {
                // Level 99 spans 829754 to 846349, 16595 wide.
                LevelAcheiveReward(829754);
            }
            playerLevel = 99;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }
        else if (playerAbility >= 846349 && playerAbility < 863275)
        {
            //100 star for player.
            if (PlayerPrefs.GetInt("check") != 846349)
            {
                // Level 100, the top range, spans 846349 to 863275, 16926 wide. Reaching its upper
                // bound from 0 at 18.8 per game takes 45919 games.
                LevelAcheiveReward(846349);
            }
            // The highest level this ladder assigns. Totals at or above 863275 match no branch and
            // keep whatever level was last set.
            playerLevel = 100;
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(FBManager.Instance.FBId, playerAbility, playerLevel);
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                DatabaseManager.sharedInstance.WritePlayerLevel(Social.localUser.id, playerAbility, playerLevel);
                // Last SaveHighScore call in the ladder. Like the others, it runs only on the
                // googleLoggedIn path.
                GPGManager.Instance.SaveHighScore(playerLevel);
            }
        }

        //Display player level
        GameObject[] levels = GameObject.FindGameObjectsWithTag("PlayerLevelText");
        // Runs after the ladder whichever branch ran, so it shows DatabaseManager.playerLevel as
        // it now stands, even when no range matched and the level was left unchanged.
        foreach (GameObject level in levels)
        {
            // Updates every label tagged PlayerLevelText, so several level counters stay in step.
            level.GetComponent<TextMeshProUGUI>().text = playerLevel + "";
        }

        //Creating star for concious part of an ability.
        for (float i = 0; i < concious; i++)
        {
            // The counter is a float but still steps by 1, so the number of stars is the value
            // rounded up: 4.8 gives passes at 0 to 4, five stars, while an exact 3.0 gives three.
            // Zero gives none. The panel is looked up by tag on every pass.
            GameObject conciousPanel = GameObject.FindGameObjectWithTag("Concious");
            // Instantiate with a parent keeps the prefab's local position under the panel, so
            // every clone starts at the same spot within it.
            GameObject instance = Instantiate(star, conciousPanel.transform);
            // Translate moves the clone along its local x by conciousStarDistance, which is 0 from
            // the reset at the top of this method.
            instance.transform.Translate(conciousStarDistance, 0.0f, 0.0f);
        }

        //Creating star for subConcious part of an ability.
        for (int j = 0; j < subConcious; j++)
        {
            // An int counter against a float bound also rounds up: subConcious 4.4 gives five
            // stars, 4.0 gives four.
            GameObject subConciousPanel = GameObject.FindGameObjectWithTag("SubConcious");
            Instantiate(star, subConciousPanel.transform);
        }

        //Creating star for unconcious part of an ability.

        for (int k = 0; k < unConcious; k++)
        {
            // This tag is spelled Unconcious, differing from the UnConciousText label tag in
            // DisplayText. Tags must match exactly, so the panel needs precisely this tag.
            GameObject unConciousPanel = GameObject.FindGameObjectWithTag("Unconcious");
            // Here stars grow as play gets worse: one for a single piece left, five for 21 to 30
            // pieces.
            Instantiate(star, unConciousPanel.transform);
        }

        //Creating star for IQLevel part of an ability.
        for (int l = 0; l < iQLevel; l++)
        {
            // iQLevel 0.5 still yields one star, since the loop runs once while 0 < 0.5.
            GameObject iqLevelPanel = GameObject.FindGameObjectWithTag("IQLevel");
            Instantiate(star, iqLevelPanel.transform);
        }

        //Creating star for memoryAbility part of an ability.
        for (int m = 0; m < memoryAbility; m++)
        {
            // memoryAbility is the one score that rises between five and six pieces left, from 4.0
            // to 4.7, so six pieces draws five memory stars where five pieces draws four.
            GameObject memoryAbilityPanel = GameObject.FindGameObjectWithTag("MemoryAbility");
            Instantiate(star, memoryAbilityPanel.transform);
        }
    }
}
