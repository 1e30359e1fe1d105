/*
 * Pressing Escape freezes game time and opens the offline pause popup through its static instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToLogin : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Time.timeScale = 0;
            OfflinePause.Instance.OpenPauseGameModal();
        }
    }
}
