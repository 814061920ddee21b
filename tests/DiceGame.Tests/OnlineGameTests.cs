/*
 * Plays an online game against the protective profile through the board's buttons: first letting
 * the turn clock run out to reach the time-out screen and its replay, then playing all thirteen
 * turns of the replayed game. The end screen's scores and sentence are checked, and a restart with
 * the same prefs shows the game saved in the online slot.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineGameTests
{
    static bool Shown(string line) { return Game.Show().Any(l => l.EndsWith(line)); }

    /// <summary>The player's turn: the board is not paused and Roll takes taps.</summary>
    static bool MyTurn(GameManager board) { return board.RollButton.GetComponent<Button>().enabled && !board.paused; }

    [Fact]
    public void OnlineGameAgainstTheProtectiveProfileTimesOutThenIsReplayedToItsResult()
    {
        string prefs = Game.StartReturning(seed: 2);
        Game.Click("OnlineButton");
        Assert.Equal(new[] { 0, 4 }, StaticData.playerProfil);
        Game.Wait(1);
        Assert.True(Shown("OnlineText: Looking for an opponent"));

        // Doing nothing for the whole 60 s turn clock: the time-out screen, then the same game again.
        GameManager board = Game.Board;
        // The 60 s clock is checked from both sides: the time-out screen is still hidden after 55
        // s and shown by 63 s.
        Game.Until(() => MyTurn(board), 15);
        Game.Wait(55);
        Assert.False(Host.Find("LostTimeContainer").activeInHierarchy);
        Game.Wait(8);
        Assert.True(Host.Find("LostTimeContainer").activeInHierarchy);
        Game.Click("TimeReplayButton");
        Game.Wait(1);
        // Replay loads a fresh board in the same mode.
        Assert.NotSame(board, Game.Board);
        Assert.Equal("online", StaticData.gameMode);

        board = Game.Board;
        for (int round = 0; round < 13; round++)
        {
            Game.Until(() => MyTurn(board), 20);
            SoloGameTests.PlayTurn(round);
            if (round < 12)
            {
                // Between turns the waiting screen shows while the opponent plays; the last turn
                // leads straight to the end.
                Game.Until(() => board.WaitingContainer.activeInHierarchy, 10);
                Game.Wait(1);
                Assert.True(Shown("WaitingImage: [spinner]"));
            }
        }
        // The end screen, once both score counters have finished.
        Game.Until(() => board.PMs[1].figuresLeft == 0, 30);
        Game.Wait(12);

        Assert.IsType<PlayerManager_ProtectiveAI>(board.PMs[1]);
        int mine = board.PMs[0].score, theirs = board.PMs[1].score;
        Assert.Equal(mine.ToString(), Game.TextOf("TwoPlayersResults/0/1"));
        Assert.Equal(theirs.ToString(), Game.TextOf("TwoPlayersResults/1/1"));
        string expected = mine > theirs ? "Congratulations! You won!" : mine < theirs ? "Too bad! You lost this time." : "It is a draw!";
        Assert.Equal(expected, Game.TextOf("Dialog"));

        // The restart reloads the history: this game went to slot 1 and none to slot 0.
        Game.Start(prefs);
        Assert.Equal(1, StaticData.numberOfGames[1]);
        Assert.Equal(0, StaticData.numberOfGames[0]);
        Assert.Equal(mine, StaticData.bestScore[1]);
    }
}
