/*
 * Saves results through SaveManager.SaveGame, restarts with the same prefs file and reads back the
 * eight statistics per slot, local games in slot 0 and online games in slot 1, with the running
 * average updated by integer division.
 */
using System.Collections.Generic;
using Xunit;

public class SaveTests
{
    /// <summary>Slot i as { games, wins, win streak, best total, best minor, best major, average, yahtzees }.</summary>
    static int[] Slot(int i)
    {
        return new[]
        {
            StaticData.numberOfGames[i], StaticData.numberOfWins[i], StaticData.winRow[i], StaticData.bestScore[i],
            StaticData.bestMinorScore[i], StaticData.bestMajorScore[i], StaticData.average[i], StaticData.yahtzeeRecord[i]
        };
    }

    static void Save(int minor, int major, int total, int yahtzees, string result)
    {
        // SaveGame takes the scores in the order minor, major, total, yahtzee count.
        SaveManager.SaveGame(new List<int> { minor, major, total, yahtzees }, result);
    }

    [Fact]
    public void LocalGamesAreKeptInSlotZeroAcrossARestart()
    {
        string prefs = Game.Start();
        StaticData.gameMode = "training";
        Save(50, 150, 200, 1, "win");   // average 0 + 200 / 1 = 200
        Save(70, 160, 230, 0, "win");   // average 200 + 30 / 2 = 215
        Save(40, 161, 201, 2, "lost");  // average 215 + (-14) / 3 = 215 - 4 = 211 (truncated toward zero)
        Game.Start(prefs);
        Assert.Equal(new[] { 3, 2, 0, 230, 70, 161, 211, 2 }, Slot(0));
        // An untouched slot reads back as all zeros.
        Assert.Equal(new int[8], Slot(1));
    }

    [Fact]
    public void OnlineGamesAreKeptInSlotOneAndADrawEndsTheStreak()
    {
        string prefs = Game.Start();
        StaticData.gameMode = "online";
        Save(60, 180, 240, 1, "win");   // average 240
        Save(55, 170, 225, 0, "win");   // average 240 + (-15) / 2 = 233
        Game.Start(prefs);
        Assert.Equal(new[] { 2, 2, 2, 240, 60, 180, 233, 1 }, Slot(1));
        // Set again because the restart put StaticData back to its first values.
        StaticData.gameMode = "online";
        Save(30, 100, 130, 0, "draw");  // average 233 + (-103) / 3 = 233 - 34 = 199
        Game.Start(prefs);
        // A draw keeps the win count and best scores but resets the streak to 0.
        Assert.Equal(new[] { 3, 2, 0, 240, 60, 180, 199, 1 }, Slot(1));
        Assert.Equal(new int[8], Slot(0));
    }
}
