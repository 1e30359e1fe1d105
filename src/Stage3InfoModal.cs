/*
 * Toggles the stage 3 info popup, reloads StagesMenu, relays SugarMinus300 to GameSugar, and
 * starts Stage3 by first opening LevelLoader and then loading through it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stage3InfoModal : MonoBehaviour
{
	public GameObject popup;
	/// <summary>
	/// Each constructor assigns this, so the latest instance built wins.
	/// </summary>
	public static Stage3InfoModal Instance;
	public Stage3InfoModal ()
	{
		Instance = this;
	}
	public void OpenStage3InfoModal()
	{
		popup.SetActive (true);
	}

	public void CloseStage3InfoModal()
	{
		popup.SetActive (false);
	}

    public void OpenStagesMenu()
    {
        SceneManager.LoadScene("StagesMenu");
    }

	public void OpenStage3()
	{
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Stage3");
    }
    


	public void SugarMinus300()
	{
		GameSugar.Instance.SugarMinus300 ();
	}
}
