/*
 * Charges sugar before entering the board or a stage. Each charge method compares the cached
 * DatabaseManager.sugar with a fixed cost and deducts it. It then plays a text animation showing
 * the amount and, when the animation stops, loads the matching scene through LevelLoader. If the
 * balance is short it opens the not-enough-sugar popup instead. RemoveSugar and AddSugar change
 * the static cache immediately and send fbId and the new total to players/uid, choosing the uid
 * with the same Facebook-first check of login flags that DatabaseManager uses.
 */
using Firebase;
using Firebase.Database;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class GameSugar : MonoBehaviour {

    bool animDone = false;
    /// <summary>
    /// Last id used for a write; with neither login flag set the previous id is reused.
    /// </summary>
    string uid;
    public static GameSugar Instance;

    /// <summary>
    /// Instance is set in the constructor rather than in Awake, so it points to the most recently
    /// constructed component.
    /// </summary>
    public GameSugar()
    {
        Instance = this;
    }

    /// <summary>
    /// Costs 25 and leads to Board; the SugarMinus methods repeat these steps with costs 100 to 500
    /// leading to Stage1 to Stage5.
    /// </summary>
    public void Minus25()
    {
        Time.timeScale = 1;
        // Search only starts a fetch, so the check below compares against the sugar value cached
        // before this call.
        DatabaseManager.sharedInstance.Search();

        if (DatabaseManager.sugar >= 25)
        {
            RemoveSugar(25);
            // The text and animation are found by object name on each call, so the scene needs an
            // active object named SugarTextAnim with both components.
            GameObject.Find("SugarTextAnim").GetComponent<TextMeshProUGUI>().text = "-25";
            Animation animation = GameObject.Find("SugarTextAnim").GetComponent<Animation>();
            animation.Play();
            StartCoroutine(WaitForAnimationSP(animation));
        }
        else
        {
            NotEnoughSugars.Instance.OpenNotEnoughSugars();
        }

    }

    public void SugarMinus100()
    {
        Time.timeScale = 1;
        DatabaseManager.sharedInstance.Search();

        // Example: with 120 cached, SugarMinus100 leaves 20 and loads Stage1, while SugarMinus200
        // opens the popup and deducts nothing.
        if (DatabaseManager.sugar >= 100)
        {
            RemoveSugar(100);
            GameObject.Find("SugarTextAnim").GetComponent<TextMeshProUGUI>().text = "-100";
            Animation animation = GameObject.Find("SugarTextAnim").GetComponent<Animation>();
            animation.Play();
            StartCoroutine(WaitForAnimationS1(animation));
        }
        else
        {
            NotEnoughSugars.Instance.OpenNotEnoughSugars();
        }
    }

    public void SugarMinus200()
    {
        Time.timeScale = 1;
        DatabaseManager.sharedInstance.Search();

        if (DatabaseManager.sugar >= 200)
        {
            RemoveSugar(200);
            GameObject.Find("SugarTextAnim").GetComponent<TextMeshProUGUI>().text = "-200";
            Animation animation = GameObject.Find("SugarTextAnim").GetComponent<Animation>();
            animation.Play();
            StartCoroutine(WaitForAnimationS2(animation));
        }
        else
        {
            NotEnoughSugars.Instance.OpenNotEnoughSugars();
        }
    }

    public void SugarMinus300()
    {
        Time.timeScale = 1;
        DatabaseManager.sharedInstance.Search();
        if (DatabaseManager.sugar >= 300)
        {
            RemoveSugar(300);
            GameObject.Find("SugarTextAnim").GetComponent<TextMeshProUGUI>().text = "-300";
            Animation animation = GameObject.Find("SugarTextAnim").GetComponent<Animation>();
            animation.Play();
            StartCoroutine(WaitForAnimationS3(animation));
        }
        else
        {
            NotEnoughSugars.Instance.OpenNotEnoughSugars();
        }
    }

    public void SugarMinus400()
    {
        Time.timeScale = 1;
        DatabaseManager.sharedInstance.Search();
        if (DatabaseManager.sugar >= 400)
        {
            RemoveSugar(400);
            GameObject.Find("SugarTextAnim").GetComponent<TextMeshProUGUI>().text = "-400";
            Animation animation = GameObject.Find("SugarTextAnim").GetComponent<Animation>();
            animation.Play();
            StartCoroutine(WaitForAnimationS4(animation));
        }
        else
        {
            NotEnoughSugars.Instance.OpenNotEnoughSugars();
        }
    }

    public void SugarMinus500()
    {
        Time.timeScale = 1;
        DatabaseManager.sharedInstance.Search();
        if (DatabaseManager.sugar >= 500)
        {
            RemoveSugar(500);
            GameObject.Find("SugarTextAnim").GetComponent<TextMeshProUGUI>().text = "-500";
            Animation animation = GameObject.Find("SugarTextAnim").GetComponent<Animation>();
            animation.Play();
            StartCoroutine(WaitForAnimationS5(animation));
        }
        else
        {
            NotEnoughSugars.Instance.OpenNotEnoughSugars();
        }
    }

    /// <summary>
    /// A while loop checks before the first yield, so a stopped animation loads Board in the same
    /// frame; the do-while versions below always wait at least one frame.
    /// </summary>
    IEnumerator WaitForAnimationSP(Animation animation)
    {
        while (animation.isPlaying)
            yield return null;

        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Board");
    }
    IEnumerator WaitForAnimationS1(Animation animation)
    {
        do
        {
            yield return null;

        } while (animation.isPlaying);
        
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Stage1");

    }
    IEnumerator WaitForAnimationS2(Animation animation)
    {
        do
        {
            yield return null;

        } while (animation.isPlaying);
        
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Stage2");

    }
    IEnumerator WaitForAnimationS3(Animation animation)
    {
        do
        {
            yield return null;

        } while (animation.isPlaying);
       
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Stage3");

    }
    IEnumerator WaitForAnimationS4(Animation animation)
    {
        do
        {
            yield return null;

        } while (animation.isPlaying);
        
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Stage4");
    }

    IEnumerator WaitForAnimationS5(Animation animation)
    {
        do
        {
            yield return null;

        } while (animation.isPlaying);
       
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Stage5");
    }

    /// <summary>
    /// Callers check the balance first and this method subtracts as given; with 300 cached and 100
    /// removed, the static becomes 200 and fbId with sugars 200 is written to players/uid.
    /// </summary>
    void RemoveSugar(int sugar)
    {
        if (DatabaseManager.sharedInstance.fbLoggedIn == true)
        {
            uid = FBManager.Instance.FBId;
        }
        else if (DatabaseManager.sharedInstance.googleLoggedIn == true)
        {
            uid = Social.Active.localUser.id;
        }
        // The assignment inside the argument updates the static cache first and passes the new
        // total to the Player(string, int) constructor.
        Player player = new Player(uid, DatabaseManager.sugar = DatabaseManager.sugar - sugar);
        Dictionary<string, object> playerValues = player.ToDictionarySugars();

        // Only fbId and sugars are sent, and the write is not awaited, so the cache already shows
        // the new total whatever the write's outcome.
        Router.PlayerWithUID(uid).UpdateChildrenAsync(playerValues);
    }

    /// <summary>
    /// Mirror of RemoveSugar with addition; the cache changes at once and the total is written to
    /// players/uid.
    /// </summary>
    public void AddSugar(int sugar)
    {
        if (DatabaseManager.sharedInstance.fbLoggedIn == true)
        {
            uid = FBManager.Instance.FBId;
        }
        else if (DatabaseManager.sharedInstance.googleLoggedIn == true)
        {
            uid = Social.Active.localUser.id;
        }
        Player player = new Player(uid, DatabaseManager.sugar = DatabaseManager.sugar + sugar);
        Dictionary<string, object> playerValues = player.ToDictionarySugars();

        Router.PlayerWithUID(uid).UpdateChildrenAsync(playerValues);
    }
}
