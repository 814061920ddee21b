/*
 * Checks what the developer settings expose: the summary line a test batch prints for each player,
 * and the showMovesOfAI switch that draws the computer's dice during its turn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DeveloperSwitchTests
{
    [Fact]
    public void BatchPrintsEachPlayersFiguresWithTheMiddleScoreAsMedian()
    {
        string printed = Game.Printed(() => Game.RunBatch("2,5", 3, 3));

        Assert.Equal(3, StaticData.results.Count);
        string[] lines = printed.Split('\n').Where(l => l.StartsWith("Player ")).ToArray();
        Assert.Equal(2, lines.Length);
        for (int p = 0; p < 2; p++)
        {
            int[] scores = StaticData.results.Select(r => r[p]).OrderBy(s => s).ToArray();
            // A tie counts as a win for player 1 only.
            int wins = StaticData.results.Count(r => r[p] > r[1 - p] || (p == 0 && r[0] == r[1]));
            // With three games sorted ascending, index 2 is the highest score and index 1 the
            // median.
            Assert.StartsWith("Player " + (p + 1) + ": wins " + wins + ", highest " + scores[2] + ",", lines[p]);
            Assert.EndsWith("median " + scores[1], lines[p].TrimEnd());
        }
    }

    [Fact]
    public void ShownComputerMovesPutItsDiceOnTheBoard()
    {
        Game.StartReturning();
        Host.Execute("set showMovesOfAI true");
        Game.Click("NewGameButton");
        Game.Click("BotOnButton");
        Game.Click("NewGamePlayButton");
        Game.Wait(1);
        Game.Until(() => Game.Board.PMs != null && !Game.Board.paused);
        Game.Click("RollButton");
        Game.Wait(1);
        Game.Click("FigureContainer12/0/0");
        Game.Click("PlayButton");
        Game.Until(() => StaticData.isAI);
        Game.Wait(0.5f);
        // Five matching lines, one per die, show the computer's dice drawn on the board while it
        // plays.
        Assert.Equal(5, Game.Show().Count(l => System.Text.RegularExpressions.Regex.IsMatch(l, "^Canvas/DiceController/1/Dice\\d/2: \\[white ")));
    }
}
