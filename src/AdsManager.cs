/*
 * Loads and shows AdMob ads from one long-lived object: a bottom banner and a top banner sharing
 * one unit id, an interstitial, and the SDK's shared rewarded video. Start must run before any
 * show method, because it initializes the SDK, builds both banner views, hooks the reward events
 * and requests the first interstitial and rewarded video. Interstitials are rebuilt on every
 * request and reloaded when one closes. banneropen records that a banner load was asked for, so a
 * menu can tear the banners down once. A finished rewarded video adds 25 sugar, writes the total
 * to the player's Firebase record and refreshes every text tagged Sugars.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class AdsManager : PersistentSingleton<AdsManager>
    {
    private RewardBasedVideoAd rewardBasedVideo;
    private BannerView bannerView;
    BannerView bannertop;
    private InterstitialAd interstitial;
    /// <summary>
    /// Set by both show methods and cleared only by DestroyBannerAd; MainMenu reads it to decide
    /// whether to destroy the banners.
    /// </summary>
    [HideInInspector]
    public bool banneropen = false;

    /// <summary>
    /// Id of whichever login is active when a reward arrives; it stays set between rewards.
    /// </summary>
    string uid;

    // Use this for initialization
    void Start()
    {
        MobileAds.Initialize("ADMOB_APP_ID");
        string bannerID = "ADMOB_BANNER_UNIT_ID";
        // Both views are only built here, and nothing appears until ShowBannerAd or
        // ShowBannerAdTop sends a load request.
        bannerView = new BannerView(bannerID, AdSize.Banner, AdPosition.Bottom);
        bannertop = new BannerView(bannerID, AdSize.Banner, AdPosition.Top);
        // The rewarded video object is the SDK's single shared instance, so its handlers are
        // attached once here instead of on each request.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        RequestInterstitial();
        RequestRewardedVideo();


    }
    /// <summary>
    /// Destroys the old interstitial before building a new one, so each new object gets its own
    /// handlers and the old native ad is released.
    /// </summary>
    private void RequestInterstitial()
    {
        string adUnitId = "ADMOB_INTERSTITIAL_UNIT_ID";
        // Free the previous InterstitialAd, then initialize a new one.
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }
        this.interstitial = new InterstitialAd(adUnitId);

        this.interstitial.OnAdLoaded += this.HandleOnAdLoaded;
        this.interstitial.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;

        this.interstitial.OnAdOpening += this.HandleOnAdOpened;

        this.interstitial.OnAdClosed += this.HandleOnAdClosed;
        this.interstitial.OnAdLeavingApplication += this.HandleOnAdLeftApplication;

        // Load the interstitial with the request.
        AdRequest request = new AdRequest.Builder().Build();
        this.interstitial.LoadAd(request);
    }

    /// <summary>
    /// Shows a loaded interstitial; otherwise it requests a fresh one and then calls Show on that
    /// new object.
    /// </summary>
    public void ShowInterstitialAd()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            return;
        }
        RequestInterstitial();
        interstitial.Show();
    }
    /// <summary>
    /// Shows the video only when one has loaded; otherwise it returns without requesting another.
    /// </summary>
    public void ShowRewardVideoAd()
    {
            if (rewardBasedVideo.IsLoaded())
            {
                rewardBasedVideo.Show();
                return;
            }
    }

    /// <summary>
    /// Each call sends a new load request to the bottom view, and the banner appears once that load
    /// completes.
    /// </summary>
    public void ShowBannerAd()
    {
        banneropen = true;

        AdRequest request = new AdRequest.Builder().Build();

        // Load the banner with the request.
        bannerView.LoadAd(request);
    }

   

    public void ShowBannerAdTop()
    {
        banneropen = true;

        AdRequest request = new AdRequest.Builder().Build();

        // Load the banner with the request.
        bannertop.LoadAd(request);
    }

    /// <summary>
    /// Destroys both views whichever one was shown.
    /// </summary>
    public void DestroyBannerAd()
    {
        bannerView.Destroy();
        bannertop.Destroy();
        banneropen = false;
        // A destroyed view can't load again: the next show loads these.
        bannerView = new BannerView("ADMOB_BANNER_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
        bannertop = new BannerView("ADMOB_BANNER_UNIT_ID", AdSize.Banner, AdPosition.Top);
    }

    /// <summary>
    /// Loads the shared rewarded instance with the rewarded unit id; in this code it is called only
    /// from Start.
    /// </summary>
    public void RequestRewardedVideo()
    {
        string adUnitId = "ADMOB_REWARDED_UNIT_ID";
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, adUnitId);
    }

    /// <summary>
    /// This handler and the other rewarded-video handlers, except the reward handler, only log
    /// their event.
    /// </summary>
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print(
            "HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // The reward is skipped only when sugar is negative.
        if (DatabaseManager.sugar >= 0)
        
        {
            // A Facebook login takes precedence over Google; with neither there is no uid, so the
            // method returns before sugar changes.
            if (DatabaseManager.sharedInstance.fbLoggedIn)
            {
                uid = FBManager.Instance.FBId;
            }
            else if (DatabaseManager.sharedInstance.googleLoggedIn)
            {
                uid = Social.localUser.id;
            }
            else
            {
                return;
            }
            Firebase.Database.DatabaseReference router = Router.PlayerWithUID(uid);
            // The += runs while the Player is built, so the local total rises before the write: 10
            // sugar becomes 35, and 35 is both sent and displayed.
            Player player = new Player(uid,(DatabaseManager.sugar += 25));
            Dictionary<string, System.Object> itemdata = player.ToDictionarySugars();
            // The returned task is not awaited, so the counters below update before the database
            // confirms the write.
            router.UpdateChildrenAsync(itemdata);
            // Only objects tagged Sugars in the loaded scenes at this moment are updated.
            GameObject[] sugarsText = GameObject.FindGameObjectsWithTag("Sugars");
            foreach (GameObject sug in sugarsText)
            {
                sug.GetComponent<TMPro.TextMeshProUGUI>().text = DatabaseManager.sugar + "";
            }
            
        }
        
    }
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }



    /// <summary>
    /// Reloading as soon as an ad closes means the next ShowInterstitialAd normally finds a loaded
    /// ad.
    /// </summary>
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
        RequestInterstitial();
    }

    public void HandleOnAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }
}
