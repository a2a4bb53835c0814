/*
 * Drives the game's screens through Phone and checks which Canvas children are shown, which toasts
 * and log lines appear and what is saved. Shots cuts the output into one piece per screen command.
 * Top reduces a piece to the shown top-level names, and Toasts collects the toast texts. Most
 * tests compare Top with Hud, which lists the names shown on the plain game screen with no panel
 * open.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class ScreensTests
{
    /// <summary>
    /// Hud is in sibling order, so a shown panel is expected right after it. Dark is the colour
    /// suffix printed after a darkened card's name.
    /// </summary>
    const string Hud = "Counter Levels PanelOffers ButtonOffers SpinButton PrizeIcon BoostButton Cards", Dark = " colour RGBA(0.500, 0.500, 0.500, 1.000)";

    /// <summary>
    /// Splits at each "&gt; screen" echo, drops the text before the first one and cuts each piece
    /// at the next echoed command. Shot i therefore holds only what the i-th screen command
    /// printed.
    /// </summary>
    static string[] Shots(string o) => o.Split("> screen").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();

    // Canvas's shown children in sibling order
    static string Top(string shot) => string.Join(" ", shot.Split('\n').Where(l => l.StartsWith("  ") && l[2] != ' ').Select(l => l.Trim().Split(' ')[0]));

    /// <summary>
    /// Captures the middle argument of each printed makeText call, in output order.
    /// </summary>
    static string[] Toasts(string o) => Regex.Matches(o, @"makeText\(\w+, (.*), 0\)").Select(m => m.Groups[1].Value).ToArray();

    [Fact]
    public void TourRaisesEachPanelThenEndsForGoodAndAppTourReplaysIt()
    {
        var phone = new Phone();
        // Shots 0 to 4 are taken before the tour, after its second step, after the third, after
        // the fourth, and after StartGame.
        var s = Shots(phone.Play("screen", "Main ShowFirstTutorial", "Main ShowSecondTutorial", "screen", "Main ShowThirdTut", "screen", "Main ShowFourthTut", "screen", "Main StartGame", "screen"));
        // Up builds the expected Top for a tour step: the highlighted element leaves its Hud place
        // and follows BackgrBlack and the step's panel. For example, Up("Second", "PanelOffers")
        // gives Hud without PanelOffers, then "BackgrBlack SecondTut PanelOffers".
        string Up(string step, string el) => Hud.Replace(el + " ", "") + $" BackgrBlack {step}Tut {el}";
        // On a first start, ZeroTut is already up over BackgrBlack, and the banner stays hidden
        // until StartGame.
        Assert.Equal(Hud + " BackgrBlack ZeroTut", Top(s[0]));
        Assert.Contains("banner: hidden", s[0]);
        Assert.Equal(Up("Second", "PanelOffers"), Top(s[1]));
        Assert.Equal(Up("Third", "ButtonOffers"), Top(s[2]));
        Assert.Equal(Up("Fourth", "SpinButton"), Top(s[3]));
        Assert.Equal(Hud, Top(s[4]));
        Assert.Contains("banner: shown", s[4]);
        // The finished tour is recorded in two places: WAS_TUT in PlayerPrefs and firstStart false
        // in the save file.
        Assert.Equal("1", phone.Prefs()["WAS_TUT"]);
        Assert.False(phone.Saved().firstStart);
        // The next run starts without any tour panel, and AppTour from Settings brings back
        // ZeroTut and closes Settings.
        s = Shots(phone.Play("screen", "Main ShowSettings", "Main AppTour", "screen"));
        Assert.DoesNotContain("Tut", s[0]);
        Assert.Contains("BackgrBlack ZeroTut", Top(s[1]));
        Assert.DoesNotContain("Settings", s[1]);
    }

    [Fact]
    public void TourBlocksTapsSettingsAndNetworkActions()
    {
        string[] acts = { "Main DiamondClick", "Main ShowSettings", "Main RateUs", "Main BoostStart", "wait 1", "screen" };
        // The same actions run twice: during the tour with the network off, and after StartGame
        // with the network on.
        var o = new Phone().Play(acts.Prepend("net off").Concat(Phone.Tour).Append("net on").Concat(acts).ToArray());
        var s = Shots(o);
        Assert.Equal(Hud + " BackgrBlack ZeroTut", Top(s[0]));
        // During the tour, the tap leaves the count at 1000000, and nothing before StartGame
        // prints the browser or an interstitial.
        Assert.Equal(1000000, Phone.Counter(s[0]));
        Assert.DoesNotMatch(@"Browser|interstitial", o.Split("StartGame")[0]);
        // After the tour, Settings opens under Shade, the boost replaces BoostButton with BoostTm
        // and the tap counts. RateUs and the boost then print the browser and an interstitial.
        Assert.Equal(Hud.Replace("BoostButton", "BoostTm") + " Shade Settings", Top(s[1]));
        Assert.Equal(999999, Phone.Counter(s[1]));
        Assert.Matches(@"(?s)Browser.*interstitial", o.Split("StartGame")[1]);
    }

    [Fact]
    public void FirstDayRewardAfter50TapsDoublesThroughAVideo()
    {
        var phone = new Phone();
        // PlayServed lets the ad-config server answer before the first command. After 50 taps
        // there is no reward yet; the 51st tap brings it and gives 1000000 - 51 - 500 = 999449.
        string o = phone.PlayServed("0000001", Phone.Tour.Concat(new[] { "50 Main DiamondClick", "screen", "Main DiamondClick", "wait 1", "screen", "Main DoubleDayReward", "wait 1", "screen" }).ToArray());
        var s = Shots(o);
        Assert.DoesNotContain("DailyReward", s[0]);
        Assert.Contains("\"We give you 500 bonus clicks, thank you for being with us! \"", s[1]);
        Assert.Equal(999449, Phone.Counter(s[1]));
        // Right after the rewarding tap, the daily notification is cancelled and scheduled again
        // for one day, 86400000 ms.
        Assert.Contains("[Notification] cancelled 211114\n[Notification] scheduled 211114 \"Get Your Daily Reward Now!\" in 86400000 ms", o.Split("> Main DiamondClick")[1]);
        Assert.Contains("[AppLovin] rewarded video shown", o);
        Assert.Contains("[AppMetrica] event double", o);
        Assert.DoesNotContain("DailyReward", s[2]);
        // Doubling through the rewarded video takes another 500: 999449 - 500 = 998949.
        Assert.Equal(998949, Phone.Counter(s[2]));
        Assert.Equal(Phone.Today, phone.Saved().lastDailyRewardDay);
    }

    [Fact]
    public void NewDayGives500Or1000AfterA7DayRun()
    {
        var phone = new Phone();
        // Returning rewrites the save file before each case, so every case starts from its own
        // reward day and run. Yesterday after a 7-day run gives 1000 and saves 8. Yesterday after
        // 6 gives 500 and saves 7. A two-day gap after 7 gives 500 and saves 7.
        foreach (var (ago, run, bonus, after) in new[] { (1, 7, 1000, 8), (1, 6, 500, 7), (2, 7, 500, 7) })
        {
            phone.Returning(1000000, d => { d.lastDailyRewardDay = Phone.Today - ago; d.subordersDayInGame = run; });
            var o = phone.Play("wait 1", "screen", "Main HideDailyRewards", "screen");
            var s = Shots(o);
            Assert.Contains($"\"We give you {bonus} bonus clicks", s[0]);
            Assert.Equal(1000000 - bonus, Phone.Counter(s[0]));
            Assert.Contains("[AppLovin] interstitial shown", o);
            // HideDailyRewards leaves the plain Hud.
            Assert.Equal(Hud, Top(s[1]));
            Assert.Equal(after, phone.Saved().subordersDayInGame);
        }
    }

    [Fact]
    public void SoundSliderMutesAtTheMiddleAndIsKept()
    {
        var phone = new Phone().Returning();
        // Setting the slider to 0.5 mutes: the click sound printed before set_value is missing
        // after it, and muteSound is saved as true.
        var o = phone.Play("Main ShowSettings", "SoundSlider set_value 0.5", "Main HideSettings");
        Assert.Contains("[Sound] click", o.Split("set_value")[0]);
        Assert.DoesNotContain("[Sound]", o.Split("set_value")[1]);
        Assert.True(phone.Saved().muteSound);
        // This run starts muted, which shows the setting was kept. Setting 0.6 brings the click
        // back and saves false.
        o = phone.Play("Main ShowSettings", "SoundSlider set_value 0.6", "Main HideSettings");
        Assert.DoesNotContain("[Sound]", o.Split("set_value")[0]);
        Assert.Contains("[Sound] click", o.Split("set_value")[1]);
        Assert.False(phone.Saved().muteSound);
    }

    [Fact]
    public void WalletNeeds28To36CharactersStartingWith1Or3()
    {
        var phone = new Phone().Returning();
        // The lengths are 27, 28, 36, 37 and 28, with first characters 1, 1, 3, 3 and 2. Only 28
        // and 36 with a 1 or 3 pass, so the toasts read bad, ok, ok, bad, bad.
        string[] w = { "1" + new string('a', 26), "1" + new string('a', 27), "3" + new string('b', 35), "3" + new string('b', 36), "2" + new string('a', 27) };
        var o = phone.Play(w.SelectMany(x => new[] { "type EmailField " + x, "Main SaveSettings" }).Prepend("Main ShowSettings").ToArray());
        string bad = "wrong bitcoin wallet", ok = "changes saved";
        Assert.Equal(new[] { bad, ok, ok, bad, bad }, Toasts(o));
        // The last accepted wallet, w[2], is the one that stays saved.
        Assert.Equal(w[2], phone.Saved().saveEmail);
    }

    [Fact]
    public void FaqTogglesAnswerAndArrow()
    {
        string[] toggle = { "Main SetActiveFaq FaqAnswer", "Main ChangeIconFaq FaqArrow", "screen" };
        // The first toggle pass opens the answer and activates the arrow, and the second pass
        // undoes both. HideFaq then leaves the plain Hud.
        var s = Shots(new Phone().Returning().Play(toggle.Concat(toggle).Prepend("Main ShowFAQ").Append("Main HideFaq").Append("screen").ToArray()));
        Assert.Contains("FaqAnswer \"Count the clicks down", s[0]);
        Assert.Contains("FaqArrow sprite ic_arrow_active\n", s[0]);
        Assert.DoesNotContain("FaqAnswer", s[1]);
        // The trailing newline keeps the plain sprite name from matching ic_arrow_active.
        Assert.Contains("FaqArrow sprite ic_arrow\n", s[1]);
        Assert.Equal(Hud, Top(s[2]));
    }

    [Fact]
    public void BoostDoublesTapsFor59sAndEffectsGo()
    {
        var phone = new Phone().Returning();
        // The first BoostStart starts a 59 s boost, and the second, during it, only toasts the
        // wait. After 2 and then 57 more seconds the boost is over. The tap in the boost counts
        // twice and the late tap once: 1000000 - 3 = 999997.
        var o = phone.Play("Main BoostStart", "Main DiamondClick", "screen", "Main BoostStart", "wait 2", "screen", "wait 57", "Main DiamondClick", "wait 1", "screen");
        var s = Shots(o);
        Assert.Contains("[AppLovin] interstitial shown", o); // no ad config: no video
        Assert.Contains("BoostTime \"0:59\"", s[0]);
        Assert.Contains("Background sprite background scale (0.52, 0.52, 0.00)", s[0]);
        Assert.Matches(@"(?s)\nHitEffect\(Clone\).*\nPopDig\(Clone\)", s[0]);
        // The second BoostStart gives the only toast, and it shows just under 16 minutes left.
        Assert.Matches(@"^Boost x2 will be available in 15:5\d minutes$", Toasts(o).Single());
        Assert.Contains("BoostTime \"0:57\"", s[1]);
        Assert.DoesNotContain("(Clone)", s[1]);
        Assert.Equal(Hud, Top(s[2]));
        Assert.Equal(999997, Phone.Counter(s[2]));
        // lastBoost is saved as a time later than the test's clock.
        Assert.True(phone.Saved().lastBoost > DateTime.Now);
    }

    [Fact]
    public void BoostWaitsOut15MinutesFromTheLastOne()
    {
        var phone = new Phone();
        // A last boost 14.75 minutes ago still blocks, and the toast shows the 15 s left as 00:1x.
        // At 15.25 minutes ago, BoostTm is shown.
        foreach (var (ago, on) in new[] { (14.75, false), (15.25, true) })
        {
            phone.Returning(1000000, d => d.lastBoost = DateTime.Now.AddMinutes(-ago));
            var o = phone.Play("Main BoostStart", "screen");
            Assert.Equal(on, Top(Shots(o)[0]).Contains("BoostTm"));
            if (!on) Assert.Matches(@"^Boost x2 will be available in 00:1\d minutes$", Toasts(o).Single());
        }
    }

    [Fact]
    public void EscapeClosesPanelsElseExitMenuAndExitQuits()
    {
        var phone = new Phone().Returning();
        // Escape with Spin open brings no exit menu. By the second shot, both Spin and Settings
        // are gone.
        var s = Shots(phone.Play("Main ShowSpin", "wait 1", "key Escape", "screen", "wait 1", "Main ShowSettings", "key Escape", "screen"));
        Assert.Equal(Hud + " Spin", Top(s[0])); // no exit menu
        Assert.Equal(Hud, Top(s[1]));
        // On the plain screen, Escape opens ExitMenu, and BoostStart with the network off shows
        // InternetCheck. Exit ends the run, so the fourth screen command prints nothing and only
        // three shots exist.
        s = Shots(phone.Play("Main DiamondClick", "key Escape", "screen", "Main HideExit", "net off", "Main BoostStart", "screen", "Main HideCheckInternet", "screen", "Main Exit", "screen"));
        Assert.Equal(3, s.Length);
        Assert.Equal(Hud + " ExitMenu", Top(s[0]));
        Assert.Equal(Hud + " InternetCheck", Top(s[1]));
        Assert.Equal(Hud, Top(s[2]));
        // The tap made before Exit is kept: a new run shows 999999.
        Assert.Equal(999999, Phone.Counter(phone.Play("wait 1", "screen")));
    }

    [Fact]
    public void PickedCardDarkensAndTakesTheCheckMark()
    {
        // Offline, picking Card2 only toasts. Online, it darkens card_2 and moves ic_check to
        // (100, 0). Picking Card0 then darkens card_0, prints card_2 without a colour and moves
        // the check to (-300, 0).
        var o = new Phone().Returning().Play("net off", "Main SelectCards Card2", "screen", "net on", "Main SelectCards Card2", "screen", "Main SelectCards Card0", "screen");
        var s = Shots(o);
        Assert.Equal(new[] { "Check your internet connection and try again" }, Toasts(o));
        Assert.DoesNotContain("CardCheck", s[0]);
        Assert.Contains("card_2 anchored", s[0]);
        Assert.Contains("card_2" + Dark, s[1]);
        Assert.Contains("ic_check anchored (100.00, 0.00)", s[1]);
        Assert.Contains("card_0" + Dark, s[2]);
        Assert.Contains("card_2 anchored", s[2]);
        Assert.Contains("ic_check anchored (-300.00, 0.00)", s[2]);
    }

    [Fact]
    public void RateUsOpensTheStorePage() =>
        Assert.Contains("[Browser] https://play.google.com/store/apps/details?id=com.example.rewardgame", new Phone().Returning().Play("Main RateUs"));
}
