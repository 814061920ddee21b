using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    /// <summary>Taps through the tutorial, waiting out each step's animation before the next tap,
    /// up to its last question.</summary>
    static void WalkToTheLastQuestion()
    {
        Game.Start();
        Game.Click("WelcomeButton");
        Game.Wait(3);
        // Steps 1..4: the two-player demonstration on its board, then a new board.
        foreach (float wait in new[] { 2f, 3f, 6f, 3f }) { Game.Click("Tuto1Button"); Game.Wait(wait); }
        Assert.Equal(1, StaticData.numberOfPlayers);
        // Steps 5..12: roll, keep the two 6s, roll, keep the third 6, roll, score the sixes, play.
        Game.Click("RollButton");
        Game.Wait(3);
        Assert.True(Host.Find("Tutorial2Text").activeInHierarchy);
        Assert.StartsWith("TAP dice to KEEP them", Game.TextOf("Tutorial2Text"));
        Game.Click("Dice1");
        Game.Click("Dice3");
        Game.Wait(1);
        Game.Click("RollButton");
        Game.Wait(2);
        Game.Click("Dice0");
        Game.Wait(1);
        Game.Click("RollButton");
        Game.Wait(2);
        Game.Click("FigureContainer5/0/0");
        Game.Wait(1);
        Game.Click("PlayButton");
        Game.Wait(3);
        Assert.Equal("24", Game.TextOf("FigureContainer5/0/0/Square/Score"));
        // Steps 13..14: the closing messages, then the question about the rules.
        Game.Click("Tuto2Button");
        Game.Wait(2);
        Game.Click("Tuto2Button");
        Game.Wait(2);
        Assert.Contains("learn more about the rules", Game.TextOf("Tutorial2Text"));
    }

    [Fact]
    public void TutorialWalkedThroughEndsInAFreeSoloGameOpeningTheRulesIfAsked()
    {
        WalkToTheLastQuestion();
        Game.Click("TutoNoButton");
        Game.Wait(3);
        Assert.False(StaticData.showTutorial);
        Assert.False(Host.Find("RulesContainer").activeInHierarchy);
        GameManager board = Game.Board;
        Assert.Equal(1, board.numberOfRoundsDone);
        Game.Click("RollButton");
        Game.Wait(0.7f);
        Assert.Equal(5, Game.Show().Count(l => l.Contains("/Dice") && l.Contains("white face")));
        Game.Click("FigureContainer0/0/0");
        Game.Click("PlayButton");
        Game.Until(() => board.numberOfRoundsDone == 2, 10);

        WalkToTheLastQuestion();
        Game.Click("TutoYesButton");
        Game.Wait(2);
        Assert.False(StaticData.showTutorial);
        Assert.True(Host.Find("RulesContainer").activeInHierarchy);
    }
}
