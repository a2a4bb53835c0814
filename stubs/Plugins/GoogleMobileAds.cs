// Stand-in for the Google Mobile Ads plug-in: src only declares fields of these types.
namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd { }
    public class BannerView { }
    public class InterstitialAd { }
}
