/*
 * Stand-in for the Google Mobile Ads (AdMob) plugin: banner, interstitial and reward-video ads.
 * No ad is fetched: online a load succeeds on a later frame, offline it fails with "No network".
 * Showing an ad prints a line ("Ad: ...") and its events follow on later frames.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    internal static class AdNetwork
    {
        public static bool Online
        {
            get { return Application.internetReachability != NetworkReachability.NotReachable; }
        }

        public const string NoNetwork = "No network";
    }

    public class BannerView
    {
        readonly AdPosition position;
        int generation;
        bool shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            if (!AdNetwork.Online)
            {
                return;
            }
            int asked = ++generation;
            Engine.Post(() =>
            {
                if (asked == generation && !shown)
                {
                    shown = true;
                    Engine.Log("Ad: banner shown at " + position);
                }
            });
        }

        public void Destroy()
        {
            generation++;
            if (shown)
            {
                shown = false;
                Engine.Log("Ad: banner hidden");
            }
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request)
        {
            bool online = AdNetwork.Online;
            Engine.Post(() =>
            {
                if (online)
                {
                    loaded = true;
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = AdNetwork.NoNetwork });
                }
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Engine.Log("Ad: interstitial shown");
            Engine.Post(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                Engine.Post(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
            });
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;

        bool loaded;

        RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RewardBasedVideoAd();
                }
                return instance;
            }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            bool online = AdNetwork.Online;
            Engine.Post(() =>
            {
                if (online)
                {
                    loaded = true;
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = AdNetwork.NoNetwork });
                }
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>Plays the video: opening, started, rewarded, closed, one frame apart.</summary>
        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Engine.Log("Ad: reward video shown");
            Reward reward = new Reward();
            Engine.Post(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                Engine.Post(() =>
                {
                    OnAdStarted?.Invoke(this, EventArgs.Empty);
                    Engine.Post(() =>
                    {
                        OnAdRewarded?.Invoke(this, reward);
                        Engine.Post(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
                    });
                });
            });
        }

        internal static void ResetStub()
        {
            instance = null;
        }
    }
}
