/*
 * Checks the potential scores ScoreManager gives a roll, one per figure: 0 to 5 the upper figures,
 * 6 and 7 three and four of a kind, 8 full house, 9 and 10 small and large straight, 11 five alike
 * and 12 chance.
 */
using Xunit;

// Dice are 0-based faces: die value d shows face d + 1.
public class ScoreRulesTests
{
    public ScoreRulesTests()
    {
        // xUnit makes a new instance for each test, so every test runs with yahtzeeMode 0.
        StaticData.yahtzeeMode = 0;
    }

    static int[] Score(params int[] dice)
    {
        return (int[])ScoreManager.PotentialScoreForThisFigure(dice).Clone();
    }

    [Fact]
    public void UpperFiguresCountTheirFaceAndChanceSumsAll()
    {
        int[] s = Score(5, 5, 0, 3, 5);  // faces 6, 6, 1, 4, 6
        // Upper figure i sums the dice showing face i + 1: one 1, one 4 and three 6s give 1, 4 and
        // 18.
        Assert.Equal(new[] { 1, 0, 0, 4, 0, 18 }, s[0..6]);
        Assert.Equal(23, s[12]);
    }

    [Theory]
    [InlineData(new[] { 1, 1, 1, 4, 4 }, 16, 25)]  // 2,2,2,5,5: full house
    [InlineData(new[] { 3, 3, 3, 0, 5 }, 19, 0)]   // 4,4,4,1,6: three only
    [InlineData(new[] { 0, 0, 1, 1, 2 }, 0, 0)]    // 1,1,2,2,3: two pairs
    public void ThreeOfAKindAndFullHouse(int[] dice, int three, int fullHouse)
    {
        int[] s = Score(dice);
        Assert.Equal(three, s[6]);
        // Three alike never scores four of a kind.
        Assert.Equal(0, s[7]);
        Assert.Equal(fullHouse, s[8]);
    }

    [Fact]
    public void FourOfAKindScoresSumButNoFullHouse()
    {
        int[] s = Score(4, 4, 1, 4, 4);  // 5,5,2,5,5 = 22
        Assert.Equal(new[] { 22, 22, 0 }, s[6..9]);
        Assert.Equal(0, s[11]);
    }

    [Fact]
    public void FiveOfAKindScoresKindsAndFiftyButNoFullHouse()
    {
        int[] s = Score(2, 2, 2, 2, 2);  // five 3s = 15
        Assert.Equal(new[] { 15, 15, 0 }, s[6..9]);
        // Five alike also fills both kinds with the sum, but is not a full house.
        Assert.Equal(50, s[11]);
    }

    [Theory]
    [InlineData(new[] { 0, 1, 2, 3, 5 }, 30, 0)]   // 1-2-3-4, then a gap
    [InlineData(new[] { 5, 2, 3, 4, 0 }, 30, 0)]   // 1, gap, 3-4-5-6 ending on the sixth face
    [InlineData(new[] { 4, 0, 3, 2, 1 }, 30, 40)]  // 1-2-3-4-5, then a gap
    [InlineData(new[] { 1, 2, 3, 4, 5 }, 30, 40)]  // 2-3-4-5-6 ending on the sixth face
    [InlineData(new[] { 0, 1, 2, 4, 5 }, 0, 0)]    // 1-2-3 and 5-6
    public void Straights(int[] dice, int small, int large)
    {
        // Dice order does not matter; any four consecutive faces give 30 and five give 40.
        int[] s = Score(dice);
        Assert.Equal(small, s[9]);
        Assert.Equal(large, s[10]);
    }
}
