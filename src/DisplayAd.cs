/*
 * Opening shows an interstitial ad, reveals the popup and requests a rewarded video in advance.
 * DisplayRewardVideo then shows that video and closes the popup.
 */
using UnityEngine;

public class DisplayAd : MonoBehaviour
{
    public static DisplayAd Instance;

    public GameObject popup;

    public DisplayAd()
    {
        Instance = this;
    }

    public void OpenDisplayAdPopUp()
    {
        Singleton<AdsManager>.s_Instance.ShowInterstitialAd();
        popup.SetActive(true);
        Singleton<AdsManager>.s_Instance.RequestRewardedVideo();
    }
    public void DisplayRewardVideo()
    {
        Singleton<AdsManager>.s_Instance.ShowRewardVideoAd();
        CloseDisplayAdPopup();
    }
    public void CloseDisplayAdPopup()
    {
        popup.SetActive(false);
    }
}
