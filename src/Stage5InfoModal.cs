/*
 * Shows or hides the stage 5 info popup, loads StagesMenu, delegates SugarMinus500 to GameSugar,
 * and enters Stage5 through LevelLoader, which is opened before loading.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stage5InfoModal : MonoBehaviour
{
	public GameObject popup;
	/// <summary>
	/// Each constructor rewrites this, so the last instance built is the one referenced.
	/// </summary>
	public static Stage5InfoModal Instance;
	public Stage5InfoModal ()
	{
		Instance = this;
	}
	public void OpenStage5InfoModal()
	{
		popup.SetActive (true);
	}

	public void CloseStage5InfoModal()
	{
		popup.SetActive (false);
	}

    public void OpenStagesMenu()
    {
        SceneManager.LoadScene("StagesMenu");
    }
	public void OpenStage5()
	{
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Stage5");

	}

	public void SugarMinus500()
	{
		GameSugar.Instance.SugarMinus500 ();
	}
}
