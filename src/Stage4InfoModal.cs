/*
 * Controls the stage 4 info popup, switches to StagesMenu, hands SugarMinus400 to GameSugar, and
 * loads Stage4 via LevelLoader after opening it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stage4InfoModal : MonoBehaviour
{
	public GameObject popup;
	/// <summary>
	/// Each constructor replaces this, so it points at the newest instance.
	/// </summary>
	public static Stage4InfoModal Instance;
	public Stage4InfoModal ()
	{
		Instance = this;
	}
	public void OpenStage4InfoModal()
	{
		popup.SetActive (true);
	}

	public void CloseStage4InfoModal()
	{
		popup.SetActive (false);
	}

    public void OpenStagesMenu()
    {
        SceneManager.LoadScene("StagesMenu");
    }
	public void OpenStage4()
	{
        
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Stage4");

	}

	public void SugarMinus400()
	{
		GameSugar.Instance.SugarMinus400 ();

	}
}
