/*
 * Grants 100 sugars at most once per day, tracked by a date string saved in PlayerPrefs under
 * PlayDate. A click hides the modal and runs DayCheck, which compares now against the saved date.
 * On a first or new day it saves the new date, raises the shared sugar total, writes it to the
 * player's database record under the active login id, refreshes every text tagged Sugars and plays
 * a reward sound.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class DailyBonusModal : MonoBehaviour
{
    public static DailyBonusModal Instance;

    /// <summary>
    /// The constructor stores this object in the static Instance, which other code uses to reach
    /// OpenDailyBonus.
    /// </summary>
    public DailyBonusModal()
    {
        Instance = this;
    }

    /// <summary>
    /// Static, so the last computed gap between the saved date and now can be read without an
    /// instance.
    /// </summary>
    public static TimeSpan difference;
    DateTime oldDate;
    DateTime newDate;

    public void OpenDailyBonus()
    {
        gameObject.SetActive(true);
    }

    Player player;
    private void Update()
    {
        if (Input.GetMouseButtonDown(0)) {
            gameObject.SetActive(false);
            DayCheck();
        }
    }


    /// <summary>
    /// Returns whole days between the saved date and now; for example, saved at 10:00 yesterday and
    /// now 09:00 gives 0, since only 23 hours have passed.
    /// </summary>
    public int Difference()
    {

        newDate = System.DateTime.Now;

        string savedDate = PlayerPrefs.GetString("PlayDate");

        oldDate = Convert.ToDateTime(savedDate);

        difference = newDate.Subtract(oldDate);

        return difference.Days;


    }

    public void DayCheck()
    {
        newDate = System.DateTime.Now;

        string savedDate = PlayerPrefs.GetString("PlayDate");
        string newdatestring = System.Convert.ToString(newDate);
        // An empty string means no date has ever been saved, so a first run is rewarded at once.
        if (savedDate==string.Empty)
        {
            PlayerPrefs.SetString("PlayDate", newdatestring);
            AddDailyRewardSugar(100);
        }
        else
        {
            oldDate = Convert.ToDateTime(savedDate);
            difference = newDate.Subtract(oldDate);

            // Days counts full 24-hour spans, so a reward claimed at 20:00 is due again at 20:00
            // the next day, not at midnight.
            if (difference.Days >= 1)
            {
                PlayerPrefs.SetString("PlayDate", newdatestring);
                AddDailyRewardSugar(100);
            }
        }
        

    }

    public void AddDailyRewardSugar(int sugar)
    {

        if (DatabaseManager.sharedInstance.fbLoggedIn)
        {
            // The assignment inside the argument raises the static total first, so the Player is
            // built with the new sum; 250 plus 100 stores 350.
            player = new Player(FBManager.Instance.FBId, DatabaseManager.sugar = DatabaseManager.sugar + sugar);

        }
        else if (DatabaseManager.sharedInstance.googleLoggedIn)
        {
            player = new Player(Social.localUser.id, DatabaseManager.sugar = DatabaseManager.sugar + sugar);

        }

        Dictionary<string, object> playerValues = player.ToDictionarySugars();
        if (DatabaseManager.sharedInstance.fbLoggedIn)
        {
            Router.PlayerWithUID(FBManager.Instance.FBId).UpdateChildrenAsync(playerValues);
        }
        else if (DatabaseManager.sharedInstance.googleLoggedIn)
        {
            Router.PlayerWithUID(Social.localUser.id).UpdateChildrenAsync(playerValues);

        }
        // Every text tagged Sugars is rewritten, so each visible counter shows the new total.
        foreach (GameObject text in GameObject.FindGameObjectsWithTag("Sugars"))
        {
            text.GetComponent<TMPro.TextMeshProUGUI>().text = DatabaseManager.sugar + string.Empty;

        }

        Singleton<UIAudioManager>.s_Instance.RewardSound();

    }
}
