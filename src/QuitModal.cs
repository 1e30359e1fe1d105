/*
 * Opens a quit confirmation with an interstitial ad and a sound. Confirming quits the application,
 * while cancel or Escape calls Application.CancelQuit and hides the popup.
 */
using UnityEngine;

public class QuitModal : MonoBehaviour
{

    public void QuitGamePopUp()
    {
        gameObject.SetActive(true);
        Singleton<AdsManager>.s_Instance.ShowInterstitialAd();
        Singleton<UIAudioManager>.s_Instance.GameOverSound();
        
    }

        public void QuitApplication()
    {
        Application.Quit();
    }
    public void CancelQuit()
    {
        Application.CancelQuit();
        gameObject.SetActive(false);
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CancelQuit();

        }
    }
}
