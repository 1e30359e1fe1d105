/*
 * Shows and hides its own panel, requesting an interstitial ad each time it opens. Each remaining
 * method opens one fixed store listing through Application.OpenURL, which hands the address to the
 * device's browser or store app. No state is kept, and nothing is checked after a link opens.
 */
using UnityEngine;


public class MoreGamesUI : MonoBehaviour
{

    public void OpenMoreGames()
    {
        // The ad call comes before activation, so the ad is requested on every open, even when the
        // panel is already showing.
        Singleton<AdsManager>.s_Instance.ShowInterstitialAd();
        gameObject.SetActive(true);
    }
    public void CloseMoreGames()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Parameterless public methods like these can be bound to a UI Button's OnClick in the
    /// Inspector, one method per listing.
    /// </summary>
    public void SnakeAndLadderPlayStore()
    {
        // The hl=en query asks the store page for English text; the other links omit it and use
        // the device language.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.snakeandladder&hl=en");
    }

    public void BestLogoMakerPlayStore()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.logomaker");
    }

    public void BussinessCardMakerPlayStore()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.businesscardmaker");
    }
 
    public void FlashlightonPlayStore()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.flashlight");
    }

    public void AgeCalculatorPlayStore()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.agecalculator");
    }

    public void ChemistryAppPlayStore()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.chemistry");
    }

    public void BiologyAppPlayStore()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.biology");
    }

    public void MathsAppPlayStore()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.maths");
    }

    public void MotivationalSpeakerPlayStore()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.motivationalspeakers");
    }
}
