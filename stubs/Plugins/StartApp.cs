// Stand-in for the StartApp plug-in: only the members src calls; ads and banners are logged (bannerShown is for the example's screen).
using System;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public enum BannerType { AUTOMATIC }
        public enum BannerPosition { BOTTOM }

        public static bool bannerShown;
        static bool adLoaded;

        /// <summary>
        /// init is empty here, while StartApp's plug-in initializes its SDK.
        /// </summary>
        public static void init() { }
        public static void disableReturnAds() { }
        public static void loadAd() => adLoaded = true;
        public static void showAd() => ShowLoaded();
        public static bool onBackPressed(string gameObjectName) => ShowLoaded();

        static bool ShowLoaded()
        {
            if (!adLoaded)
                return false;
            adLoaded = false;
            Console.WriteLine("[StartApp] ad shown");
            return true;
        }

        public static void addBanner(BannerType type, BannerPosition position)
        {
            bannerShown = true;
            Console.WriteLine($"[StartApp] banner {position} shown");
        }

        public static void removeBanner(BannerPosition position)
        {
            bannerShown = false;
            Console.WriteLine($"[StartApp] banner {position} hidden");
        }
    }
}
