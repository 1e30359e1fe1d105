/*
 * Activates the statistics panel, asks DatabaseManager for the average ability, and then writes
 * the count of cleared stages into the object tagged StageClearText. Activation comes first
 * because FindGameObjectWithTag finds only active objects, so if the tagged text sits under this
 * panel, it can be found only once the panel is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class Statistics : MonoBehaviour
{
    public void OpenStatistics()
    {
        gameObject.SetActive(true);
        DatabaseManager.sharedInstance.SearchAverageAbility();
        NumberOfStagesCleared();


    }

    public void CloseStatistics()
    {
        gameObject.SetActive(false);
    }

    void NumberOfStagesCleared()
    {
        // Counts consecutive keys StageN equal to N, starting at Stage2; each match raises the
        // shown count by one, and the first miss stops it. For example, Stage2=2, Stage3=3 and
        // Stage4 unset gives "2" even if Stage5=5, and if Stage2 fails, the text is left as it
        // was.
        if(PlayerPrefs.GetInt("Stage2") == 2)
        {
            GameObject.FindGameObjectWithTag("StageClearText").GetComponent<TextMeshProUGUI>().text = "1";
            if(PlayerPrefs.GetInt("Stage3") == 3)
            {
                GameObject.FindGameObjectWithTag("StageClearText").GetComponent<TextMeshProUGUI>().text = "2";
                if(PlayerPrefs.GetInt("Stage4") == 4)
                {
                    GameObject.FindGameObjectWithTag("StageClearText").GetComponent<TextMeshProUGUI>().text = "3";
                    if(PlayerPrefs.GetInt("Stage5") == 5)
                    {
                        GameObject.FindGameObjectWithTag("StageClearText").GetComponent<TextMeshProUGUI>().text = "4";
                        if(PlayerPrefs.GetInt("Stage6") == 6)
                        {
                            GameObject.FindGameObjectWithTag("StageClearText").GetComponent<TextMeshProUGUI>().text = "5";
                        }
                    }
                }                              
            }
        }
    }
}
