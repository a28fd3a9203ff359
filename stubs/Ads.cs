// Stand-in for the mobile ad service's client (GoogleMobileAds.Api). An ad loads on the next frame,
// and only while the network is reachable; showing uses it up; a shown rewarded video pays its
// reward on the next frame, once Show has returned, as the real video plays first.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) =>
            Engine.NextFrame(() => loaded = Application.internetReachability != NetworkReachability.NotReachable);

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("ad service: interstitial shown");
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;
        bool loaded;

        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) =>
            Engine.NextFrame(() => loaded = Application.internetReachability != NetworkReachability.NotReachable);

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("ad service: rewarded video shown");
            Engine.NextFrame(() => OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 }));
        }
    }
}
