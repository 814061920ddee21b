using System.Linq;
using UnityEngine;
using Xunit;

public class DeveloperSwitchTests
{
    /// <summary>A developer's batch: the new-game screen launches, and before the board loads the
    /// switches are set as `set` would set them.</summary>
    [Fact]
    public void BatchPrintsEachPlayersFiguresWithTheMiddleScoreAsMedian()
    {
        Game.StartReturning(seed: 3);
        Game.Click("NewGameButton");
        Game.Click("NewGamePlayButton");
        foreach (string set in new[] { "testRunning true", "gamesLeft 3", "numberOfPlayers 2", "playerProfil 2,5" })
        {
            Assert.Equal(string.Empty, Host.Execute("set " + set));
        }
        string printed = Game.Printed(() => Game.Until(() => StaticData.gamesLeft == 0, 1200));

        Assert.Equal(3, StaticData.results.Count);
        string[] lines = printed.Split('\n').Where(l => l.StartsWith("Player ")).ToArray();
        Assert.Equal(2, lines.Length);
        for (int p = 0; p < 2; p++)
        {
            int[] scores = StaticData.results.Select(r => r[p]).OrderBy(s => s).ToArray();
            int wins = StaticData.results.Count(r => r[p] > r[1 - p] || (p == 0 && r[0] == r[1]));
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
        Assert.Equal(5, Game.Show().Count(l => System.Text.RegularExpressions.Regex.IsMatch(l, "^Canvas/DiceController/1/Dice\\d/2: \\[white ")));
    }
}
