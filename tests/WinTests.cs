/*
 * Checks the win at zero clicks and the moves between levels. Tests start a player with few clicks
 * to go, set State as the level, and read State and ddCl back after a reset. Wallet builds an
 * address of a chosen first character and length, and Cell reads the level marker's position from
 * the last screen.
 */
using System.Linq;
using Xunit;

public class WinTests
{
    /// <summary>
    /// For example, Wallet('3', 35) is "3" followed by 34 letters A.
    /// </summary>
    static string Wallet(char first, int length) => first + new string('A', length - 1);

    static string Cell(string o) => Phone.Last(o, "LevelCell sprite level_cell at ");

    [Fact]
    public void LastTapWinsAndNextlevelMovesUp()
    {
        var phone = new Phone().Returning(1);
        // The second tap after reaching zero changes nothing, so the counter stays 0. Splitting at
        // "> wait 0.6" and "> Main Nextlevel" puts the 5.5 s screen in o[0], the 6.1 s screen in
        // o[1] and the next level in o[2].
        var o = phone.Play("Main DiamondClick", "Main DiamondClick", "wait 5.5", "screen", "wait 0.6", "screen", "Main Nextlevel", "wait 1", "screen").Split(new[] { "> wait 0.6", "> Main Nextlevel" }, 0);
        Assert.DoesNotContain("WinAlert", o[0]);
        Assert.Contains("CongrText \"You won 0,2 BitCoin Cash!\n You could increase your Reward to 0,3 or\n Get this Reward now.\"", o[1]);
        Assert.Contains("WinCoin sprite coin", o[1]);
        Assert.DoesNotContain("Crystal", o[1]);
        Assert.Equal("hidden", Phone.Last(o[1], "banner: "));
        Assert.Equal(0, Phone.Counter(o[1]));
        // State 2 puts the cell at x -75, while State 1 in the later tests gives -225.
        Assert.Equal("(-75.00, 0.00, 0.00)", Cell(o[2]));
        Assert.Contains("Crystal sprite state_1", o[2]);
        Assert.Equal(1000000, Phone.Counter(o[2]));
        Assert.Equal("2", phone.Prefs()["State"]);
    }

    [Fact]
    public void TopLevelGoesStraightToRedeemWithTheSavedWalletAndStartsOver()
    {
        var phone = new Phone().Returning(1, s => s.saveEmail = Wallet('3', 35));
        // Starting at State 4 with a saved wallet, the win skips WinAlert and opens the redeem
        // field already filled.
        phone.SetPrefs(("State", "4"));
        var o = phone.Play("Main DiamondClick", "wait 6.1", "screen", "Main GetReward", "wait 1", "screen").Split("> Main GetReward");
        Assert.DoesNotContain("WinAlert", o[0]);
        Assert.Contains("RedeemFieldText \"" + Wallet('3', 35) + "\"", o[0]);
        Assert.Contains("makeText(getApplicationContext, You will get your reward within 10 buisness days, 0)", o[1]);
        Assert.Contains("[AppMetrica] event redeem_0,5", o[1]);
        Assert.Equal("(-225.00, 0.00, 0.00)", Cell(o[1]));
        Assert.Equal(1000000, Phone.Counter(o[1]));
        // Redeeming restarts at State 1 with ddCl 650000, the value Returning(1000000) stores, and
        // the counter back at 1000000.
        Assert.Equal(("1", "650000"), (phone.Prefs()["State"], phone.Prefs()["ddCl"]));
    }

    [Fact]
    public void RedeemTakesOnlyWalletsOf28To36CharactersStartingWith1Or3()
    {
        var phone = new Phone().Returning(1);
        phone.SetPrefs(("State", "2"));
        // Wallets of 27 and 37 characters, and one starting with 2, are refused; the 36-character
        // one starting with 1 is taken. Splitting at each GetReward echo puts the refusals in o[1]
        // to o[3] and the acceptance in o[4].
        var o = phone.Play(new[] { "Main DiamondClick", "wait 6.1", "Main GetNowReward" }
            .Concat(new[] { Wallet('3', 27), Wallet('3', 37), Wallet('2', 28), Wallet('1', 36) }.SelectMany(w => new[] { "type RedeemField " + w, "Main GetReward" }))
            .Append("wait 1").ToArray()).Split("> Main GetReward");
        foreach (var wrong in o.Skip(1).Take(3))
        {
            Assert.Contains("makeText(getApplicationContext, wrong bitcoin wallet, 0)", wrong);
            Assert.DoesNotContain("[AppMetrica]", wrong);
            Assert.DoesNotContain("banner BOTTOM shown", wrong);
        }
        Assert.Contains("[AppMetrica] event redeem_0,3", o[4]);
        Assert.Equal(("1", "650000"), (phone.Prefs()["State"], phone.Prefs()["ddCl"]));
    }

    [Fact]
    public void NextlevelWrapsFrom4To1OnceAndNewStartReloads()
    {
        var phone = new Phone().Returning(500);
        phone.SetPrefs(("State", "4"));
        // The number prefix repeats the command, as in "60 Main DiamondClick". Two Nextlevel
        // commands from State 4 wrap once to State 1: the cell is at -225, the counter is 1000000
        // and ddCl is 650000, even though Returning(500) stored 325.
        var o = phone.Play("2 Main Nextlevel", "wait 1", "screen", "Main newStart").Split("> Main newStart");
        Assert.Equal("(-225.00, 0.00, 0.00)", Cell(o[0]));
        Assert.Equal(1000000, Phone.Counter(o[0]));
        Assert.Equal(("1", "650000"), (phone.Prefs()["State"], phone.Prefs()["ddCl"]));
        // newStart logs more_prizes and shows the bottom banner.
        Assert.Contains("[AppMetrica] event more_prizes", o[1]);
        Assert.Contains("banner BOTTOM shown", o[1]);
    }
}
