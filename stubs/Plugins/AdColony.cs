// Stand-in for the AdColony plug-in: only the members src calls; a requested ad is ready, and a shown one plays out, on the next frame.
using System;
using UnityEngine;

namespace AdColony
{
    public enum AdOrientationType { AdColonyOrientationPortrait }
    public class AppOptions { public AdOrientationType AdOrientation; public string UserId; }
    public class AdOptions { }
    public class InterstitialAd { internal string zoneId; }

    public static class Ads
    {
        public static Action<InterstitialAd> OnRequestInterstitial, OnOpened, OnClosed;
        public static Action<string, bool, string, int> OnRewardGranted;

        public static void Configure(string appId, AppOptions options, params string[] zoneIds) { }

        public static void RequestInterstitialAd(string zoneId, AdOptions options) =>
            PlayerLoop.After(0, () => OnRequestInterstitial?.Invoke(new InterstitialAd { zoneId = zoneId }));

        public static void ShowAd(InterstitialAd ad)
        {
            Console.WriteLine("[AdColony] video shown");
            PlayerLoop.After(0, () =>
            {
                OnOpened?.Invoke(ad);
                OnRewardGranted?.Invoke(ad.zoneId, true, "reward", 1);
                OnClosed?.Invoke(ad);
            });
        }
    }
}
