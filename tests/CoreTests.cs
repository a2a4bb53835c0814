using System.Linq;
using Xunit;

public class CoreTests
{
    [Fact]
    public void TapLowersTheCountThatTheFlipCounterShows()
    {
        var phone = new Phone();
        string output = phone.Play(Phone.Tour.Concat(new[] { "Main DiamondClick", "wait 1", "screen" }).ToArray());
        Assert.Equal(999999, Phone.Counter(output));
        Assert.Contains("Crystal sprite state_1", output);
    }
}
