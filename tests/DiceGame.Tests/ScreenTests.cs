/*
 * Drives the menu screens by tapping their buttons: the settings for music, sound and name, which
 * must survive a restart with the same prefs and reach the board's name cell; the statistics
 * screen filled from saved games; and the rules pages, whose arrow buttons hide at either end.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
    static bool Active(string name) { return Host.Find(name).activeInHierarchy; }

    /// <summary>
    /// The name of the sprite an Image shows, used to read a toggle's on or off state.
    /// </summary>
    static string Sprite(string name) { return Host.Find(name).GetComponent<Image>().sprite.name; }

    [Fact]
    public void MusicSoundAndNameChosenInSettingsSurviveARestartAndTheNameReachesTheBoard()
    {
        string prefs = Game.StartReturning();
        Game.Wait(1);
        Assert.True(MusicManager.instance.AS.isPlaying);
        Game.Click("SettingsButton");
        Game.Wait(1);
        Game.Click("MusicButton");
        Game.Click("SoundButton");
        Assert.Equal("music off", Sprite("MusicButton"));
        Assert.Equal("sound off", Sprite("SoundButton"));
        // Turning music off stops the clip that was playing.
        Assert.False(MusicManager.instance.AS.isPlaying);
        Assert.True(Host.Type("NameField", "Ada"));
        Game.Click("CloseSettingsButton");

        // Restart with the same prefs, so these values come from the save.
        Game.Start(prefs);
        Game.Wait(1);
        Assert.False(StaticData.hasMusic);
        Assert.False(StaticData.hasSound);
        Assert.False(MusicManager.instance.AS.isPlaying);
        Assert.Equal("Ada", StaticData.myName);

        Game.Click("TrainingButton");
        Game.Wait(2);
        // The name cell of player 1 on the training board.
        Assert.Equal("Ada", Game.TextOf("ScoreContainer/0/0/1"));
        Game.Click("TopMenuOptionButton");
        Game.Click("OptionsSettingsButton");
        Game.Wait(1);
        Assert.Equal("music off", Sprite("MusicButton"));
        Assert.True(Host.Type("NameField", "Bob"));
        Game.Click("CloseSettingsButton");
        Game.Wait(1);
        // A name changed during a game reaches the board once the settings close.
        Assert.Equal("Bob", Game.TextOf("ScoreContainer/0/0/1"));
    }

    [Fact]
    public void StatisticsScreenShowsTheSavedHistory()
    {
        string prefs = Game.StartReturning();
        StaticData.gameMode = "training";
        SaveManager.SaveGame(new List<int> { 70, 150, 255, 1 }, "win");
        StaticData.gameMode = "online";
        SaveManager.SaveGame(new List<int> { 50, 130, 180, 0 }, "win");
        // Two online games: a win at 180 and a loss at 140.
        SaveManager.SaveGame(new List<int> { 40, 100, 140, 0 }, "lost");

        Game.Start(prefs);
        Game.Click("StatisticsButton");
        Game.Wait(1);
        Assert.True(Active("StatContainer"));
        string[] training = Enumerable.Range(0, 9).Select(i => Game.TextOf("TrainingNumbers/" + i)).ToArray();
        string[] online = Enumerable.Range(0, 9).Select(i => Game.TextOf("MultiNumbers/" + i)).ToArray();
        // Training row: 1 game, best 255, minor 70, major 150, average 255 and 1 yahtzee; the
        // other three cells are not checked.
        Assert.Equal(new[] { "1", "255", "70", "150", "255", "1" }, new[] { 0, 3, 4, 5, 6, 8 }.Select(i => training[i]));
        // Online row: the average is 180 + (140 - 180) / 2 = 160, and the best scores come from
        // the 180 game.
        Assert.Equal(new[] { "2", "1", "1", "180", "50", "130", "160", "0", "0" }, online);
    }

    [Fact]
    public void RulesPagingStopsAtTheFirstAndLastPage()
    {
        Game.StartReturning();
        Game.Click("RulesButton");
        Game.Wait(1);
        // Exactly one shown line carries the rules page marker.
        System.Func<string> page = () => Game.Show().Single(l => l.Contains("[rules page"));
        Assert.EndsWith("[rules page 1]", page());
        Assert.False(Active("RulesLeftButton"));
        for (int i = 2; i <= 4; i++)
        {
            Game.Click("RulesRightButton");
            Game.Wait(0.5f);
            Assert.EndsWith("[rules page " + i + "]", page());
        }
        // On page 4 the right arrow cannot be tapped.
        Assert.False(Host.Click("RulesRightButton"));
        for (int i = 3; i >= 1; i--)
        {
            Game.Click("RulesLeftButton");
            Game.Wait(0.5f);
            Assert.EndsWith("[rules page " + i + "]", page());
        }
        Assert.False(Active("RulesLeftButton"));
        Assert.True(Active("RulesRightButton"));

        // A second click before the page has moved stops at the last page.
        Game.Click("RulesRightButton");
        Game.Wait(0.5f);
        Game.Click("RulesRightButton");
        Game.Wait(0.5f);
        Game.Click("RulesRightButton");
        // Four taps from page 1 would reach a fifth page; the count must stop at 4 even with no
        // wait between the last two taps.
        Game.Click("RulesRightButton");
        Game.Wait(0.5f);
        Assert.EndsWith("[rules page 4]", page());
    }
}
