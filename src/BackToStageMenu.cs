/*
 * Escape freezes game time by zeroing the time scale and shows the shared pause modal popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToStageMenu : MonoBehaviour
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
