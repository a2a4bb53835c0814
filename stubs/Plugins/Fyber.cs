// Stand-in for the Fyber plug-in: only the members src calls; requests are answered, and ads finish, on the next frame.
using System;
using UnityEngine;

namespace FyberPlugin
{
    public enum AdFormat { OFFER_WALL, REWARDED_VIDEO }
    public class AdResult { public AdFormat AdFormat; public string Message; }
    public class RequestError { public string Description; }
    public class VirtualCurrencyResponse { public int DeltaOfCoins; }

    public static class FyberCallback
    {
        public static Action<Ad> AdAvailable;
        public static Action<AdFormat> AdNotAvailable;
        public static Action<RequestError> RequestFail;
        public static Action<AdResult> AdFinished;
        public static Action<VirtualCurrencyResponse> VirtualCurrencySuccess;
    }

    public class Fyber
    {
        /// <summary>
        /// With and WithSecurityToken drop their ids here and Start is empty, while the Fyber SDK
        /// starts its session with them.
        /// </summary>
        public static Fyber With(string appId) => new();
        public Fyber WithSecurityToken(string securityToken) => this;
        public void Start() { }
    }

    public class Ad
    {
        public AdFormat AdFormat;

        public void Start()
        {
            Console.WriteLine("[Fyber] " + (AdFormat == AdFormat.OFFER_WALL ? "offer wall" : "rewarded video") + " shown");
            PlayerLoop.After(0, () => FyberCallback.AdFinished?.Invoke(new AdResult { AdFormat = AdFormat, Message = "CLOSE_FINISHED" }));
        }
    }

    public class OfferWallRequester
    {
        public static OfferWallRequester Create() => new();
        public void Request() => PlayerLoop.After(0, () => FyberCallback.AdAvailable?.Invoke(new Ad { AdFormat = AdFormat.OFFER_WALL }));
    }

    public class RewardedVideoRequester
    {
        public static RewardedVideoRequester Create() => new();
        public void Request() => PlayerLoop.After(0, () => FyberCallback.AdAvailable?.Invoke(new Ad { AdFormat = AdFormat.REWARDED_VIDEO }));
    }

    public class VirtualCurrencyRequester
    {
        public static VirtualCurrencyRequester Create() => new();
        public void Request() => PlayerLoop.After(0, () => FyberCallback.VirtualCurrencySuccess?.Invoke(new VirtualCurrencyResponse { DeltaOfCoins = OfferWallPlayer.Take() }));
    }
}
