/*
 * Each frame, reads the Stage2 to Stage5 keys from PlayerPrefs and makes the matching stage button
 * clickable when a key holds its own stage number; for example, Stage3 equal to 3 enables
 * Stage3_Btn. A missing key reads as 0 and leaves its button as it is, and nothing here disables a
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageController : MonoBehaviour {

	// Update is called once per frame
	void Update () {

        int unlockStage2 = PlayerPrefs.GetInt("Stage2");
        int unlockStage3 = PlayerPrefs.GetInt("Stage3");
        int unlockStage4 = PlayerPrefs.GetInt("Stage4");
        int unlockStage5 = PlayerPrefs.GetInt("Stage5");
        if (unlockStage2 == 2)
        {
            GameObject stage2 = GameObject.Find("Stage2_Btn");
            Button Stage2 = stage2.GetComponent<Button>();
            Stage2.interactable = true;
        }
        if (unlockStage3 == 3)
        {
            GameObject stage3 = GameObject.Find("Stage3_Btn");
            Button Stage3 = stage3.GetComponent<Button>();
            Stage3.interactable = true;
        }
        if (unlockStage4 == 4)
        {
            GameObject stage4 = GameObject.Find("Stage4_Btn");
            Button Stage4 = stage4.GetComponent<Button>();
            Stage4.interactable = true;
        }
        if (unlockStage5 == 5)
        {
            GameObject stage5 = GameObject.Find("Stage5_Btn");
            Button Stage5 = stage5.GetComponent<Button>();
            Stage5.interactable = true;
        }
	}
}
