/*
 * Handles the stage menu buttons and refreshes the daily chest and countdown labels every frame.
 * Each OpenStage method opens that stage's info modal only when DatabaseManager.sugar is at least
 * 25, and the not-enough-sugar modal otherwise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using TMPro;

public class StagesMenu : MonoBehaviour
{
    public void OpenFBMainMenu()
    {
        SceneManager.LoadScene("FBMainMenu");
    }

    public void OpenStage1()
    {
        // The check is inclusive: exactly 25 sugar opens the modal.
        if (DatabaseManager.sugar >= 25)
        {
            Stage1InfoModal.Instance.OpenStage1InfoModal();
        }
        else
        {
            NotEnoughSugars.Instance.OpenNotEnoughSugars();
        }
    }
    public void OpenStage2()
    {
        if (DatabaseManager.sugar >= 25)
        {
            Stage2InfoModal.Instance.OpenStage2InfoModal();
        }
        else
        {
            NotEnoughSugars.Instance.OpenNotEnoughSugars();
        }
    }
    public void OpenStage3()
    {
        if (DatabaseManager.sugar >= 25)
        {
            Stage3InfoModal.Instance.OpenStage3InfoModal();
        }
        else
        {
            NotEnoughSugars.Instance.OpenNotEnoughSugars();
        }
    }
    public void OpenStage4()
    {
        if (DatabaseManager.sugar >= 25)
        {
            Stage4InfoModal.Instance.OpenStage4InfoModal();
        }
        else
        {
            NotEnoughSugars.Instance.OpenNotEnoughSugars();
        }
    }
    public void OpenStage5()
    {
        if (DatabaseManager.sugar >= 25)
        {
            Stage5InfoModal.Instance.OpenStage5InfoModal();
        }
        else
        {
            NotEnoughSugars.Instance.OpenNotEnoughSugars();
           
        }
    }

    public void OpenFBRequest()
    {
        FBManager.Instance.AppRequestFriends();     
    }
    

    private bool anim = true;
    private void Update()
    {
        if (DailyBonusModal.Instance.Difference() >= 1)
        {
            // anim makes ChestAnim fire once when Difference() reaches 1 instead of on every
            // frame; passing through the else branch re-arms it.
            if (anim)
            {
                GameObject.Find("Chest").GetComponent<Animator>().SetTrigger("ChestAnim");
                anim = false;
            }
        }
        else
        {
            // This branch sets the Normal trigger on every frame while Difference() stays below 1.
            GameObject.Find("Chest").GetComponent<Animator>().SetTrigger("Normal");
            anim = true;
        }

        string value = PlayerPrefs.GetString("PlayDate");
        DateTime oldDate = Convert.ToDateTime(value);
        TimeSpan difference = System.DateTime.Now.Subtract(oldDate);
        // Only the hour, minute and second components of the elapsed time are used, so whole days
        // are dropped. Example: 1 h 10 min 5 s since PlayDate shows 22:49:54, with no zero
        // padding.
        int second = 59 - difference.Seconds;
        int minute = 59 - difference.Minutes;
        int hour = 23 - difference.Hours;

        
       
        GameObject[] timers;
        // Every object tagged timer gets the same text.
        timers = GameObject.FindGameObjectsWithTag("timer");

        foreach (GameObject go in timers)
        {

        TextMeshProUGUI time = go.GetComponent<TextMeshProUGUI>();
        time.text = hour + ":" + minute + ":" + second;
        

        }
   }
}
