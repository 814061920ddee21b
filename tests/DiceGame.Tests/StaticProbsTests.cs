using System.Linq;
using Xunit;

public class StaticProbsTests
{
    [Theory]
    [InlineData("2345", 2, false, "2345")]  // accepted as is
    [InlineData("135", 2, false, "35")]     // changed to a two-face key
    [InlineData("1235", 1, false, "123")]   // reduced while the small straight is not done
    [InlineData("123", 2, true, "23")]      // reduced with two rolls left
    [InlineData("1235", 1, true, "1235")]   // to be checked, but kept with one roll left
    [InlineData("16", 2, false, "")]        // unknown
    public void CheckCombReducesKeptFaces(string comb, int rollsLeft, bool smallDone, string expected)
    {
        Assert.Equal(expected, StaticProbs.CheckComb(comb, rollsLeft, smallDone));
    }

    [Fact]
    public void EveryNonEmptyResultHasStraightOdds()
    {
        StaticProbs.SetProbs();
        // Every ascending string of two to five distinct faces from 1 to 6.
        var combs = Enumerable.Range(1, 63)
            .Select(mask => string.Concat(Enumerable.Range(1, 6).Where(f => (mask & 1 << (f - 1)) != 0)))
            .Where(c => c.Length >= 2 && c.Length <= 5);
        int found = 0;
        foreach (string comb in combs)
        {
            foreach (int rollsLeft in new[] { 1, 2 })
            {
                foreach (bool smallDone in new[] { false, true })
                {
                    string key = StaticProbs.CheckComb(comb, rollsLeft, smallDone);
                    if (key.Length == 0) { continue; }
                    Assert.True(key.All(comb.Contains), comb + " reduced to " + key);
                    float[] odds = StaticProbs.StraightProbForThisString(key, rollsLeft);
                    Assert.All(odds, p => Assert.InRange(p, 0f, 1f));
                    found++;
                }
            }
        }
        Assert.True(found > 0);
    }
}
