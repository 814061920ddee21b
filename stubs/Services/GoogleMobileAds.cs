// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): ad requests always succeed at once,
// a shown ad is a placeholder object on screen that a tap clicks, and each step is printed with
// Debug.Log. AdPosition lives in src/.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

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

    /// <summary>An ad on screen: a placeholder image named after it, with a button, kept across
    /// scenes as the SDK's overlay is.</summary>
    static class AdView
    {
        public static GameObject Make(string name, Transform parent, UnityAction tapped)
        {
            var view = new GameObject(name);
            view.transform.SetParent(parent);
            view.AddComponent<Image>().sprite = new Sprite { name = name };
            view.AddComponent<Button>().onClick.AddListener(tapped);
            UnityEngine.Object.DontDestroyOnLoad(view);
            return view;
        }
    }

    public class InterstitialAd
    {
        private string adUnitId;
        private bool loaded;

        private GameObject view;

        // The stand-in never fails to load, so this is never raised.
#pragma warning disable CS0067
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore CS0067
        public event EventHandler<EventArgs> OnAdLeavingApplication;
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

        // A tap on the ad is a click; its close button takes it off the screen.
        public void Show()
        {
            Debug.Log("Ads: interstitial shown");
            view = AdView.Make("Interstitial", null, Click);
            AdView.Make("InterstitialClose", view.transform, Close);
        }

        private void Click()
        {
            Debug.Log("Ads: interstitial clicked");
            if (OnAdLeavingApplication != null)
            {
                OnAdLeavingApplication(this, EventArgs.Empty);
            }
        }

        private void Close()
        {
            Debug.Log("Ads: interstitial closed");
            UnityEngine.Object.Destroy(view);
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

        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.adSize = adSize;
            this.position = position;
        }

        // Like the real SDK, the banner shows and its loaded callback comes later (next frame), so
        // handlers added right after LoadAd still hear it.
        public void LoadAd(AdRequest request)
        {
            Debug.Log("Ads: banner " + adUnitId + " " + adSize.width + "x" + adSize.height + " at " + position + " loaded");
            Engine.Later(RaiseLoaded);
        }

        private void RaiseLoaded()
        {
            AdView.Make("Banner", null, Click);
            if (OnAdLoaded != null)
            {
                OnAdLoaded(this, EventArgs.Empty);
            }
        }

        private void Click()
        {
            Debug.Log("Ads: banner clicked");
            if (OnAdLeavingApplication != null)
            {
                OnAdLeavingApplication(this, EventArgs.Empty);
            }
        }
    }
}
