// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): ad requests always succeed at once
// and nothing is drawn; each step is printed with Debug.Log. AdPosition lives in src/.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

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
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize IABBanner = new AdSize(468, 60);
        public static readonly AdSize Leaderboard = new AdSize(728, 90);

        internal readonly int width;
        internal readonly int height;

        private AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class InterstitialAd
    {
        private string adUnitId;
        private bool loaded;

        // The stand-in never fails to load and is never clicked, so these two are never raised.
#pragma warning disable CS0067
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Debug.Log("Ads: interstitial " + adUnitId + " loaded");
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // Nothing is drawn: the ad is closed again straight away.
        public void Show()
        {
            Debug.Log("Ads: interstitial shown");
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            loaded = false;
            Debug.Log("Ads: interstitial destroyed");
        }
    }

    public class BannerView
    {
        private string adUnitId;
        private AdSize adSize;
        private AdPosition position;

        // The stand-in banner is never clicked, so this is never raised.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067
        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.adSize = adSize;
            this.position = position;
        }

        // Like the real SDK, the loaded callback comes later (next frame), so handlers added
        // right after LoadAd still hear it.
        public void LoadAd(AdRequest request)
        {
            Debug.Log("Ads: banner " + adUnitId + " " + adSize.width + "x" + adSize.height + " at " + position + " loaded");
            Engine.Later(RaiseLoaded);
        }

        private void RaiseLoaded()
        {
            if (OnAdLoaded != null)
            {
                OnAdLoaded(this, EventArgs.Empty);
            }
        }
    }
}
