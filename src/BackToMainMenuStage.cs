/*
 * Pressing Escape loads the FBMainMenu scene directly, with no pause and no modal.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToMainMenuStage : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("FBMainMenu");
        }
    }
}
