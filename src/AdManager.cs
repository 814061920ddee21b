/*
 * Keeps one persistent instance that owns a bottom banner and a single end-of-game interstitial.
 * InitiateAdvertising runs once and requests both. The interstitial is requested again only when
 * no request is pending: interRequested is cleared when the ad is shown or fails to load, so the
 * next request can go through. Ad clicks are forwarded to Analytics together with their unit id,
 * and a loaded banner is recorded in StaticData.bannerLoaded.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdManager : MonoBehaviour {
    public static AdManager instance = null;
    private InterstitialAd endGameInterstitial;
    private BannerView banner;
    private string endGameInterstitialID;
    private string bannerID;
    private bool isInitiated = false;
    private bool interRequested;

    void Awake () {
        // A second copy, created when a scene loads again, destroys itself, so the first instance
        // and its ads survive scene changes.
        if(instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void InitiateAdvertising () {
        if(isInitiated) {
            return;
        }
        isInitiated = true;

        RequestBanner();
        RequestEndGameInterstitial();
    }

    public void RequestEndGameInterstitial () {
        // No interstitial is requested during the very first session. Analytics also skips
        // InitiateAdvertising in that case.
        if(Analytics.instance != null && Analytics.instance.firstOpenEver) {
            return;
        }
        if(interRequested) {
            return;
        }
        interRequested = true;
        string id = "ca-app-pub-YOUR_PUBLISHER_ID/YOUR_INTERSTITIAL_UNIT_ID";
        endGameInterstitialID = id;
        endGameInterstitial = new InterstitialAd(id);
        AdRequest request = new AdRequest.Builder().Build();
        endGameInterstitial.LoadAd(request);
        endGameInterstitial.OnAdFailedToLoad += HandleFailedToLoadInterstitial;
        endGameInterstitial.OnAdLeavingApplication += HandleClickInterstitial;
        endGameInterstitial.OnAdClosed += HandleCloseInterstitial;
    }

    public void DestroyInterstitial () {
        if(endGameInterstitial != null) {
            endGameInterstitial.Destroy();
        }
    }

    public void RequestBanner () {
        string id = "ca-app-pub-YOUR_PUBLISHER_ID/YOUR_BANNER_UNIT_ID";
        // Width in density-independent units. For example, 1080 px at 480 dpi gives 360, which
        // selects Banner; above 500 selects IABBanner and above 800 Leaderboard. If Screen.dpi
        // reports 0, the float division gives infinity, which selects Leaderboard.
        float w = Screen.width / (Screen.dpi / 160);
        if(w > 800) {
            banner = new BannerView(id, AdSize.Leaderboard, AdPosition.Bottom);
        }
        else if(w > 500) {
            banner = new BannerView(id, AdSize.IABBanner, AdPosition.Bottom);
        }
        else {
            banner = new BannerView(id, AdSize.Banner, AdPosition.Bottom);
        }

        bannerID = id;
        AdRequest request = new AdRequest.Builder().Build();
        banner.LoadAd(request);

        banner.OnAdLeavingApplication += HandleClickBanner;
        banner.OnAdLoaded += HandleBannerLoaded;
    }

    public void ShowEndGameInterstitial () {
        if(endGameInterstitial != null && endGameInterstitial.IsLoaded()) {
            endGameInterstitial.Show();
            // Clearing the flag after showing lets the next RequestEndGameInterstitial call create
            // a new ad.
            interRequested = false;
        }
    }

    void HandleFailedToLoadInterstitial (object sender, AdFailedToLoadEventArgs args) {
        // A failed load lets a later call try again, with a new ad.
        interRequested = false;
        DestroyInterstitial();
    }

    void HandleBannerLoaded (object sender, EventArgs args) {
        StaticData.bannerLoaded = true;
    }

    void HandleClickInterstitial (object sender, EventArgs args) {
        if(Analytics.instance != null) {
            // The full unit id is sent; SendClick trims it to the part after the first slash
            // before looking up a value.
            Analytics.instance.SendClick("admob", endGameInterstitialID);
        }
    }

    void HandleClickBanner (object sender, EventArgs args) {
        if(Analytics.instance != null) {
            Analytics.instance.SendClick("admob", bannerID);
        }
    }

    void HandleCloseInterstitial (object sender, EventArgs args) {
        // Closing destroys the native ad that was shown, not one requested since; a new one comes
        // only from another RequestEndGameInterstitial call.
        ((InterstitialAd)sender).Destroy();
    }
}
