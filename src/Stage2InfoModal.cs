/*
 * Opens and closes the stage 2 info popup, goes back to StagesMenu, passes SugarMinus200 on to
 * GameSugar, and launches Stage2 through LevelLoader, which is opened before the load call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stage2InfoModal : MonoBehaviour
{
	public GameObject popup;
	/// <summary>
	/// Each constructor overwrites this, so it holds the most recently built instance.
	/// </summary>
	public static Stage2InfoModal Instance;
	public Stage2InfoModal ()
	{
		Instance = this;
	}
	public void OpenStage2InfoModal()
	{
		popup.SetActive (true);
	}

	public void CloseStage2InfoModal()
	{
		popup.SetActive (false);
	}

    public void OpenStagesMenu()
    {
        SceneManager.LoadScene("StagesMenu");
    }
	public void OpenStage2()
	{

        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Stage2");

	}

	public void SugarMinus200()
	{
		GameSugar.Instance.SugarMinus200 ();
	}
}
