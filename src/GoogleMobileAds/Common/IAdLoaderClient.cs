/*
 * The ad loader contract: LoadAd takes an AdRequest, and the outcome arrives through one of two
 * events, failure or a loaded custom native template.
 */
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        void LoadAd(AdRequest request);
    }
}
