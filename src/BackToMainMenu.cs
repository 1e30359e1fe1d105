/*
 * Escape sets the time scale to zero and opens the shared pause modal popup.
 */
using UnityEngine;

public class BackToMainMenu : MonoBehaviour
{


    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Time.timeScale = 0;
            PauseGameModal.Instance.OpenPauseGameModal();
        }
    }

}
