// Stand-in for the OfferToro plug-in: only the members src calls; the offer wall closes on the next frame.
using System;
using UnityEngine;

public class OTOfferWallSettings
{
    public static readonly OTOfferWallSettings Instance = new();
    /// <summary>
    /// configInit keeps nothing here, unlike OfferToro's SDK, which configures the wall for the
    /// app.
    /// </summary>
    public void configInit(string appId, string secretKey, string userId) { }
}

public class DelegateController
{
    public static readonly DelegateController Instance = new();
    public Action CloseOWAction;
    public Action<float, float> CreditedOWAction;
    public void Create() { }
}

public class SDKInit
{
    public static readonly SDKInit Instance = new();
    float totalCredits;

    public void ShowOfferWall()
    {
        Console.WriteLine("[OfferToro] offer wall shown");
        PlayerLoop.After(0, () => DelegateController.Instance.CloseOWAction?.Invoke());
    }

    public void GetOfferWallCredits() => PlayerLoop.After(0, () =>
    {
        float credits = OfferWallPlayer.Take();
        totalCredits += credits;
        DelegateController.Instance.CreditedOWAction?.Invoke(credits, totalCredits);
    });
}
