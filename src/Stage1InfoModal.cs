/*
 * Shows and hides the stage 1 info popup, returns to StagesMenu, forwards SugarMinus100 to
 * GameSugar, and starts Stage1 by opening LevelLoader before asking it to load that scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stage1InfoModal : MonoBehaviour
{
	public GameObject popup;
	/// <summary>
	/// Each constructor sets this, so it refers to the last instance built.
	/// </summary>
	public static Stage1InfoModal Instance;
	public Stage1InfoModal ()
	{
		Instance = this;
	}
	public void OpenStage1InfoModal()
	{
		popup.SetActive (true);
	}

	public void CloseStage1InfoModal()
	{
		popup.SetActive (false);
	}

    public void OpenStagesMenu()
    {
        SceneManager.LoadScene("StagesMenu");
    }
	public void OpenStage1()
	{
        
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Stage1");

	}

	public void SugarMinus100()
	{
		GameSugar.Instance.SugarMinus100 ();
	}
}
