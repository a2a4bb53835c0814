// Stand-in for the AppLovin plug-in: only the members src calls; a loaded rewarded video plays to the end when shown.
using System;
using UnityEngine;

public static class AppLovin
{
    static string listenerName;
    static bool rewardedReady;

    public static void InitializeSdk() { }
    public static void SetUnityAdListener(string gameObjectName) => listenerName = gameObjectName;
    public static void LoadRewardedInterstitial() => rewardedReady = true;
    public static bool IsIncentInterstitialReady() => rewardedReady;
    public static void ShowInterstitial() => Console.WriteLine("[AppLovin] interstitial shown");

    public static void ShowRewardedInterstitial()
    {
        if (!rewardedReady)
            return;
        rewardedReady = false;
        Console.WriteLine("[AppLovin] rewarded video shown");
        PlayerLoop.After(0, () =>
        {
            foreach (string ev in new[] { "REWARDAPPROVEDINFO", "HIDDENREWARDED" })
                GameObject.Find(listenerName)?.SendMessage("onAppLovinEventReceived", ev);
        });
    }
}
