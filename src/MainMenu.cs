/*
 * Main menu script that removes any AdMob banner left open and starts offline play through the
 * level loader.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    void OnGUI()
    {
        // DestroyBannerAd clears banneropen, so the destroy runs once even though OnGUI runs many
        // times.
        if (AdsManager.s_Instance.banneropen == true)
        {
            AdsManager.s_Instance.DestroyBannerAd();
        }
    }

	// Use this for initialization
	void Start () {
        PlayerPrefs.SetString("TestPassed", "yes");       
	}
    public void PlayOffline()
    {
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Offline");
    }
}
