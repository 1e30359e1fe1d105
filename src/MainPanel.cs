/*
 * Drives the main panel: it animates the Chest object while DailyBonusModal reports a difference
 * of at least 1, sends the leaderboard button to Facebook or Google Play Games depending on the
 * active login, and lets single player start only with at least 25 sugar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class MainPanel : MonoBehaviour {
    bool anim = true;
    string LeadingZero(int n)
    {
        return n.ToString().PadLeft(2, '0');
    }
    public void OpenLeaderboard()
    {
       
        // Facebook is checked first; with neither login the button does nothing.
        if (DatabaseManager.sharedInstance.fbLoggedIn)
        {
            FacebookAcheivements.Instance.OpenFBAcheivement();
            
        }else if(DatabaseManager.sharedInstance.googleLoggedIn)
        {
            GPGManager.Instance.ShowLeaderboard();
        }
    }
    void Update()
    {
        if (DailyBonusModal.Instance.Difference() >= 1)
        {
            // anim makes ChestAnim fire once while a bonus is due; otherwise Normal is set every
            // frame, which re-arms the trigger.
            if (anim)
            {
                GameObject.Find("Chest").GetComponent<Animator>().SetTrigger("ChestAnim");
                anim = false;
            }
            
        }
        else
        {
            GameObject.Find("Chest").GetComponent<Animator>().SetTrigger("Normal");
            anim = true;
        }

        string savedDate = PlayerPrefs.GetString("PlayDate");
        DateTime playerprefDate = Convert.ToDateTime(savedDate);
        TimeSpan ts = DateTime.Now.Subtract(playerprefDate);
        int sec = DateTime.Now.Second - playerprefDate.Second;
        int seconds = 60 - Mathf.Abs(sec);
        int min = DateTime.Now.Minute - playerprefDate.Minute;
        int minutes = 60 - Mathf.Abs(min);
        int hou = DateTime.Now.Hour - playerprefDate.Hour;
        int hours = 24 - Mathf.Abs(hou);
    }
        public void OpenSinglePlayer()
    {
        // 25 is the amount one rewarded video adds in AdsManager.
        if(DatabaseManager.sugar >=25)
        {
            LevelLoader.Instance.OpenLevelLoader();
            LevelLoader.Instance.LoadLevel("Board");
        }
        else
        {
            NotEnoughSugars.Instance.OpenNotEnoughSugars();
        }
    }
    public void OpenStages()
    {
        SceneManager.LoadScene("StagesMenu");
    }
    public void OpenInviteFriends()
    {
        FBManager.Instance.InviteFriends();
    }
    public void OpenFBRequest()
    {
        FBManager.Instance.AppRequestFriends();
    }
}
