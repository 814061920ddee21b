using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoloGameTests
{
    /// <summary>One turn by taps: roll, keep die 0 (its face stays), roll again, score the
    /// figure, play.</summary>
    public static void PlayTurn(int figure)
    {
        Game.Click("RollButton");
        Game.Wait(0.7f);
        Game.Click("Dice0");
        string kept = Host.Find("Dice0/2").GetComponent<Image>().sprite.name;
        Game.Click("RollButton");
        Game.Wait(0.7f);
        Assert.Equal(kept, Host.Find("Dice0/2").GetComponent<Image>().sprite.name);
        Game.Click("FigureContainer" + figure + "/0/0");
        Game.Click("PlayButton");
    }

    /// <summary>A training game's thirteen turns by taps, to its end screen.</summary>
    static void PlayGame()
    {
        for (int round = 0; round < 13; round++)
        {
            PlayTurn(round);
            Game.Until(() => Game.Board.numberOfRoundsDone == round + 1, 10);
            Game.Wait(0.5f);
        }
        Game.Wait(6);
    }

    static int Shown(string path) { return int.Parse(Game.TextOf(path)); }

    /// <summary>With the end screen comes the end-game interstitial, requested when the ads
    /// started with the launch: a tap on it is a click, its close button takes it away.</summary>
    [Fact]
    public void TrainingGamePlayedByTapsEndsWithItsScoreSavedInSlotZero()
    {
        string prefs = Game.StartReturning();
        string printed = Game.Printed(() =>
        {
            Game.Click("TrainingButton");
            Game.Wait(2);
            PlayGame();
        });
        Assert.True(StaticData.bannerLoaded);
        Assert.Matches("GA event: training/end/win(.|\n)*interstitial shown", printed);
        Assert.Contains("Tracking: click n=admob p=YOUR_INTERSTITIAL_UNIT_ID", Game.Printed(() => Game.Click("Interstitial")));
        Game.Click("InterstitialClose");
        Assert.Null(Host.Find("Interstitial"));

        int[] figures = Enumerable.Range(0, 13).Select(i => Shown("FigureContainer" + i + "/0/0/Square/Score")).ToArray();
        PlayerManager player = Game.Board.PMs[0];
        int expected = figures.Sum() + (figures.Take(6).Sum() >= 63 ? 35 : 0) + player.yahtzeeMinorBonus + player.yahtzeeMajorBonus;
        Assert.Equal(expected, Shown("ScoreContainer/0/0/2"));
        Assert.Equal(expected, Shown("OnePlayerResults/0/1"));
        Assert.Contains("New best score", Game.TextOf("Dialog"));

        Game.Start(prefs);
        Assert.Equal(1, StaticData.numberOfGames[0]);
        Assert.Equal(expected, StaticData.bestScore[0]);
    }

    /// <summary>Closing an interstitial after the next game has asked for its own leaves that
    /// one in place.</summary>
    [Fact]
    public void EachTrainingGameEndsWithItsInterstitial()
    {
        Game.StartReturning();
        Game.Click("TrainingButton");
        Game.Wait(2);
        PlayGame();
        Game.Click("EndReplayButton");
        Game.Wait(2);
        Game.Click("InterstitialClose");
        Assert.Contains("interstitial shown", Game.Printed(PlayGame));
    }

    [Fact]
    public void OptionsPauseAndLeavingOrReplayingMidGameAsksFirst()
    {
        Game.StartReturning();
        Game.Click("TrainingButton");
        // A second mode tapped during the fade to the board is ignored.
        Game.Click("TwoPlayersButton");
        Game.Wait(2);
        Assert.Equal("training", StaticData.gameMode);
        GameManager board = Game.Board;
        PlayTurn(0);
        Game.Until(() => board.numberOfRoundsDone == 1, 10);
        Game.Wait(0.5f);

        Game.Click("TopMenuOptionButton");
        Assert.True(Host.Find("OptionsContainer").activeInHierarchy);
        Assert.True(board.paused);
        Game.Click("OptionsResumeButton");
        Assert.False(board.paused);
        Game.Click("TopMenuOptionButton");
        Game.Click("OptionsStatisticsButton");
        Game.Wait(1);
        Game.Click("CloseStatButton");
        Game.Wait(1);
        Assert.False(board.paused);

        Game.Click("TopMenuHomeButton");
        Game.Wait(1);
        Assert.True(Host.Find("LeavingContainer").activeInHierarchy);
        Game.Click("StayButton");
        Game.Wait(1);
        Assert.False(Host.Find("LeavingContainer").activeInHierarchy);
        Assert.Equal("Board", Engine.activeScene);

        Game.Click("TopMenuOptionButton");
        Game.Click("OptionsReplayButton");
        Game.Wait(1);
        Game.Click("LeaveButton");
        Game.Wait(1);
        Assert.NotSame(board, Game.Board);
        Assert.Equal(0, Game.Board.numberOfRoundsDone);
        Assert.Equal("training", StaticData.gameMode);

        board = Game.Board;
        Game.Wait(1);
        PlayTurn(0);
        Game.Until(() => board.numberOfRoundsDone == 1, 10);
        Game.Wait(0.5f);
        Game.Click("TopMenuOptionButton");
        Game.Click("TopMenuHomeButton");
        // Replay tapped while the leaving screen still opens asks nothing, so leaving goes home.
        Game.Click("OptionsReplayButton");
        Game.Wait(1);
        Game.Click("LeaveButton");
        Game.Wait(1);
        Assert.Equal("Menu", Engine.activeScene);
        Assert.Equal(0, StaticData.numberOfGames[0]);
    }
}
