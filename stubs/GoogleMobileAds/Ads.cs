/*
 * Stand-in for the Google Mobile Ads (AdMob) plugin: banner, interstitial and reward-video ads.
 * No ad is fetched: online a load succeeds on a later frame, offline it fails with "No network".
 * Showing an ad prints a line ("Ad: ...") and its events follow on later frames. A destroyed ad or
 * banner view is done with: it loads, shows and calls back no more.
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
        bool destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.position = position;
        }

        /// <summary>Loads and shows the banner; a destroyed view can't be used again.</summary>
        public void LoadAd(AdRequest request)
        {
            if (!AdNetwork.Online || destroyed)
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
            destroyed = true;
            generation++;
            if (shown)
            {
                shown = false;
                Engine.Log("Ad: banner hidden");
            }
        }
    }

    /// <summary>A full-screen ad: loaded once, used up by showing it.</summary>
    public abstract class FullScreenAd
    {
        bool loaded;
        bool destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected void Load()
        {
            bool online = AdNetwork.Online;
            Engine.Post(() =>
            {
                if (destroyed)
                {
                    return;
                }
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

        /// <summary>Frees the ad: it no longer loads, shows or calls back.</summary>
        protected void Free()
        {
            destroyed = true;
            loaded = false;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>When loaded: prints the line, then opening, what plays, and closed, one frame apart.</summary>
        protected void Show(string line, Action plays)
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Engine.Log(line);
            Engine.Post(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                Engine.Post(() =>
                {
                    plays();
                    Engine.Post(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
                });
            });
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Show()
        {
            Show("Ad: interstitial shown", () => { });
        }

        public void Destroy()
        {
            Free();
        }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        static RewardBasedVideoAd instance;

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

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        /// <summary>Plays the video: opening, started, rewarded, closed, one frame apart.</summary>
        public void Show()
        {
            Show("Ad: reward video shown", () =>
            {
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                Engine.Post(() => OnAdRewarded?.Invoke(this, new Reward()));
            });
        }

        internal static void ResetStub()
        {
            instance = null;
        }
    }
}
