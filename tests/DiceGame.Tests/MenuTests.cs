/*
 * Checks the menu on a first launch, which creates the save and shows the welcome, and on a later
 * launch with the same prefs, which shows the mode choice and loads the saved history into
 * StaticData.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static bool Active(string name) { return Host.Find(name).activeInHierarchy; }

    [Fact]
    public void FirstLaunchCreatesTheSaveAndWelcomesALaterLaunchShowsTheModesAndLoadsTheHistory()
    {
        string prefs = Game.Start();
        Assert.True(PlayerPrefs.HasKey("json_save"));
        Assert.True(StaticData.showTutorial);
        Assert.True(Active("WelcomeBody"));
        Assert.False(Active("GameModeContainer"));
        Assert.False(Active("OptionContainer"));
        // Click returns false when the button cannot be tapped, here because its container is
        // hidden.
        Assert.False(Host.Click("TrainingButton"));

        StaticData.gameMode = "training";
        SaveManager.SaveGame(new List<int> { 70, 150, 255, 1 }, "win");

        Game.Start(prefs);
        Assert.False(Active("WelcomeBody"));
        Assert.True(Active("GameModeContainer"));
        Assert.True(Active("OptionContainer"));
        // A training game is counted in slot 0; the online slot 1 stays empty.
        Assert.Equal(1, StaticData.numberOfGames[0]);
        Assert.Equal(255, StaticData.bestScore[0]);
        Assert.Equal(1, StaticData.yahtzeeRecord[0]);
        Assert.Equal(0, StaticData.numberOfGames[1]);
    }
}
