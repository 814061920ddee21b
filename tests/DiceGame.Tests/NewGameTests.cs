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

    [Fact]
    public void TwoPlayersOnThisDeviceTakeTurnsOnTheirOwnSquares()
    {
        LaunchFromNewGameScreen("MultiOnButton");
        Assert.Equal("tutorial", StaticData.gameMode);
        Game.Wait(2);
        Game.Click("RollButton");
        Game.Wait(1);
        Game.Click("FigureContainer12/0/0");
        Game.Click("PlayButton");
        Game.Until(() => Game.Board.PMs[0].figureIsDone[12] && !Game.Board.paused);
        Game.Click("RollButton");
        Game.Wait(1);
        Game.Click("FigureContainer12/0/1");
        Game.Click("PlayButton");
        Game.Until(() => Game.Board.PMs[1].figureIsDone[12]);
    }

    [Fact]
    public void EasyBotIsTheRandomOpponentAndPlaysItsTurns()
    {
        LaunchFromNewGameScreen("BotOnButton");
        Assert.Equal(new[] { 0, 5 }, StaticData.playerProfil);
        Game.Until(() => Game.Board.PMs != null && !Game.Board.paused);
        Assert.IsType<PlayerManager_BasicAI>(Game.Board.PMs[1]);
        Game.Click("RollButton");
        Game.Wait(1);
        Game.Click("FigureContainer12/0/0");
        Game.Click("PlayButton");
        Game.Until(() => Game.Board.PMs[1].figuresLeft == StaticData.totalFigures - 1);
        Assert.Single(Game.Board.PMs[1].figureIsDone, done => done);
    }
}
