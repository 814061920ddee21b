/*
 * Starts games from the new-game screen with a chosen opponent and plays them through the board's
 * buttons: a same-device game by two people up to its end screen, and a game against the easy bot
 * up to the bot's first scored figure.
 */
using Xunit;

public class NewGameTests
{
    static void LaunchFromNewGameScreen(string choice)
    {
        Game.StartReturning();
        Game.Click("NewGameButton");
        Game.Click(choice);
        Game.Click("NewGamePlayButton");
        Game.Wait(1);
    }

    /// <summary>Each player in turn scores the next figure on their own column; the end screen
    /// names the winner, and the settings name does not replace player 1's.</summary>
    [Fact]
    public void TwoPlayersOnThisDeviceTakeTurnsOnTheirOwnSquaresToTheWinnersSentence()
    {
        LaunchFromNewGameScreen("MultiOnButton");
        // A two-player game on one device runs under the tutorial game mode.
        Assert.Equal("tutorial", StaticData.gameMode);
        Game.Wait(2);
        GameManager board = Game.Board;
        // A name chosen in the settings stays off a same-device board.
        Game.Click("TopMenuOptionButton");
        Game.Click("OptionsSettingsButton");
        Game.Wait(1);
        Assert.True(Host.Type("NameField", "Ada"));
        Game.Click("CloseSettingsButton");
        Game.Wait(1);
        Assert.Equal("Player 1", Game.TextOf("ScoreContainer/1/0/1"));
        for (int round = 0; round < 13; round++)
        {
            for (int player = 0; player < 2; player++)
            {
                Game.Until(() => !board.paused);
                Game.Click("RollButton");
                Game.Wait(1);
                // Each player scores figure number round in their own column, so after thirteen
                // rounds every column is full and no figure was picked twice.
                Game.Click("FigureContainer" + round + "/0/" + player);
                Game.Click("PlayButton");
            }
        }
        Game.Until(() => board.PMs[1].figuresLeft == 0);
        // Time for the end screen to appear after the last score.
        Game.Wait(12);
        int first = board.PMs[0].score, second = board.PMs[1].score;
        string expected = first == second ? "It is a draw!" : "Player " + (first > second ? 1 : 2) + " won!";
        Assert.Equal(expected, Game.TextOf("Dialog"));
    }

    [Fact]
    public void EasyBotIsTheRandomOpponentAndPlaysItsTurns()
    {
        LaunchFromNewGameScreen("BotOnButton");
        // Profile 0 is the human seat and 5 the random opponent.
        Assert.Equal(new[] { 0, 5 }, StaticData.playerProfil);
        Game.Until(() => Game.Board.PMs != null && !Game.Board.paused);
        Assert.IsType<PlayerManager_BasicAI>(Game.Board.PMs[1]);
        Game.Click("RollButton");
        Game.Wait(1);
        // Figure 12, the chance, accepts any roll.
        Game.Click("FigureContainer12/0/0");
        Game.Click("PlayButton");
        // Waits until the bot has scored one figure of its own.
        Game.Until(() => Game.Board.PMs[1].figuresLeft == StaticData.totalFigures - 1);
        Assert.Single(Game.Board.PMs[1].figureIsDone, done => done);
    }
}
