/*
 * Checks the spin wheel: the prize a stopped spin shows and pays, the three tickets drawn as Heart
 * sprites, the three-hour refill and doubling through videos. Each output is split at the ">
 * screen" echoes, so s[i] runs from the i-th screen to the next echo. Prize reads the won amount,
 * 500 to 1000 in hundreds, from the Text_mes line. Each test compares the counter with 1000000
 * minus the prizes.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

public class SpinTests
{
    /// <summary>
    /// int.Parse throws if the piece has no prize line, because the group is then empty.
    /// </summary>
    static int Prize(string s) => int.Parse(Regex.Match(s, "Text_mes \" You won ([5-9]00|1000) clicks, want to double it\\?\"").Groups[1].Value);

    [Fact]
    public void SpinStopsShowsAndPaysThePrize()
    {
        var phone = new Phone().Returning();
        // "Main SHowSpin" is sent as written between the two spins.
        var s = phone.Play("Main ShowSpin", "Main StartSpin", "wait 5", "screen", "Main Claim", "Main SHowSpin", "Main ShowSpin", "Main StartSpin", "wait 5", "screen",
            "key Escape", "wait 1", "screen").Split("> screen");
        int n = Prize(s[1]), m = Prize(s[2]);
        Assert.Equal(1000000 - n, Phone.Counter(s[1]));
        // After one spin, Heart2 shows bg_ticket2; after two spins, Heart1 and Heart2 do. The
        // newline keeps one sprite name from matching a longer one.
        Assert.Contains("Heart1 sprite bg_ticket\n", s[1]);
        Assert.Contains("Heart2 sprite bg_ticket2\n", s[1]);
        Assert.Contains("[AppLovin] interstitial shown", s[1]);
        Assert.Contains("Heart0 sprite bg_ticket\n", s[2]);
        Assert.Contains("Heart1 sprite bg_ticket2\n", s[2]);
        Assert.Contains("Heart2 sprite bg_ticket2\n", s[2]);
        Assert.Equal(1000000 - n - m, Phone.Counter(s[2]));
        // The newline keeps SpinButton and SpinTimer from matching after Escape closes the panel.
        Assert.DoesNotContain("Spin\n", s[3]);
        Assert.Equal("0", phone.Prefs()["hearts"]);
        // Each of the two spins leaves one entry in lastTimeInSpin.
        Assert.Equal(2, phone.Saved().lastTimeInSpin.Count);
    }

    [Fact]
    public void NoSpinWhileTurningOrWithoutTicketAndTicketsComeBackAfterThreeHours()
    {
        var phone = new Phone().Returning();
        // A tap and the back key while the wheel turns change nothing.
        var s = phone.Play("Main ShowSpin", "Main StartSpin", "Main StartSpin", "key Escape", "wait 5", "screen", "Main Claim",
            "Main StartSpin", "wait 5", "Main Claim", "Main StartSpin", "wait 5", "Main Claim", "Main StartSpin", "screen").Split("> screen");
        Assert.Contains("Heart1 sprite bg_ticket\n", s[1]);
        Assert.Equal(1000000 - Prize(s[1]), Phone.Counter(s[1]));
        Assert.Contains("SpinTimer", s[2]);
        Assert.DoesNotContain("Text_mes", s[2]);
        // Over three spins, exactly one notification is scheduled for three hours, 10800000 ms.
        Assert.Single(Regex.Matches(s[1], "scheduled \\d+ \" Spin Again for More Clicks!\" in 10800000 ms"));
        Assert.Contains("Toast.makeText(getApplicationContext, New spins will be available in 02:59:", s[1]);
        // Back in Update while the game runs: all of them.
        phone.SetPrefs(("TmSpin", DateTime.Now.AddHours(-3).AddSeconds(4).ToBinary().ToString()));
        // TmSpin is set 4 seconds short of three hours back, so the refill falls due during the
        // 5000 ms pause. The second shot has the tickets back, hearts reads 2 and lastTimeInSpin
        // is emptied.
        s = phone.Play("Main ShowSpin", "screen", "sleep 5000", "wait 0.1", "screen").Split("> screen");
        Assert.Contains("SpinTimer", s[1]);
        Assert.Contains("Heart0 sprite bg_ticket2\n", s[1]);
        Assert.DoesNotContain("SpinTimer", s[2]);
        Assert.Contains("Heart2 sprite bg_ticket\n", s[2]);
        Assert.Equal("2", phone.Prefs()["hearts"]);
        Assert.Empty(phone.Saved().lastTimeInSpin);
        // Back on a later start: all of them.
        phone.SetPrefs(("hearts", "-1"), ("TmSpin", DateTime.Now.AddHours(-4).ToBinary().ToString()));
        // With hearts -1 and TmSpin four hours back, the refill is already done when ShowSpin
        // runs.
        string o = phone.Play("Main ShowSpin", "screen");
        Assert.DoesNotContain("SpinTimer", o);
        Assert.Contains("Heart2 sprite bg_ticket\n", o);
        Assert.Equal("2", phone.Prefs()["hearts"]);
    }

    [Fact]
    public void DoublePaysThePrizeOnceMore()
    {
        var phone = new Phone().Returning();
        // AppLovin, then AdColony double a prize; the boost's Fyber video pays nothing more.
        var s = phone.PlayServed("0000001", "Main ShowSpin", "Main StartSpin", "wait 5", "screen", "Main Double", "wait 1", "Main StartSpin", "wait 5", "screen",
            "Main Double", "wait 1", "Main BoostStart", "wait 1", "screen").Split("> screen");
        // Prize n is doubled through AppLovin and prize m through AdColony. That gives 1000000 -
        // 2n - m after the second spin and 1000000 - 2n - 2m after its double. The boost's Fyber
        // video leaves the count unchanged and shows no OfferCongr.
        int n = Prize(s[1]), m = Prize(s[2]);
        Assert.Contains("[AppLovin] rewarded video shown", s[1]);
        Assert.Equal(1000000 - 2 * n - m, Phone.Counter(s[2]));
        Assert.Contains("[AdColony] video shown", s[2]);
        Assert.Contains("[Fyber] rewarded video shown", s[2]);
        Assert.DoesNotContain("OfferCongr", s[3]);
        Assert.Equal(1000000 - 2 * n - 2 * m, Phone.Counter(s[3]));
    }
}
