/*
 * Runs the example game as a separate process through Phone and checks the tap count, the crystal
 * sprite and what survives a restart. Each test builds a command list and reads the last counter
 * line from the printed output. Where needed, it also reads the save file and PlayerPrefs that the
 * run left in Phone's data folder.
 */
using System.Linq;
using Xunit;

public class CoreTests
{
    const string Wallet = "1ExampleWalletAddress0000000000000";

    [Fact]
    public void TapAfterTheTourLowersTheCountThatTheFlipCounterShows()
    {
        // The tap sent before the tour is blocked, so only the tap after Tour counts: 1000000
        // becomes 999999, and exactly one "[Sound] hit" line is printed.
        string output = new Phone().Play(new[] { "Main DiamondClick" }.Concat(Phone.Tour).Concat(new[] { "Main DiamondClick", "wait 1", "screen" }).ToArray());
        Assert.Equal(999999, Phone.Counter(output));
        Assert.Single(output.Split('\n'), l => l == "[Sound] hit");
        Assert.Contains("Crystal sprite state_1", output);
    }

    [Theory]
    [InlineData(999001, 2)]
    [InlineData(700000, 4)]
    [InlineData(200000, 6)]
    public void CrystalFollowsTheThresholds(int clicksNeed, int state)
    {
        // Returning stores clicksNeed times 0.65 as ddCl, and one tap leaves clicksNeed - 1. For
        // example, 999001 becomes 999000, the crystal shows state_2 and crystalState 2 is saved.
        var phone = new Phone().Returning(clicksNeed);
        string output = phone.Play("Main DiamondClick", "wait 1", "screen");
        Assert.Equal(clicksNeed - 1, Phone.Counter(output));
        Assert.Contains("Crystal sprite state_" + state, output);
        Assert.Equal(state, phone.Saved().crystalState);
    }

    [Fact]
    public void ProgressAndSettingsComeBackAfterARestart()
    {
        var phone = new Phone();
        // The first run takes the tour, taps 60 times and saves a wallet. The expected count is
        // 1000000 - 60 - 500 = 999440, because passing 50 taps also gives the 500 bonus clicks.
        string first = phone.Play(Phone.Tour.Concat(new[] { "60 Main DiamondClick", "Main ShowSettings", "type EmailField " + Wallet, "Main SaveSettings", "wait 1", "screen" }).ToArray());
        // The second run uses the same data folder, so the count, the wallet and the finished tour
        // must come back from the save file and PlayerPrefs.
        string output = phone.Play("Main ShowSettings", "wait 1", "screen");
        Assert.Equal(1000000 - 60 - 500, Phone.Counter(first));
        Assert.Equal(Phone.Counter(first), Phone.Counter(output));
        Assert.Contains("EmailFieldText \"" + Wallet + "\"", output);
        Assert.DoesNotContain("ZeroTut", output);
        var save = phone.Saved();
        Assert.False(save.firstStart);
        Assert.Equal(Wallet, save.saveEmail);
        Assert.Equal("1", phone.Prefs()["WAS_TUT"]);
    }
}
