/*
 * Checks the AI players in two ways: RunBatch plays whole AI-only games and each player's
 * bookkeeping is compared with the stored results, while Decide hands a freshly made AI one chosen
 * roll and runs a single decision step. NewAI first boots into a training board and sets the
 * probability tables, so each test starts from a clean game. AssertScoredOnly checks that exactly
 * one figure was taken, and the other tests check which dice were held for another roll. Figure
 * indices follow ScoreRulesTests: 8 full house, 9 small and 10 large straight, 11 five alike.
 */
using System;
using System.Linq;
using Xunit;

public class AIOpponentTests
{
    [Theory]
    [InlineData("2,5", 4)]
    [InlineData("3,4", 5)]
    public void AIGameEndsWithEveryFigureScoredOnceByEachPlayer(string profiles, int seed)
    {
        Game.RunBatch(profiles, 1, seed);

        GameManager board = Game.Board;
        // Thirteen figures per player means thirteen rounds in a finished game.
        Assert.Equal(13, board.numberOfRoundsDone);
        // One game gives one results entry, holding each player's final score at that player's
        // index.
        int[] scores = Assert.Single(StaticData.results);
        for (int p = 0; p < 2; p++)
        {
            var player = Assert.IsAssignableFrom<PlayerManager_BasicAI>(board.PMs[p]);
            Assert.All(player.figureIsDone, Assert.True);
            Assert.Equal(0, player.figuresLeft);
            Assert.Empty(player.figureToDo);
            int yahtzeeBonus = player.yahtzeeMinorBonus + player.yahtzeeMajorBonus;
            // The score must equal the figure results plus the upper bonus and both yahtzee
            // bonuses, so nothing is counted twice or lost.
            Assert.Equal(player.scoreFigureResult.Sum() + player.minorBonusScore + yahtzeeBonus, player.score);
            Assert.Equal(player.score, scores[p]);
        }
    }

    /// <summary>Gives the AI a roll as RollTheDices would leave it and runs its decision step.</summary>
    static PlayerManager_WiseAI Decide(PlayerManager_WiseAI ai, int[] faces, int rollsLeft)
    {
        // Copied, so the AI's dice and the caller's array stay separate.
        ai.diceManager.diceResult = (int[])faces.Clone();
        ai.scoreFigurePotential = (int[])ScoreManager.PotentialScoreForThisFigure(faces).Clone();
        ai.CheckYahtzee();
        ai.rollsLeft = rollsLeft;
        // Step 1 is the decision step; an AI that chooses to roll again is left at step 0, as the
        // tests below assert.
        ai.step = 1;
        ai.LaunchAI();
        return ai;
    }

    static PlayerManager_WiseAI NewAI(int profile)
    {
        Game.StartReturning();
        Game.Click("TrainingButton");
        Game.Wait(2);
        StaticProbs.SetProbs();
        // Profile 3 builds the aggressive AI, 4 the protective one and any other value the wise
        // one.
        if (profile == 3) { return new PlayerManager_AggressiveAI(); }
        if (profile == 4) { return new PlayerManager_ProtectiveAI(); }
        return new PlayerManager_WiseAI();
    }

    static void AssertScoredOnly(PlayerManager_WiseAI ai, int figure, int score)
    {
        Assert.True(ai.isDone);
        Assert.Equal(figure, ai.figureChosen);
        Assert.Equal(score, ai.scoreFigureResult[figure]);
        Assert.Equal(score, ai.score);
        // Twelve left of thirteen means exactly one figure was used.
        Assert.Equal(12, ai.figuresLeft);
        Assert.Equal(Enumerable.Range(0, 13).Select(f => f == figure), ai.figureIsDone);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void FiveAlikeIsScoredFifty(int profile)
    {
        AssertScoredOnly(Decide(NewAI(profile), new[] { 3, 3, 3, 3, 3 }, 2), 11, 50);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void MadeLargeStraightIsScoredForty(int profile)
    {
        // Values 0 to 4 are faces 1 to 5, a large straight, taken even though a roll is left.
        AssertScoredOnly(Decide(NewAI(profile), new[] { 4, 2, 0, 3, 1 }, 1), 10, 40);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    public void ThreeSixesOnTheFirstRollAreKept(int profile)
    {
        PlayerManager_WiseAI ai = NewAI(profile);
        // Starts from the opposite pattern, so the assertion below shows the AI set every flag
        // itself.
        ai.diceManager.diceCanBeRolled = new[] { true, false, true, false, true };
        Decide(ai, new[] { 5, 0, 5, 1, 5 }, 2);

        Assert.False(ai.isDone);
        Assert.Equal(0, ai.step);
        // The three sixes (value 5) are held and the other two dice will roll.
        Assert.Equal(new[] { false, true, false, true, false }, ai.diceManager.diceCanBeRolled);
        Assert.Equal(13, ai.figuresLeft);
        Assert.DoesNotContain(true, ai.figureIsDone);
    }

    [Fact]
    public void SmallStraightIsScoredByTheProtectiveAndRolledOnByTheAggressive()
    {
        int[] faces = { 0, 1, 2, 3, 5 };
        PlayerManager_WiseAI protective = Decide(NewAI(4), faces, 2);
        AssertScoredOnly(protective, 9, 30);

        PlayerManager_WiseAI aggressive = Decide(NewAI(3), faces, 2);
        Assert.False(aggressive.isDone);
        Assert.Equal(0, aggressive.step);
        Assert.DoesNotContain(true, aggressive.figureIsDone);
        // The aggressive AI holds 1-2-3-4 and rolls only the die showing 6.
        Assert.Equal(new[] { false, false, false, false, true }, aggressive.diceManager.diceCanBeRolled);
    }

    [Fact]
    public void TwoPairsAreKeptByTheProtectiveForItsLastFigureTheFullHouse()
    {
        PlayerManager_WiseAI ai = NewAI(4);
        // Every figure but the full house (8) is already used.
        for (int f = 0; f < 13; f++) { ai.figureIsDone[f] = f != 8; }
        // Faces 5, 5, 6, 6, 1: both pairs are held and only the 1 is rolled.
        Decide(ai, new[] { 4, 4, 5, 5, 0 }, 2);

        Assert.False(ai.isDone);
        Assert.Equal(new[] { false, false, false, false, true }, ai.diceManager.diceCanBeRolled);
    }

    [Fact]
    public void WiseProfileOutscoresTheRandomOneOverTwentyGames()
    {
        Game.RunBatch("2,5", 20, 7);

        Assert.Equal(20, StaticData.results.Count);
        double wise = StaticData.results.Average(r => r[0]);
        double random = StaticData.results.Average(r => r[1]);
        // Printed for reading in the test log; only the comparison below decides the result.
        Console.WriteLine("wise mean " + wise + ", random mean " + random);
        Assert.True(wise > random, "wise mean " + wise + " vs random mean " + random);
    }
}
