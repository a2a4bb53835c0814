using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class AdsTests
{
    const string AL = "[AppLovin] rewarded video shown", AC = "[AdColony] video shown", FY = "[Fyber] rewarded video shown";
    const string Inter = "[AppLovin] interstitial shown", StartAppAd = "[StartApp] ad shown", Congr = "OfferCongr";

    static string[] Lines(string output, params string[] only) => output.Split('\n').Where(only.Contains).ToArray();

    static string[] All(string output, string pattern) => Regex.Matches(output, pattern).Select(m => m.Groups[1].Value).ToArray();

    static string LastScreen(string output) => output.Substring(output.LastIndexOf("> screen"));

    [Fact]
    public void VideoOfferPaysFiveHundredThenWaitsFiveMinutesButItsDoubleDoesNot()
    {
        var phone = new Phone().Returning();
        string o = phone.PlayServed("0000001", "Ads ShowVOffer", "wait 1", "screen", "Ads ShowVOffer", "Main DoubleWin", "wait 1", "screen");
        Assert.Equal(new[] { AL, AC }, Lines(o, AL, AC, FY, Inter));
        Assert.Equal(new[] { "500" }, All(o, "You earned (\\d+) clicks, want to double it\\?"));
        Assert.Contains("Crazy offer will be available in 4:", o);
        Assert.Equal(new[] { "0999500", "0999000" }, All(o, "counter: (\\d+)"));
        Assert.DoesNotContain(Congr, LastScreen(o));
        Assert.InRange(DateTime.Now - phone.Saved().lastOffer, TimeSpan.Zero, TimeSpan.FromMinutes(1));
    }

    [Fact]
    public void OfferWallCreditsShowTheCongratulationAndComeOffOnce()
    {
        string o = new Phone().Returning().Play("earn 100", "Ads ShowFyberOfferWall", "wait 0.2", "screen", "Main HideOfferCongr",
            "earn 200", "Ads swhoSonicOfferWall", "wait 0.2", "screen", "Main HideOfferCongr", "earn 300", "Ads ShowOfferToro", "wait 0.2", "screen",
            "Main HideOfferCongr", "Ads showMyOffer", "MyOffersSDK onReward {\"rewards\":[{\"currency\":\"clicks\",\"amount\":400}]}", "wait 0.2", "screen",
            "Main HideOfferCongr", "wait 1", "screen");
        foreach (var wall in new[] { "[Fyber] offer wall shown", "[IronSource] offer wall shown", "[OfferToro] offer wall shown", "[Java] com.boy.lem.on.MyOffersManager.showOfferWall()" })
            Assert.Single(Lines(o, wall));
        Assert.Equal(new[] { "100", "200", "300", "400" }, All(o, "You earned (\\d+) clicks, want to double it\\?"));
        Assert.Equal(999000, Phone.Counter(o));
        Assert.DoesNotContain(Congr, LastScreen(o));
    }

    [Fact]
    public void BannerHidesDuringTheTourAndAfterAWin()
    {
        var phone = new Phone();
        phone.SetPrefs(("ddCl", "0.65"));
        string o = phone.Play(new[] { "screen" }.Concat(Phone.Tour).Concat(new[] { "screen", "Main DiamondClick", "screen" }).ToArray());
        Assert.Equal(new[] { "hidden", "shown", "hidden" }, All(o, "banner: (\\w+)"));
    }

    [Fact]
    public void ZeroAtIndexSixOfTheConfigAllowsNoVideoAndHidesThePrizeIcon()
    {
        string o = new Phone().Returning().PlayServed("1111110", "Ads ShowVOffer", "screen");
        Assert.Equal(new[] { Inter }, Lines(o, AL, AC, FY, Inter));
        Assert.DoesNotContain("PrizeIcon", o);
    }

    [Fact]
    public void OnlyAOneAtIndexSixAllowsVideosAndOnlyAZeroHidesTheIcon()
    {
        foreach (var body in new[] { "0000002", "000001", null })
        {
            var phone = new Phone().Returning();
            string[] commands = { "Ads ShowVOffer", "screen" };
            string o = body == null ? phone.Play(commands) : phone.PlayServed(body, commands);
            Assert.Equal(new[] { Inter }, Lines(o, AL, AC, FY, Inter));
            Assert.Contains("PrizeIcon", o);
        }
    }

    // The 4th tap video of one frame finds AppLovin still unready and passes to AdColony; in the next frame
    // Fyber and AdColony are unready, so the double waits for Update's retry to reach AppLovin.
    [Fact]
    public void TapVideosRotateAndPassOverUnreadyOnesAndTheDoubleRetries()
    {
        var phone = new Phone().Returning(1000300);
        string o = phone.PlayServed("0000001", "earn 300", "Ads ShowOfferToro", "wait 0.2", "4000 Main DiamondClick", "12004 Main DiamondClick",
            "Main DoubleWin", "wait 1", "screen");
        Assert.Empty(Lines(o.Split("> 12004")[0], AL, AC, FY, Inter));
        Assert.Empty(Lines(o.Split("> Main DoubleWin")[1].Split("> wait")[0], AL, AC, FY));
        Assert.Equal(new[] { AL, AC, FY, AC, AL }, Lines(o, AL, AC, FY, Inter));
        Assert.Equal(1000300 - 300 - 16004 - 300, Phone.Counter(o));
        Assert.DoesNotContain(Congr, LastScreen(o));
        Assert.Equal(1000000 - 16004, phone.Saved().clicksFromLastAd);
    }

    [Fact]
    public void VideoOfferCooldownIsFiveMinutes()
    {
        foreach (var (minutes, shown) in new[] { (4.8, false), (5.1, true) })
        {
            var phone = new Phone().Returning(change: s => s.lastOffer = DateTime.Now.AddMinutes(-minutes));
            string o = phone.Play("Ads ShowVOffer");
            Assert.Equal(shown, o.Contains(Inter));
            Assert.Equal(!shown, o.Contains("Crazy offer will be available in 0:"));
            Assert.Equal(shown, DateTime.Now - phone.Saved().lastOffer < TimeSpan.FromMinutes(1));
        }
    }

    [Fact]
    public void DoubleIsPaidOnce()
    {
        string o = new Phone().Returning().PlayServed("0000001", "earn 300", "Ads swhoSonicOfferWall", "wait 0.2", "Main DoubleWin", "wait 0.2",
            "Ads ShowAppLovin", "wait 0.2", "Ads ShowVOffer", "wait 0.2", "Main HideOfferCongr", "wait 1", "screen");
        Assert.Equal(new[] { AL, AL, AC }, Lines(o, AL, AC, FY));
        Assert.DoesNotContain(Congr, LastScreen(o));
        Assert.Equal(1000000 - 300 - 300 - 500, Phone.Counter(o));
    }

    [Fact]
    public void OfferWallsGiveNothingForZeroAndNeedAConnection()
    {
        string[] walls = { "Ads ShowFyberOfferWall", "Ads swhoSonicOfferWall", "Ads ShowOfferToro", "Ads showMyOffer" };
        string o = new Phone().Returning().Play(walls.Concat(new[] { "MyOffersSDK onReward {\"rewards\":[{\"currency\":\"clicks\",\"amount\":0}]}", "wait 1", "screen", "net off" })
            .Concat(walls.SelectMany(w => new[] { w, "screen", "Main HideCheckInternet" })).ToArray());
        Assert.Equal(4, o.Split('\n').Count(l => l.EndsWith("offer wall shown") || l.EndsWith("showOfferWall()")));
        Assert.Equal(4, Lines(o, "  InternetCheck").Length);
        Assert.DoesNotContain(Congr, o);
        Assert.Equal(1000000, Phone.Counter(o));
    }

    [Fact]
    public void InterstitialsAlternateAfterDialogsAndBackShowsTheReturnAdThenQuits()
    {
        var phone = new Phone().Returning(change: s => s.lastDailyRewardDay = Phone.Today - 1);
        string[] wall = { "earn 100", "Ads ShowOfferToro", "wait 0.2", "Main HideOfferCongr" };
        string o = phone.Play(new[] { "Main HideDailyRewards" }.Concat(wall).Concat(wall)
            .Concat(new[] { "key Escape", "wait 0.05", "key Escape", "wait 0.05", "screen" }).ToArray());
        Assert.Equal(new[] { Inter, StartAppAd, Inter, StartAppAd }, Lines(o, Inter, StartAppAd, AL));
        Assert.DoesNotContain("> screen", o);
    }
}
