/*
 * Starts as a returning player, opens training, rolls once, then counts dice faces and score
 * squares in the shown listing.
 */
using System.Linq;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void TrainingRollShowsFiveDiceAndThirteenScores()
    {
        Game.StartReturning();
        Game.Click("TrainingButton");
        // Waits out the fade to the board, so the roll button exists before the tap.
        Game.Wait(2);
        Game.Click("RollButton");
        Game.Wait(1);
        var shown = Game.Show();
        Assert.Equal(5, shown.Count(l => l.Contains("white face")));
        Assert.Equal(13, shown.Count(l => l.Contains("/Square/Score:")));
    }
}
