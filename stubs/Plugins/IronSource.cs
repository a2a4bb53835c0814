// Stand-in for the IronSource plug-in: only the members src calls; the offer wall opens and closes on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IronSource
{
    public static readonly IronSource Agent = new();

    /// <summary>
    /// init does nothing here, while the IronSource SDK initializes itself for the app key and ad
    /// units.
    /// </summary>
    public void init(string appKey, params string[] adUnits) { }
    public void validateIntegration() { }
    public void onApplicationPause(bool isPaused) { }

    public void showOfferwall()
    {
        Console.WriteLine("[IronSource] offer wall shown");
        PlayerLoop.After(0, () =>
        {
            IronSourceEvents.onOfferwallOpenedEvent?.Invoke();
            IronSourceEvents.onOfferwallClosedEvent?.Invoke();
        });
    }

    public void getOfferwallCredits() =>
        PlayerLoop.After(0, () => IronSourceEvents.onOfferwallAdCreditedEvent?.Invoke(new Dictionary<string, object> { { "credits", OfferWallPlayer.Take() } }));
}

public class IronSourceConfig
{
    public static readonly IronSourceConfig Instance = new();
    public void setClientSideCallbacks(bool status) { }
}

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedVideo", INTERSTITIAL = "interstitial", OFFERWALL = "offerwall";
}

public class IronSourceError { }

public static class IronSourceEvents
{
    public static Action onOfferwallOpenedEvent, onOfferwallClosedEvent;
    public static Action<bool> onOfferwallAvailableEvent;
    public static Action<IronSourceError> onOfferwallShowFailedEvent, onGetOfferwallCreditsFailedEvent;
    public static Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
}
